using System;
using System.Windows.Forms;
using System.Collections;

namespace Weighing_System
{
	internal class LvwComparer : IComparer
	{
		private int col;
		private int col1;

		public int Column
		{
			set { col = value; }
			get { return col; }
		}

		public LvwComparer()
		{
			col = 0;
		}

		public LvwComparer(int column, int column1)
		{
			col = column;
			col1 = column1;
		}

		public int Compare(object x, object y)
		{
            int colsCount = ((ListViewItem)x).SubItems.Count;
            int colsCountY = ((ListViewItem)y).SubItems.Count;

            // An item without col comes before one with it; two items without it are equal.
            if (col >= colsCount || col >= colsCountY) return (col < colsCount ? 1 : 0) - (col < colsCountY ? 1 : 0);

            // Keys join col and col1 text with a space, e.g. "A" and "B" give "A B"; an item
            // without col1 joins an empty text. Descending flips the sign; String.Compare is
            // culture-sensitive, case-aware.
            return (((ListViewItem)x).ListView.Sorting == SortOrder.Descending ? -1 : 1) * (
                String.Compare(((ListViewItem)x).SubItems[col].Text + " " + (col1 < colsCount ? ((ListViewItem)x).SubItems[col1].Text : string.Empty), ((ListViewItem)y).SubItems[col].Text + " " + (col1 < colsCountY ? ((ListViewItem)y).SubItems[col1].Text : string.Empty)));
		}
	}
}
