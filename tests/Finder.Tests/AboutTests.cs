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
	}
}
