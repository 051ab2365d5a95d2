/*
 * Orders two ListView rows by comparing the text of one column without regard to case, then keeps,
 * flips or drops the sign according to the chosen SortOrder. Callers set SortColumn and Order
 * before a sort runs.
 */
using System.Collections;
using System.Windows.Forms;

namespace FileCompare
{
	/// <summary>
	/// Compares two ListView rows by the text of the sort column, without regard to case.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		private int ColumnToSort = 0;
		private SortOrder OrderOfSort = SortOrder.None;
		private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();

		public int Compare(object x, object y)
		{
			ListViewItem listviewX = (ListViewItem)x;
			ListViewItem listviewY = (ListViewItem)y;
			// Both rows need a subitem at ColumnToSort, or the index throws. For example, "apple"
			// against "Banana" compares below zero.
			int compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

			// With SortOrder.None every pair compares equal, so this comparer gives the rows no
			// order.
			if (OrderOfSort == SortOrder.Ascending)
				return compareResult;
			else if (OrderOfSort == SortOrder.Descending)
				return (-compareResult);
			else
				return 0;
		}

		public int SortColumn
		{
			get
			{
				return ColumnToSort;
			}
			set
			{
				ColumnToSort = value;
			}
		}

		public SortOrder Order
		{
			get
			{
				return OrderOfSort;
			}
			set
			{
				OrderOfSort = value;
			}
		}
	}
}
