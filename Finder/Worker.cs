namespace Finder
{
	using System;
	using System.Net;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using BrivaVio;
	using BriraBex;

	/// <summary>
	/// Class that does all the crawling.
	/// </summary>
	public class Worker
	{
		private const string HTTP_PROTO = "http://";
		private const string HTTPS_PROTO = "https://";

		private FinderProject currentProject;
		private Form1 parent;
		private string findWhat;

		/// <summary>
		/// Worker limit.
		/// </summary>
		private const int DEMO_LIMIT = 10;

		//Regex options.
		private const RegexOptions generalOptions = RegexOptions.Compiled
			| RegexOptions.Singleline | RegexOptions.IgnoreCase;

		/// <summary>
		/// Strips every tag except ones starting with "&lt;!--", so comments survive when comment
		/// checking is on. It is run after the inline-tag pass.
		/// </summary>
		private Regex HTML_CLEAN_REGEX = new Regex("<(?!\\!--)(.|\\n)*?>", generalOptions);
		/// <summary>
		/// Inline formatting tags whose removal should not split a word.
		/// </summary>
		private Regex NON_SPACE_HTML_CLEAN_REGEX = new Regex("</?(b|i|u|q|tt|(font|span|small|big|strong).*?)>", generalOptions);
		private Regex HTML_SCRIPT_REGEX = new Regex("<script.*?/script>", generalOptions);
		private Regex HTML_COMMENT_REGEX = new Regex("<!--.*?-->", generalOptions);
		private Regex HTML_STYLE_REGEX = new Regex("<style.*?/style>", generalOptions);

		//Amount of context characters either side of find match.
		private const int CONTEXT_BUFFER = 25;

		private bool stop = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="proj">Project to crawl.</param>
		/// <param name="parent">Project's parent.</param>
		/// <param name="findWhat">Text to find.</param>
		public Worker(FinderProject proj, Form1 parent, string findWhat)
		{
			this.currentProject = proj;
			this.parent = parent;
			this.findWhat = findWhat;
		}


		/// <summary>
		/// Run the Finder.
		/// </summary>
		public void Run()
		{
			string rootURL;

			if (!currentProject.RootURL.StartsWith(HTTP_PROTO)
				&& !currentProject.RootURL.StartsWith(HTTPS_PROTO))
				rootURL = HTTP_PROTO + currentProject.RootURL;
			else
				rootURL = currentProject.RootURL;

			//Start the Crawler.
			this.stop = false;

			// The crawler and the exceptions both get the normalised address.
			Crawler cr = new Crawler(rootURL, currentProject.Passwords, currentProject.UserAgent, false);
			cr.SetExceptions(currentProject.ExcludedURLs, rootURL);

			//Do replacements for RegEx.
			findWhat = Regex.Escape(findWhat);

			//Check for RegEx.
			if (currentProject.UseRegex)
				{
					// Turns "a*b" (escaped "a\*b") into "a.*?b". The next line restores a
					// user-typed "\*" as a literal star, because escaping doubled its backslash.
					findWhat = findWhat.Replace("\\*", ".*?");
					findWhat = findWhat.Replace("\\\\.*?", "\\*");

					findWhat = findWhat.Replace("\\?", ".");
					findWhat = findWhat.Replace("\\\\.", "\\?");

					// Only "[" needs unescaping, because Regex.Escape leaves "]" as is.
					findWhat = findWhat.Replace("\\[", "[");
					findWhat = findWhat.Replace("\\\\[", "\\[");

					// Escape turns "{" into "\{" but leaves "}", so "{x,y}" becomes "((x,y))".
					findWhat = findWhat.Replace("\\{", "((").Replace("}", "))");
					findWhat = findWhat.Replace("\\\\((", "\\{").Replace("\\\\))", "\\}");

					//Deal with commas in {} expressions.
					Match m;

					// Each pass turns one "((x,y))" into "((x)|(y))". It loops until no group is
					// left with a comma.
					while ((m = Regex.Match(findWhat, "\\(\\(.*?,.*?\\)\\)", RegexOptions.IgnoreCase)).Length > 0)
						{
							string complete = findWhat.Substring(m.Index, m.Length);

							findWhat = findWhat.Replace(complete, complete.Replace(",", ")|("));
						}
				}

			// Applied after the wildcard conversion, so \b wraps the whole pattern.
			if (currentProject.WholeWordOnly)
					findWhat = @"\b" + findWhat + @"\b";

			RegexOptions opts = RegexOptions.None;

			if (currentProject.IgnoreCase)
				opts |= RegexOptions.IgnoreCase;

			// Wildcard text with an unbalanced bracket or brace is no valid expression, so it is
			// reported before any page is crawled.
			try
			{
				new Regex(findWhat, opts);
			}
			catch (ArgumentException exRegex)
			{
				MessageBox.Show("You have entered an invalid search: " + exRegex.Message + "\r\n\r\nPlease correct it and try again.", "Invalid Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
				parent.WorkerFinished();
				return;
			}

			int found = 0;

			// Peek returns an empty string once the queue is drained.
			while (cr.CrawlPeek() != string.Empty && !stop)
				{
					try
					{
						//Provide status.
						parent.SetStatus("Crawling: " + cr.CrawlPeek());

						CrawlerResponse crr = cr.CrawlNext();

						// A null response ends the crawl. The error box appears only if no page
						// was searched yet.
						if (crr == null)
							{
								if (found == 0)
									{
										//Empty site.
										
										MessageBox.Show("An error occured when trying to crawl your site.\r\n\r\nCheck the URL and configure any password protected pages as necessary.", "Crawler Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								break;
							}

						// Stays empty for skipped types, so the match loop below finds nothing for
						// them.
						string body = string.Empty;

						//Only look into text types.
						if (crr.ContentType == ContentType.HTML && crr.ResponseCode == HttpStatusCode.OK)
							{
								parent.AddCrawled(crr.URL.URL);

								body = crr.PageBody;

								//HTML cleaning for those who set it.

								//Comments.
								if (!currentProject.CheckComments)
									body = this.HTML_COMMENT_REGEX.Replace(body, string.Empty);

								//CSS.
								if (!currentProject.CheckCSS)
									body = this.HTML_STYLE_REGEX.Replace(body, string.Empty);

								//Script.
								if (!currentProject.CheckScript)
									body = this.HTML_SCRIPT_REGEX.Replace(body, string.Empty);

								//HTML.
								if (!currentProject.CheckHTML)
									{
										//Replace font stuff with nothing to keep words joined.
										body = this.NON_SPACE_HTML_CLEAN_REGEX.Replace(body, string.Empty);
										body = this.HTML_CLEAN_REGEX.Replace(body, string.Empty);
									}
								// Counts searched pages toward the trial limit, not matches.
								found++;
							}
						else if (crr.ContentType == ContentType.CSS && currentProject.CheckCSS)
							{
								parent.AddCrawled(crr.URL.URL);
								
								body = crr.PageBody;

								found++;
							}
						else if (crr.ContentType == ContentType.JavaScript && currentProject.CheckScript)
							{
								parent.AddCrawled(crr.URL.URL);
								
								body = crr.PageBody;

								found++;
							}

						//Do the finds.
						foreach(Match m in Regex.Matches(body, findWhat, opts))
							{
								//Get preceeding chars.
								int prevChar = m.Index - Worker.CONTEXT_BUFFER;
								prevChar = prevChar < 0 ? 0 : prevChar;

								//Get proceeding chars.
								int afterChar = m.Index + m.Length + Worker.CONTEXT_BUFFER;
								// Example: a match at index 10 with length 5 in a 100-character
								// body gives prevChar 0 and afterChar 40.
								afterChar = afterChar > body.Length ? body.Length : afterChar;

								string sentence = body.Substring(prevChar, afterChar - prevChar).Trim();

								//Clean what's returned.
								sentence = sentence.Replace('\r',' ').Replace('\n',' ').Replace("\t",String.Empty);

								// Ellipses mark truncated context. The leading one is added only
								// when prevChar was not clamped to 0.
								if (afterChar < body.Length)
									sentence += "...";

								if (prevChar == m.Index - Worker.CONTEXT_BUFFER)
									sentence = "..." + sentence;

								parent.AddFindMatch(crr.URL.URL, sentence);
							}
					}
					catch (CrawlerURLException exUrl)
					{
						// An invalid URL is reported only before the first searched page. Later
						// ones are skipped silently.
						if (found == 0)
						{							
							MessageBox.Show("You have entered an invalid URL: " + exUrl.URL + "\r\n\r\nPlease correct it and try again.", "Invalid URL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}

					//Demo to 10 pages.
					if (found >= DEMO_LIMIT)
						break;
				}

			// Runs before the final status, so the form is notified whether the crawl was stopped,
			// hit the limit or completed.
			parent.WorkerFinished();

			if (stop)
				{
					//Stopped.
					parent.SetStatus("Stopped.");
				}
			else if (found >= DEMO_LIMIT)
				{
					parent.SetStatus("Trial page limit reached; searching stopped.");
				}
			else
				{
					//Done!
					parent.SetStatus("Done!");
				}
		}


		/// <summary>
		/// Stop the Finder.
		/// </summary>
		public void Stop()
		{
			// Checked once per loop pass, so the page in progress still finishes.
			this.stop = true;
		}

	}
}
