using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
	/// <summary>
	/// The collected leads; the filter button shows those whose name, title, phone, city or email
	/// holds the filter text.
	/// </summary>
	public class ResultView : DataView<Lead>
	{
		public ResultView()
		{
			var filter = new Panel { Dock = DockStyle.Top, Height = 26 };
			filter.Controls.Add(TbFilter);
			filter.Controls.Add(BtnFilterTampil);
			Controls.Add(filter);
			BtnFilterTampil.Click += (_, __) => AdaPerubahan = true;
			Translate();
		}

		public Button BtnFilterTampil { get; } = new() { Dock = DockStyle.Right };

		public UITextBox TbFilter { get; } = new() { Dock = DockStyle.Fill };

		public void AddData(Lead lead)
		{
			Datas.Add(lead);
			AdaPerubahan = true;
		}

		/// <summary>
		/// Adds text as a lead's title: null for no text, false when that title is there already.
		/// </summary>
		public bool? AddData(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			if (Datas.Any(x => x.Title == text)) return false;
			AddData(new Lead { Title = text });
			return true;
		}

		public void Translate() => BtnFilterTampil.Text = BaseConfig<CT>.Current.Filter;

		protected override IEnumerable<Lead> Shown() => Datas.Where(x => TbFilter.Text == "" || new[] { x.Name, x.Title, x.Phone, x.City, x.Email }.Any(v => v?.Contains(TbFilter.Text) == true));
	}
}
