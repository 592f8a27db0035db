// Stand-in for the SunnyUI control library, which is not served here: only the members that the
// program calls, over plain WinForms controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Sunny.UI
{
    public enum UIStyle { Orange }

    public class UIForm : Form
    {
        public bool ShowAskDialog(string title, string text, UIStyle style, bool showMask) => ShowMessage(title, text, true);

        public void ShowWarningDialog(string text) => ShowMessage(Text, text, false);

        public void ShowWarningDialog(string text, bool showMask) => ShowMessage(Text, text, false);

        public void ShowSuccessDialog(string text, bool showMask) => ShowMessage(Text, text, false);

        /// <summary>A modal box with the text, OK and, when asking, Cancel; true when OK closed it.</summary>
        bool ShowMessage(string title, string text, bool ask)
        {
            using var box = new Form { Text = title, Width = 420, Height = 180, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            if (ask) buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(ok);
            box.AcceptButton = ok;
            box.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) });
            box.Controls.Add(buttons);
            return box.ShowDialog(this) == DialogResult.OK;
        }
    }

    /// <summary>Settings of type T, read from T's name + ".json" beside the program when that file is there.</summary>
    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        public static T Current
        {
            get
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".json");
                return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : new T();
            }
        }
    }

    public class UIIntegerUpDown : NumericUpDown
    {
        public UIIntegerUpDown() => Maximum = int.MaxValue;

        public int IntValue { get => (int)Value; set => Value = value; }
    }

    /// <summary>A tree of checkable nodes; its text is the checked nodes' texts.</summary>
    public class UIComboTreeView : UserControl
    {
        readonly TreeView Tree = new() { CheckBoxes = true, Dock = DockStyle.Fill };

        public UIComboTreeView() => Controls.Add(Tree);

        public TreeNodeCollection Nodes => Tree.Nodes;

        public override string Text
        {
            get => string.Join("; ", All(Nodes).Where(n => n.Checked).Select(n => n.Text));
            set => base.Text = value;
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => All(n.Nodes).Prepend(n));
    }

    public class UITextBox : TextBox
    {
        public string Hint { get; set; }
    }
}
