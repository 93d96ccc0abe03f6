using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriraBex;
using BrivaVio;
using JalriVia;
using Xunit;

namespace Finder.Tests
{
	/// <summary>
	/// The shared controls used the way a window uses them.
	/// </summary>
	public class ControlTests
	{
		/// <summary>
		/// Puts the control on a shown window, where its list keeps selections.
		/// </summary>
		static Form Show(Control control)
		{
			Form form = new Form();
			form.Controls.Add(control);
			form.Show();
			return form;
		}

		static ListView Inner(Control control, string name)
		{
			return (ListView)control.Controls.Find(name, false)[0];
		}

		static string[] Column(ListView list, int column)
		{
			string[] texts = new string[list.Items.Count];
			for (int i = 0; i < texts.Length; i++)
				texts[i] = list.Items[i].SubItems[column].Text;
			return texts;
		}

		static void ClickColumn(ListView list, int column)
		{
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(list, new object[] { new ColumnClickEventArgs(column) });
		}

		[Fact]
		public void QuavitixListViewMovesDeletesSelectsAndSorts()
		{
			QuavitixListView view = new QuavitixListView();
			Form form = Show(view);
			view.Columns.Add("Page", 100, HorizontalAlignment.Left);
			view.Columns.Add("Text", 100, HorizontalAlignment.Left);
			FindMatch first = new FindMatch("p1", "a10");
			FindMatch third = new FindMatch("p3", "b1");
			view.AddRange(new QuavitixListViewable[] { first, new FindMatch("p2", "a2") });
			view.Add(third, 0);
			ListView list = Inner(view, "lvMain");
			Assert.Equal(new string[] { "p3", "p1", "p2" }, Column(list, 0));

			view.SelectedItem = first;
			view.MoveSelectedDown();
			Assert.Equal(new string[] { "p3", "p2", "p1" }, Column(list, 0));
			Assert.Same(first, view.SelectedItem);
			view.MoveSelectedUp();
			view.MoveSelectedUp();
			Assert.Equal(new string[] { "p1", "p3", "p2" }, Column(list, 0));
			Assert.Equal(0, view.SelectedIndex);
			view.DeleteSelected();
			Assert.Equal(2, view.Count);
			Assert.Same(third, view.SelectedItem);

			view.Add(new FindMatch("p4", "a10"));
			ClickColumn(list, 1);
			Assert.Equal(new string[] { "a2", "a10", "b1" }, Column(list, 1));
			ClickColumn(list, 1);
			Assert.Equal(new string[] { "b1", "a10", "a2" }, Column(list, 1));
			form.Close();
		}

		[Fact]
		public void ExcludedPathListViewKeepsPathsInOrderAndShowsTypes()
		{
			ExcludedPathListView view = new ExcludedPathListView();
			Form form = Show(view);
			ListView list = Inner(view, "lvExcluded");
			view.AddRange(new ExclusionPath[] { new ExclusionPath("/a/*", ExclusionType.Exclude), new ExclusionPath("/c/*", ExclusionType.Exclude) });
			Assert.False(view.HasInclude);
			view.Add(new ExclusionPath("/b/*", ExclusionType.Include), 1);
			Assert.True(view.HasInclude);

			list.Items[0].Selected = true;
			view.MoveSelectedDown();
			Assert.Equal("/a/*", view.ExclusionPaths[1].Path);
			Assert.Same(view.ExclusionPaths[1], view.SelectedItem);
			view.MoveSelectedUp();
			Assert.Equal(new string[] { "/a/*", "/b/*", "/c/*" }, Column(list, 0));

			list.Items[1].Selected = true;
			view.DeleteSelected();
			Assert.False(view.HasInclude);
			Assert.Equal(new string[] { "/a/*", "/c/*" }, Column(list, 0));
			Assert.Equal("/c/*", view.SelectedItem.Path);

			Assert.Single(list.Columns);
			Assert.True(view.ShowType());
			Assert.False(view.ShowType());
			Assert.Equal(2, list.Columns.Count);
			Assert.True(view.HideType());
			Assert.Single(list.Columns);
			form.Close();
		}

		[Fact]
		public void QuavitixTextBoxKeepsItsReadOnlyPart()
		{
			QuavitixTextBox box = new QuavitixTextBox();
			box.ReadOnlyPortion = "To: ";
			box.WriteableText = "me@example.com";
			Assert.Equal("To: me@example.com", box.Text);
			Assert.Equal("me@example.com", box.WriteableText);
			Assert.Equal("To: ", box.ReadOnlyPortion);
		}

		[Fact]
		public void ListViewSerializerWritesAndReadsRowsWithCheckMarks()
		{
			string dir = Path.Combine(Path.GetTempPath(), "finder-lists-" + System.Guid.NewGuid().ToString("N"));
			ListView checkedRows = new ListView();
			checkedRows.CheckBoxes = true;
			checkedRows.Items.Add(new ListViewItem(new string[] { "a", "1" }));
			checkedRows.Items.Add(new ListViewItem(new string[] { "b", "2" }));
			checkedRows.Items[1].Checked = true;
			Assert.True(ListViewSerializer.ListViewToFile(checkedRows, Path.Combine(dir, "checked.txt")));

			ListView read = new ListView();
			read.CheckBoxes = true;
			Assert.True(ListViewSerializer.ListViewFromFile(read, Path.Combine(dir, "checked.txt")));
			Assert.Equal(new string[] { "1", "2" }, Column(read, 1));
			Assert.False(read.Items[0].Checked);
			Assert.True(read.Items[1].Checked);

			ListView plain = new ListView();
			plain.Items.Add(new ListViewItem(new string[] { "x", "y", "z" }));
			Assert.True(ListViewSerializer.ListViewToFile(plain, Path.Combine(dir, "plain.txt")));
			Assert.Equal("x|y|z", File.ReadAllText(Path.Combine(dir, "plain.txt")).Trim());
			Assert.True(ListViewSerializer.ListViewFromFile(plain, Path.Combine(dir, "plain.txt")));
			Assert.Equal(new string[] { "z" }, Column(plain, 2));

			Assert.False(ListViewSerializer.ListViewFromFile(read, Path.Combine(dir, "missing.txt")));
			Directory.Delete(dir, true);
		}
	}
}
