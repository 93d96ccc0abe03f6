using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using BrivaVio;
using Xunit;

namespace Finder.Tests
{
	/// <summary>
	/// The crawler's rules, through its public calls, against pages served on 127.0.0.1.
	/// </summary>
	public class CrawlerTests
	{
		static Crawler NewCrawler(TestSite site)
		{
			return new Crawler(site.Root, new PassSite[0], "TestAgent", false);
		}

		static Hashtable CrawlAll(Crawler crawler)
		{
			Hashtable responses = new Hashtable();
			while (crawler.CrawlPeek() != string.Empty)
			{
				CrawlerResponse r = crawler.CrawlNext();
				responses[r.URL.URL] = r;
			}
			return responses;
		}

		static string[] Links(CrawlerResponse response)
		{
			ArrayList links = new ArrayList();
			foreach (WebLink l in response.LinksOnPage)
				links.Add(l.URL);
			links.Sort();
			return (string[])links.ToArray(typeof(string));
		}

		[Fact]
		public void FollowsLinksFromHtmlCssMetaRefreshBaseAndForms()
		{
			using (TestSite site = new TestSite())
			{
				string r = site.Root;
				site.Add("/", "<html><head><meta http-equiv=\"refresh\" content=\"5; url=r.html\"><link rel=\"stylesheet\" href=\"s.css\"></head>"
					+ "<body><a href='a.html'>a</a><img src=img/i.png><a href=\"mailto:me@example.com\">m</a><form action=\"f.php\"></form>"
					+ "<style>body { background: url(bg.png) }</style><a href=\"dir/base.html\">b</a></body></html>");
				site.Add("/s.css", "text/css", "@import \"more.css\"; h1 { background: url('img/h.png') }");
				site.Add("/dir/base.html", "<html><head><base href=\"" + r + "other/\"></head><a href=\"x.html\">x</a></html>");

				Hashtable pages = CrawlAll(NewCrawler(site));
				Assert.Equal(new string[] { r + "a.html", r + "bg.png", r + "dir/base.html", r + "img/i.png", r + "r.html", r + "s.css" }, Links((CrawlerResponse)pages[r]));
				Assert.Equal(new string[] { r + "img/h.png", r + "more.css" }, Links((CrawlerResponse)pages[r + "s.css"]));
				Assert.Equal(new string[] { r + "other/", r + "other/x.html" }, Links((CrawlerResponse)pages[r + "dir/base.html"]));
				Assert.Single(site.RequestsFor("/other/x.html"));
				Assert.Empty(site.RequestsFor("/f.php"));

				Crawler forms = NewCrawler(site);
				forms.CrawlForms = true;
				Assert.Contains(r + "f.php", Links(forms.CrawlNext()));
			}
		}

		[Fact]
		public void ExternalLinksAreReportedAndFollowedOnlyWhenAskedOrAliased()
		{
			using (TestSite site = new TestSite())
			using (TestSite other = new TestSite())
			{
				string alias = site.Root.Replace("127.0.0.1", "127.0.0.2");
				site.Add("/", "<html><a href=\"" + other.Root + "ext.html\">e</a><a href=\"" + alias + "alias.html\">a</a></html>");
				site.Add("/alias.html", "<html>alias</html>");
				other.Add("/ext.html", "<html><a href=\"next.html\">n</a></html>");

				Crawler crawler = NewCrawler(site);
				CrawlerResponse root = crawler.CrawlNext();
				Assert.True(root.LinksOnPage[0].External);
				Assert.True(root.LinksOnPage[1].External);
				Assert.Equal(string.Empty, crawler.CrawlPeek());
				Assert.Empty(other.Requests);

				crawler = new Crawler(site.Root, new PassSite[0], "TestAgent", true);
				crawler.DomainAliases = new string[] { alias };
				Hashtable pages = CrawlAll(crawler);
				Assert.False(((CrawlerResponse)pages[alias + "alias.html"]).URL.External);
				Assert.Equal(HttpStatusCode.OK, ((CrawlerResponse)pages[other.Root + "ext.html"]).ResponseCode);
				Assert.Empty(((CrawlerResponse)pages[other.Root + "ext.html"]).LinksOnPage);
				Assert.Empty(other.RequestsFor("/next.html"));
			}
		}

		[Fact]
		public void DepthLimitAndExclusionsKeepPagesOutOfTheQueue()
		{
			using (TestSite site = new TestSite())
			{
				site.Add("/", "<html><a href=\"d1.html\">1</a><a href=\"private/p.html\">p</a></html>");
				site.Add("/d1.html", "<html><a href=\"d2.html\">2</a></html>");
				site.Add("/d2.html", "<html><a href=\"d3.html\">3</a></html>");

				Crawler crawler = new Crawler(new string[] { site.Root }, new PassSite[0], "TestAgent", false, 2);
				crawler.SetExceptions(new ExclusionPath[] { new ExclusionPath("/private/*", ExclusionType.Exclude) });
				Hashtable pages = CrawlAll(crawler);
				Assert.Equal(3, pages.Count);
				Assert.Empty(site.RequestsFor("/d3.html"));
				Assert.Empty(site.RequestsFor("/private/p.html"));
				Assert.Single(((CrawlerResponse)pages[site.Root]).LinksOnPage);
			}
		}

		[Fact]
		public void ErrorsAreReturnedCachedAndBadLinksReported()
		{
			Assert.True(File.Exists("Protocols.isd"));
			using (TestSite site = new TestSite())
			{
				site.Add("/", "<html><a href=\"missing.html\">m</a><a href=\"b.html\">b</a><a href=\"foo:bar\">f</a><a href=\"javascript:go()\">j</a><a href=\"../../up.html\">u</a></html>");
				site.Add("/b.html", "<html><a href=\"missing.html\">m</a></html>");
				Crawler crawler = NewCrawler(site);

				LinkError[] errors = crawler.CrawlNext().LinkErrors;
				Assert.Equal(2, errors.Length);
				Assert.Equal("Unrecognized Protocol", errors[0].Error);
				Assert.Equal("Invalid Relative Path", errors[1].Error);
				Assert.Equal(site.Root, errors[1].Referer);

				CrawlerResponse missing = crawler.CrawlNext();
				Assert.Equal(HttpStatusCode.NotFound, missing.ResponseCode);
				crawler.CrawlNext();
				CrawlerResponse again = crawler.CrawlNext();
				Assert.Equal(HttpStatusCode.NotFound, again.ResponseCode);
				Assert.Equal(site.Root + "b.html", again.URL.Referer);
				Assert.Single(site.RequestsFor("/missing.html"));
			}
		}

		[Fact]
		public void PasswordModesPostTheFormOrAnswerHttpAuthentication()
		{
			using (TestSite site = new TestSite())
			{
				string expected = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("me:secret"));
				site.Handle = delegate(HttpListenerContext context, SeenRequest seen)
				{
					if (!seen.Path.StartsWith("/members/") || seen.Authorization == expected)
						return false;
					context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"members\"");
					TestSite.Answer(context, 401, "text/html", "<html>no</html>");
					return true;
				};
				site.Add("/login.php", "<html>welcome</html>");
				site.Add("/members/", "<html><a href=\"page.html\">p</a></html>");
				site.Add("/members/page.html", "<html>inside</html>");
				PassSite[] passwords = new PassSite[] {
					new PassSite("user=me&pass=secret", PasswordMode.POST, "/login.php"),
					new PassSite("me:secret", PasswordMode.HTTP, "/members/") };

				Hashtable pages = CrawlAll(new Crawler(site.Root, passwords, "TestAgent", false));
				Assert.Equal("POST", site.RequestsFor("/login.php")[0].Method);
				Assert.Equal("user=me&pass=secret", site.RequestsFor("/login.php")[0].Body);
				Assert.Equal(HttpStatusCode.OK, ((CrawlerResponse)pages[site.Root + "members/"]).ResponseCode);
				Assert.Equal(HttpStatusCode.OK, ((CrawlerResponse)pages[site.Root + "members/page.html"]).ResponseCode);
				SeenRequest[] inside = site.RequestsFor("/members/page.html");
				Assert.Equal(expected, inside[inside.Length - 1].Authorization);
			}
		}

		[Fact]
		public void BinaryContentIsKeptForFilesThatPassTheFilters()
		{
			using (TestSite site = new TestSite())
			{
				string pdf = new string('%', 300000);
				site.Add("/", "<html><a href=\"doc.pdf\">d</a><a href=\"pic.png\">p</a></html>");
				site.Add("/doc.pdf", "application/pdf", pdf);
				site.Add("/pic.png", "image/png", "png");
				Crawler crawler = NewCrawler(site);
				crawler.GetBinaryContent = true;
				crawler.BinaryFileFilters = new string[] { "*.pdf" };
				long received = 0;
				crawler.OnReceiveData += delegate(object sender, Crawler.OnReceiveDataEventArgs e) { received = e.CurrentByteCount; };

				Hashtable pages = CrawlAll(crawler);
				Assert.Equal(pdf.Length, ((CrawlerResponse)pages[site.Root + "doc.pdf"]).BinaryContent.Length);
				Assert.Equal(ContentType.PDF, ((CrawlerResponse)pages[site.Root + "doc.pdf"]).ContentType);
				Assert.True(received > 0);
				Assert.Null(((CrawlerResponse)pages[site.Root + "pic.png"]).BinaryContent);
			}
		}

		[Fact]
		public void CertificatePolicyAcceptsCertificatesWithProblems()
		{
			new Crawler("http://127.0.0.1/", new PassSite[0], "TestAgent", false);
			// 0x800B0109: a certificate chain that ends in an untrusted (self-signed) root.
			Assert.True(ServicePointManager.CertificatePolicy.CheckValidationResult(null, null, null, unchecked((int)0x800B0109)));
		}

		[Fact]
		public void NormalizeUrlResolvesRelativeAddresses()
		{
			string page = "http://h.example/a/c.html?x=1";
			Assert.Equal("http://h.example/b.html", Crawler.NormalizeURL("../b.html", page));
			Assert.Equal("http://h.example/a/b.html", Crawler.NormalizeURL("./b.html", page));
			Assert.Equal("http://h.example/a/c.html?q=2", Crawler.NormalizeURL("?q=2", page));
			Assert.Equal(string.Empty, Crawler.NormalizeURL("#top", page));
			Assert.Equal("http://h.example/a/b.html", Crawler.NormalizeURL("b.html#part", page));
			Assert.Equal("http://h.example/x/y.html?u=http://z", Crawler.NormalizeURL("/x//y.html?u=http://z", page));
			Assert.Equal("https://s.example/p", Crawler.NormalizeURL("https://s.example//p", page));
			Assert.Throws<Exception>(() => Crawler.NormalizeURL("../../b.html", page));
			Assert.Equal("http://h.example/a/", Crawler.StripFilename(page));
		}
	}
}
