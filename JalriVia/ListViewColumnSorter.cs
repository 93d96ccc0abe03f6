/*
 * Orders ListView rows by comparing subitem text with StringLogicalComparer across a list of
 * SortInfo columns in priority order; the first column that differs decides, negated for
 * descending columns, and rows equal in every column compare as 0.
 */
using System.Collections;
using System.Windows.Forms;

namespace JalriVia
{
	public class ListViewColumnSorter : System.Collections.IComparer
	{
		private SortInfo[] ColumnsToSort;
		private CaseInsensitiveComparer ObjectCompare;

		public ListViewColumnSorter()
		{
			// The second SortInfo argument is descending, so the default is column 0 in descending
			// order.
			this.ColumnsToSort = new SortInfo[] { new SortInfo(0, true) };
			this.ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// Compare two ListView column/rows.
		/// </summary>
		/// <param name="x">First column/row.</param>
		/// <param name="y">Second column/row.</param>
		public int Compare(object x, object y)
		{
			int compareResult = 0;
			ListViewItem listviewItemX = (ListViewItem)x;
			ListViewItem listviewItemY = (ListViewItem)y;

			foreach (SortInfo info in ColumnsToSort)
			{
				compareResult = StringLogicalComparer.Compare(listviewItemX.SubItems[info.Column].Text,
					listviewItemY.SubItems[info.Column].Text);
				if(compareResult != 0)
					return info.Ascending ? compareResult : -compareResult;
				
			}
			return 0;
		}

		/// <summary>
		/// Sort the ListView using the specified column/order.
		/// </summary>
		/// <param name="value">An already instantiated SortInfo object with the desired Column and Order properties.</param>
		public SortInfo SortColumn
		{
			set
			{
				this.ColumnsToSort = new SortInfo[] { value };
			}
			get
			{
				// An empty SortColumns list is reported as column -1 rather than throwing; setting
				// SortColumn replaces any multi-column list with that one column.
				return ColumnsToSort.Length == 0 ? 
					new SortInfo(-1, false) : 
					ColumnsToSort[0];
			}
		}
		
		public SortInfo[] SortColumns
		{
			get { return this.ColumnsToSort; }
			set { this.ColumnsToSort = value; }
		}
	}

	public class SortInfo
	{
		private int column;
		private bool descending;

		/// <summary>
		/// Ascending and Descending are two views of this one flag.
		/// </summary>
		public SortInfo(int column, bool descending)
		{
			this.column = column;
			this.descending = descending;
		}

		public int Column
		{
			get
			{ return this.column; }
		}

		public bool Descending
		{
			get
			{ return this.descending; }
			set
			{ this.descending = value; }
		}	

		public bool Ascending
		{
			get
			{ return !this.descending; }
			set
			{ this.descending = !value; }
		}
	}
}
