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

            // Returns -1 when col is past x's subitems.
            if (col >= colsCount) return -1;

            // Keys join col and col1 text with a space, e.g. "A" and "B" give "A B". Descending
            // flips the sign; String.Compare is culture-sensitive, case-aware.
            return (((ListViewItem)x).ListView.Sorting == SortOrder.Descending ? -1 : 1) * (
                String.Compare(((ListViewItem)x).SubItems[col].Text + " " + ((ListViewItem)x).SubItems[col1].Text, ((ListViewItem)y).SubItems[col].Text + " " + ((ListViewItem)y).SubItems[col1].Text));
		}
	}
}
