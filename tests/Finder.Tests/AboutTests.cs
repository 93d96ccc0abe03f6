using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Finder.Tests
{
	public class AboutTests
	{
		static string TextOf(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0].Text;
		}

		[Fact]
		public void ShowsVersionEditionAndUnlicensed()
		{
			using (ObneNex.About about = new ObneNex.About(new JalriVia.QuavitixVersion("Finder", "Trial Edition", "2.5.1", "Finder.exe"), "help.chm", "desc"))
			{
				Assert.Equal("2.5.1", TextOf(about, "ProdVer"));
				Assert.Equal("Trial Edition", TextOf(about, "ProdEdition"));
				Assert.Equal("Unlicensed", TextOf(about, "LicTo"));
				Assert.Equal("Quavitix Finder", TextOf(about, "AppName"));
			}
		}

		/// <summary>
		/// Clicks Look for updates with the update service served on this machine, through the
		/// default proxy, and returns the message box it shows, closed unanswered.
		/// </summary>
		static string LookForUpdates(string localVersion, string serverVersion)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			using (TestSite site = new TestSite())
			using (ObneNex.About about = new ObneNex.About(new JalriVia.QuavitixVersion("Finder", "Trial Edition", localVersion, "Finder.exe"), "help.chm", "desc"))
			using (Timer timer = new Timer())
			{
				site.Add("/SOAP/SoftwareVersion.php", "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
					+ "<q:GetCurrentVersionResponse xmlns:q=\"urn:QuavitixWS\"><return>" + serverVersion + "</return></q:GetCurrentVersionResponse></s:Body></s:Envelope>");
				Environment.SetEnvironmentVariable("http_proxy", site.Root);
				string shown = null;
				timer.Interval = 50;
				timer.Tick += delegate { shown = shown ?? FinderTests.CloseMessageBox(); };
				timer.Start();
				try
				{
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(about.Controls.Find("LookForUpdatesLink", true)[0], new object[] { EventArgs.Empty });
				}
				finally
				{
					Environment.SetEnvironmentVariable("http_proxy", proxy);
				}
				Assert.Contains("GetCurrentVersion", site.RequestsFor("/SOAP/SoftwareVersion.php")[0].Body);
				return shown;
			}
		}

		[Fact]
		public void LookForUpdatesComparesVersionsByNumber()
		{
			Assert.Equal("Version Check: Yes No", LookForUpdates("1.9.0", "1.10.0"));
			Assert.Equal("Version Check: OK", LookForUpdates("1.10.0", "1.9.0"));
		}
	}
}
