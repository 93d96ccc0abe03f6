namespace Finder
{
	using JalriVia;

	/// <summary>
	/// One match of a search: the page it is on and the text around it.
	/// </summary>
	public class FindMatch : QuavitixListViewable
	{
		private string url;
		private string context;

		public FindMatch(string url, string context)
		{
			this.url = url;
			this.context = context;
		}

		public override QuavitixListViewItem ToListViewItem()
		{
			QuavitixListViewItem item = new QuavitixListViewItem(new string[] { url, context });
			item.QuavitixParent = this;
			return item;
		}
	}
}
