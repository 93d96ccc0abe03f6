using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BrivaVio;
using JalriVia;
using Xunit;

namespace Finder.Tests
{
	/// <summary>
	/// The shared utilities' rules: comparer, globbing, e-mail templates and sending, and the
	/// crawler's small string forms.
	/// </summary>
	public class UtilityTests
	{
		/// <summary>
		/// A template as the programs using CustomEmail supply one: a file and its defaults.
		/// </summary>
		class TemplateEmail : CustomEmail
		{
			private string file;

			public TemplateEmail(string file)
			{
				this.file = file;
				DEFAULT_SUBJECT = "Report ready";
				DEFAULT_BODY = "Your report is attached.";
			}

			public override bool Load()
			{
				return Load(file);
			}

			public override bool Save()
			{
				return Save(file);
			}
		}

		[Fact]
		public void StringLogicalComparerOrdersNumbersByValue()
		{
			string[] names = { "a10", "B", "a2", "_x", "007", "a", "07", "1", "ab", "abc", "a02" };
			Array.Sort(names, StringLogicalComparer.Default);
			Assert.Equal(new string[] { "_x", "1", "007", "07", "a", "a02", "a2", "a10", "ab", "abc", "B" }, names);
			Assert.Equal(0, StringLogicalComparer.Compare("Abc", "aBC"));
			Assert.True(StringLogicalComparer.Compare(null, "a") < 0);
			Assert.True(StringLogicalComparer.Compare("a-b", "a.b") < 0);
		}

		[Fact]
		public void GlobbingTurnsTagsIntoGroups()
		{
			string regex = Globbing.ConvertToRegex("Order #ID# shipped*#EOL#Total: #SUM# EUR");
			Assert.Equal("Order (?<ID>.*?) shipped.*?\nTotal: (?<SUM>.*?) EUR", regex);
			Match m = Regex.Match("Order 42 shipped today\nTotal: 7.50 EUR", regex);
			Assert.Equal("42", m.Groups["ID"].Value);
			Assert.Equal("7.50", m.Groups["SUM"].Value);
		}

		[Fact]
		public void EmailTemplateIsSavedLoadedAndFallsBackToDefaults()
		{
			string file = Path.Combine(Path.GetTempPath(), "finder-template.txt");
			TemplateEmail email = new TemplateEmail(file);
			email.Subject = "Weekly links";
			email.Body = "Line one\r\nLine two";
			Assert.True(email.Save());

			TemplateEmail read = new TemplateEmail(file);
			Assert.True(read.Load());
			Assert.Equal("Weekly links", read.Subject);
			Assert.Equal("Line one\r\nLine two", read.Body);

			TemplateEmail missing = new TemplateEmail(file + ".missing");
			Assert.False(missing.Load());
			Assert.Equal("Report ready", missing.Subject);
			Assert.Equal("Your report is attached.", missing.Body);

			Assert.Equal("xcx", CustomEmail.ReplaceCaseInsensitive("ABcab", "ab", "x"));
			Assert.Equal("Dear Ann, see Ann's page", CustomEmail.ReplaceCaseInsensitive("Dear [name], see [NAME]'s page", "[Name]", "Ann"));
		}

		[Fact]
		public void SendEmailDeliversThroughTheNamedServerAndPort()
		{
			TcpListener server = new TcpListener(IPAddress.Parse("127.0.0.2"), 0);
			server.Start();
			int port = ((IPEndPoint)server.LocalEndpoint).Port;
			StringBuilder seen = new StringBuilder();
			Thread smtp = new Thread(delegate()
			{
				using (TcpClient client = server.AcceptTcpClient())
				{
					StreamReader reader = new StreamReader(client.GetStream());
					StreamWriter writer = new StreamWriter(client.GetStream());
					writer.AutoFlush = true;
					writer.Write("220 test\r\n");
					string line;
					bool data = false;
					while ((line = reader.ReadLine()) != null)
					{
						seen.Append(line).Append('\n');
						if (data)
						{
							if (line == ".")
							{
								data = false;
								writer.Write("250 queued\r\n");
							}
						}
						else if (line.StartsWith("DATA"))
						{
							data = true;
							writer.Write("354 go on\r\n");
						}
						else if (line.StartsWith("QUIT"))
						{
							writer.Write("221 bye\r\n");
							break;
						}
						else
							writer.Write("250 ok\r\n");
					}
				}
			});
			smtp.IsBackground = true;
			smtp.Start();

			CustomEmail.SendEmail("to@example.com", "from@example.com", "Broken links", "Two pages failed.", "127.0.0.2:" + port);
			smtp.Join(10000);
			server.Stop();
			string dialogue = seen.ToString();
			Assert.Matches("MAIL FROM: ?<from@example.com>", dialogue);
			Assert.Matches("RCPT TO: ?<to@example.com>", dialogue);
			Assert.Contains("\nSubject: Broken links\n", dialogue);
			Assert.Contains("\nTwo pages failed.\n.\n", dialogue);
		}

		[Fact]
		public void StringFormsOfExclusionsAndPasswordsReadBack()
		{
			Assert.Equal(ExclusionType.Include, ExclusionPath.FromString("/a/*|include").ExcludeType);
			Assert.Equal(ExclusionType.Exclude, ExclusionPath.FromString("/b/").ExcludeType);
			Assert.Equal("/a/*|Include", ExclusionPath.FromString(new ExclusionPath("/a/*", ExclusionType.Include).ToString()).ToString());
			Assert.Throws<ArgumentException>(() => ExclusionPath.FromString("/c/|sometimes"));

			PassSite http = new PassSite("/m/|HTTP|me:pw:dom");
			Assert.Equal(PasswordMode.HTTP, http.Mode);
			Assert.Equal("me:pw:dom", http.Credentials);
			Assert.Equal(PasswordMode.POST, new PassSite("/m/|http|me:pw").Mode);
			Assert.Equal("/login|POST|u=a", new PassSite("u=a", PasswordMode.POST, "/login").Serialize());
			Assert.Throws<IndexOutOfRangeException>(() => new PassSite("/m/|HTTP"));
		}

		[Fact]
		public void ContentTypesAndFileNameFiltersMap()
		{
			Assert.Equal(ContentType.HTML, ContentTypeMapper.GetType("Text/HTML; charset=utf-8"));
			Assert.Equal(ContentType.CSS, ContentTypeMapper.GetType("text/css"));
			Assert.Equal(ContentType.JavaScript, ContentTypeMapper.GetType("application/x-javascript"));
			Assert.Equal(ContentType.PDF, ContentTypeMapper.GetType("application/pdf"));
			Assert.Equal(ContentType.Unsupported, ContentTypeMapper.GetType("image/png"));

			FilenameFilterComparer filters = new FilenameFilterComparer(new string[] { "*.htm", "report*" });
			Assert.True(filters.IsMatch("http://h.example/dir/A.HTML"));
			Assert.True(filters.IsMatch("http://h.example/report-2007.pdf"));
			Assert.False(filters.IsMatch("http://h.example/report/a.pdf"));
			Assert.True(new FilenameFilterComparer(new string[0]).IsMatch("anything.zip"));
		}
	}
}
