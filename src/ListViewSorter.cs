using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvovik
{
	/// <summary>
	/// Compares two list items by the text of one column. With Order None every pair is equal, so
	/// assigning the sorter or inserting items leaves the list in its order.
	/// </summary>
	public class ListViewSorter : IComparer
	{
		public int SortColumn = 0;
		public SortOrder Order = SortOrder.None;

		public int Compare(object x, object y)
		{
			if (Order == SortOrder.None)
			{
				return 0;
			}

			int result = String.Compare(getText((ListViewItem)x), getText((ListViewItem)y), true);
			return (Order == SortOrder.Descending) ? -result : result;
		}

		private string getText(ListViewItem item)
		{
			return (SortColumn < item.SubItems.Count) ? item.SubItems[SortColumn].Text : "";
		}
	}
}
