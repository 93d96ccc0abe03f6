namespace JalriVia
{
	/// <summary>
	/// An object that can render itself as a list row. The row can point back to it through
	/// QuavitixParent.
	/// </summary>
	public abstract class QuavitixListViewable
	{
		public abstract QuavitixListViewItem ToListViewItem();
	}
}
