using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
	/// <summary>
	/// A grid over Datas; setting AdaPerubahan shows them again, after which it reads false.
	/// </summary>
	public class DataView<T> : UserControl
	{
		public DataView()
		{
			Controls.Add(DataGrid);
		}

		public DataGridView DataGrid { get; } = new() { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };

		public List<T> Datas { get; set; } = new();

		public bool AdaPerubahan
		{
			get => false;
			set
			{
				if (!value) return;
				DataGrid.DataSource = Shown().ToList();
				if (DataGrid.RowCount > 0) DataGrid.FirstDisplayedScrollingRowIndex = DataGrid.RowCount - 1;
			}
		}

		public void ClearData()
		{
			Datas.Clear();
			AdaPerubahan = true;
		}

		protected virtual IEnumerable<T> Shown() => Datas;
	}
}
