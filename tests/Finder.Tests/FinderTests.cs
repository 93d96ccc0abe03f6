using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BrivaVio;
using Xunit;

namespace Finder.Tests
{
	/// <summary>
	/// The Finder window running real searches through its Worker against a local site.
	/// </summary>
	public class FinderTests
	{
		const string FinderAgent = "Mozilla/4.0 (compatible; Quavitix-Crawler; http://www.quavitix.com)";

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		static Form1 OpenWindow(string root)
		{
			Form1 form = new Form1();
			form.Show();
			Find<TextBox>(form, "tbRootURL").Text = root;
			return form;
		}

		/// <summary>
		/// Presses Find and pumps the window's messages until the Worker has finished.
		/// </summary>
		static string Search(Form1 form, string findWhat)
		{
			Find<TextBox>(form, "tbFindWhat").Text = findWhat;
			Button find = Find<Button>(form, "bFind");
			find.PerformClick();
			Assert.False(find.Enabled);
			return WaitForEnd(form);
		}

		static string WaitForEnd(Form1 form)
		{
			Button find = Find<Button>(form, "bFind");
			StatusBar status = Find<StatusBar>(form, "sbStatus");
			DateTime end = DateTime.Now.AddSeconds(60);
			while ((!find.Enabled || status.Text.StartsWith("Crawling")) && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return status.Text;
		}

		static string[] Pages(Form1 form)
		{
			ListBox list = Find<ListBox>(form, "lbCrawled");
			string[] pages = new string[list.Items.Count];
			list.Items.CopyTo(pages, 0);
			return pages;
		}

		static ListView Matches(Form1 form)
		{
			return Find<ListView>(Find<Control>(form, "lvResults"), "lvMain");
		}

		[Fact]
		public void SearchListsPagesAndMatchesAndObeysOptionsAndExclusions()
		{
			using (TestSite site = new TestSite())
			{
				site.Add("/", "<html><body><p>The needle is here.</p><a href=\"a.html\">a</a> <a href=\"b.html\">b</a> <a href=\"private/p.html\">p</a></body></html>");
				site.Add("/a.html", "<html><body><p>Far away, somewhere in a field, another needle was <b>fou</b>nd today, in the long grass beyond the old barn.</p></body></html>");
				site.Add("/b.html", "<html><body><!-- a needle in a comment --><p>nothing</p></body></html>");
				site.Add("/private/p.html", "<html><body>needle</body></html>");
				Form1 form = OpenWindow(site.Root);
				Find<TextBox>(form, "tbExclude").Text = "/private/*";
				Find<Button>(form, "bAddExclude").PerformClick();

				Assert.Equal("Done!", Search(form, "needle"));
				Assert.Equal(new string[] { site.Root, site.Root + "a.html", site.Root + "b.html" }, Pages(form));
				Assert.Equal(2, Matches(form).Items.Count);
				Assert.Equal(site.Root, Matches(form).Items[0].SubItems[0].Text);
				Assert.Equal("The needle is here.a b p", Matches(form).Items[0].SubItems[1].Text);
				Assert.Equal("...here in a field, another needle was found today, in the...", Matches(form).Items[1].SubItems[1].Text);
				Assert.Empty(site.RequestsFor("/private/p.html"));
				Assert.Equal(FinderAgent, site.RequestsFor("/a.html")[0].UserAgent);

				Find<CheckBox>(form, "cbCheckComments").Checked = true;
				Assert.Equal("Done!", Search(form, "needle"));
				Assert.Equal(3, Matches(form).Items.Count);
				Assert.Equal(site.Root + "b.html", Matches(form).Items[2].SubItems[0].Text);

				Find<CheckBox>(form, "cbUseRegex").Checked = true;
				Assert.Equal("Done!", Search(form, "fo*d"));
				Assert.Single(Matches(form).Items);
				Assert.Contains("needle was found today", Matches(form).Items[0].SubItems[1].Text);
				form.Close();
			}
		}

		/// <summary>
		/// Closes a message box open on any thread and returns its caption and buttons, as
		/// "Caption: OK"; null when none is open.
		/// </summary>
		internal static string CloseMessageBox()
		{
			foreach (Form box in Application.OpenForms)
				if (box.GetType().Name == "MessageBoxForm")
				{
					string shown = box.Text + ":";
					foreach (Control c in box.Controls)
						shown += " " + c.Text;
					box.BeginInvoke(new MethodInvoker(box.Close));
					return shown;
				}
			return null;
		}

		[Fact]
		public void AnUnbalancedWildcardIsReportedAndEndsTheSearch()
		{
			using (TestSite site = new TestSite())
			{
				site.Add("/", "<html>needle [x]</html>");
				Form1 form = OpenWindow(site.Root);
				Find<CheckBox>(form, "cbUseRegex").Checked = true;
				Find<TextBox>(form, "tbFindWhat").Text = "needle [";
				Find<Button>(form, "bFind").PerformClick();
				string shown = null;
				for (DateTime end = DateTime.Now.AddSeconds(20); shown == null && DateTime.Now < end; shown = CloseMessageBox())
					Application.DoEvents();

				Assert.Equal("Invalid Search: OK", shown);
				WaitForEnd(form);
				Assert.True(Find<Button>(form, "bFind").Enabled);
				Assert.Empty(site.Requests);
				form.Close();
			}
		}

		[Fact]
		public void SearchStopsAtTheTrialLimit()
		{
			using (TestSite site = new TestSite())
			{
				string links = string.Empty;
				for (int i = 1; i <= 12; i++)
				{
					links += "<a href=\"p" + i + ".html\">p</a>";
					site.Add("/p" + i + ".html", "<html>page " + i + "</html>");
				}
				site.Add("/", "<html>" + links + "</html>");
				Form1 form = OpenWindow(site.Root);

				Assert.Equal("Trial page limit reached; searching stopped.", Search(form, "page"));
				Assert.Equal(10, Pages(form).Length);
				Assert.Equal(9, Matches(form).Items.Count);
				form.Close();
			}
		}

		[Fact]
		public void StopEndsASearch()
		{
			using (TestSite site = new TestSite())
			{
				site.Add("/", "<html><a href=\"a.html\">a</a><a href=\"b.html\">b</a><a href=\"c.html\">c</a></html>");
				site.DelayMilliseconds = 300;
				Form1 form = OpenWindow(site.Root);
				Find<TextBox>(form, "tbFindWhat").Text = "x";
				Find<Button>(form, "bFind").PerformClick();
				while (Pages(form).Length == 0)
					Application.DoEvents();
				Find<Button>(form, "bStop").PerformClick();

				Assert.Equal("Stopped.", WaitForEnd(form));
				Assert.True(Pages(form).Length < 4);
				form.Close();
			}
		}

		[Fact]
		public void ProjectIsSavedAndReadBack()
		{
			FinderProject project = new FinderProject();
			project.RootURL = "http://127.0.0.1:8000/docs/";
			project.CheckHTML = true;
			project.CheckScript = true;
			project.IgnoreCase = false;
			project.WholeWordOnly = true;
			project.UserAgent = "Opera/9.00 (Windows NT 5.1; U; en)";
			project.Passwords = new PassSite[] { new PassSite("me:secret", PasswordMode.HTTP, "/members/") };
			project.AddExcludedURL("/private/*");
			string file = Path.Combine(Path.GetTempPath(), "site" + Globals.PROJ_EXT);
			Assert.True(project.WriteProject(file));

			FinderProject read = new FinderProject();
			Assert.True(read.ReadProject(file));
			Assert.Equal("site", read.Name);
			Assert.False(read.Modified);
			Assert.Equal(project.RootURL, read.RootURL);
			Assert.Equal(new bool[] { true, false, false, true, false, false, true },
				new bool[] { read.CheckHTML, read.CheckComments, read.CheckCSS, read.CheckScript, read.IgnoreCase, read.UseRegex, read.WholeWordOnly });
			Assert.Equal(project.UserAgent, read.UserAgent);
			Assert.Equal("/members/|HTTP|me:secret", read.Passwords[0].Serialize());
			Assert.Equal("/private/*|Exclude", read.ExcludedURLs[0].ToString());
			Assert.False(new FinderProject().ReadProject(file + ".missing"));
		}

		[Fact]
		public void CrawlerOptionsShowTheFinderUserAgent()
		{
			BriraBex.CrawlerOptions options = new BriraBex.CrawlerOptions();
			options.SetValues(new FinderProject());
			options.SetValues(new FinderProject());
			ComboBox agents = Find<ComboBox>(options, "cbUserAgent");

			Assert.Equal("Quavitix", agents.SelectedItem);
			Assert.Equal(FinderAgent, options.UserAgent);
			Assert.Equal(new JalriVia.UserAgentStrings().UserAgents.Length, agents.Items.Count);
		}
	}
}
