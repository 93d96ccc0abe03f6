/*
 * A ListViewItem that can carry a reference to a QuavitixListViewable, null until QuavitixParent
 * is set.
 */
using System.Windows.Forms;

namespace JalriVia
{
	public class QuavitixListViewItem : ListViewItem
	{
		private QuavitixListViewable quavitixParent = null;

		public QuavitixListViewItem(string[] items) : base (items)
		{
		}

		public QuavitixListViewable QuavitixParent
		{
			set{ quavitixParent = value;}
			get{ return quavitixParent;}
		}
	}
}
