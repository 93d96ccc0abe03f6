using System;
using System.Web;
using System.IO;
using System.Net;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;


namespace BrivaVio
{
	public class AcceptAllCertificatePolicy : ICertificatePolicy
	{
		public AcceptAllCertificatePolicy()
		{
		}
		public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem) 
		{
			// Accepts every certificate, whatever problem is reported, so sites with self-signed
			// or expired certificates can be crawled.
			return true;
		}
	}
	public class Crawler
	{
		public const string PROTOCOL_MARKER = ":";
		//each element on the URL stn below must be matched in a "LINK"
		private const int MILLS_PER_SEC =1000;

		private const string LGROUP_NAME="LINK_GROUP";
		private const string BGROUP_NAME="BASE_GROUP";
		private const string LINK_REGEX_W_FORMS=@"(<meta[^>]*http-equiv=('|"")refresh('|"")[^>]*content=(""|')[^>]*url=(?<"+LGROUP_NAME+@">.*?)(""|')[^>]*>)|(<((form[^>]*?action)|([^>]*?(href|src|longdesc|usemap|classid|codebase|data|datasrc|background|cite|profile)))=((""(?<"+LGROUP_NAME+@">.*?)"")|('(?<"+LGROUP_NAME+@">.*?)')|((?<"+LGROUP_NAME+@">[^\s>]*))))";
		private const string LINK_REGEX=@"(<meta[^>]*http-equiv=('|"")refresh('|"")[^>]*content=(""|')[^>]*url=(?<"+LGROUP_NAME+@">.*?)(""|')[^>]*>)|(<(([^>]*?(href|src|longdesc|usemap|classid|codebase|data|datasrc|background|cite|profile)))=((""(?<"+LGROUP_NAME+@">.*?)"")|('(?<"+LGROUP_NAME+@">.*?)')|((?<"+LGROUP_NAME+@">[^\s>]*))))";
		private const string CSS_LINK_REGEX=@"(url\((""((?<"+LGROUP_NAME+@">.*?)"")|('(?<"+LGROUP_NAME+@">.*?)')|(?<"+LGROUP_NAME+@">.*?))\))|(@import[\s]*?""(?<"+LGROUP_NAME+@">.*?)"")";
		private const string BASE_REGEX=@"<base[^>]*?href=((""(?<"+BGROUP_NAME+@">.*?)"")|('(?<"+BGROUP_NAME+@">.*?)')|((?<"+BGROUP_NAME+@">[^\s>]*)))";
		private const string URL_NORMALIZE_REGEX=@"\t|\r|\n";
		private const string ENCODING_REGEX=@"<meta[^>]*?http-equiv=("+"\""+@"|')Content-Type("+"\""+@"|')[^>]*?content=(("""+@"(?<CONTENT>.*?)"""+@")|('(?<CONTENT>.*?)')|((?<CONTENT>[^\s>]*)))";
		private const string CONTENT_NAME="CONTENT";
		public static string HTTP_PROTOCOL="http://";
		public static string HTTPS_PROTOCOL="https://";
		private const string PATH_SEPERATOR="/";
		private const string DOUBLE_PATH_SEPERATOR="//";
		private const string CURRENT_PATH=".";
		private const string EXT_SEPERATOR=".";
		private const string PARAM_SEPERATOR="?";
		private const string PREV_PATH="..";	
		private const char ANCHOR_CHAR = '#';
		private const string POST_CONTENT="application/x-www-form-urlencoded";
		private const string HTTP_POST="POST";
		private const string SPACE=" ";
		private const string HTML_COMMENT_REGEX = @"<\!--.*?-->";
		private const string CHARSET = "charset=";
		private const string AMP_ESC=@"&amp;";

		public delegate void OnReceiveDataHandler(object sender, OnReceiveDataEventArgs e);
		public class OnReceiveDataEventArgs
		{
			public long CurrentByteCount=0;
			public long TotalBytes=0;
			public int NumberOfReads=0;
			public bool Done=false;
			public double SecondsElapsed = 0;
		}
		public event OnReceiveDataHandler OnReceiveData;

		private int onRecieveDataFrequency=0;		
		private string[] validProtocols=null;
		private int timeout = 10000;
		private FilenameFilterComparer filterComparer=null;
		private bool crawlForms=false;
		private int maxLinkDepth=int.MaxValue;
		private bool getBinaryContent=false;

		private Queue urls;
		private SortedList crawled;
		private ExclusionPath[] excludedPages;
		private string[] domainAliases;
		private CookieContainer cookies;
		private PassSite[] passwords;
		private string rootSite;
		private string userAgent;
		private bool checkExternal;
		private ErrorCache errCache;

		public ArrayList Crawled
		{
			get
			{
				// Returns a copy; changing it does not affect the crawled set.
				return new ArrayList(crawled.Values);
			}
		}
		private string LinkRegex
		{
			get
			{
				if (crawlForms)
					return LINK_REGEX_W_FORMS;
				return LINK_REGEX;
			}
		}
		public bool CrawlForms
		{
			get{return crawlForms;}
			set{crawlForms=value;}
		}
		public int OnRecieveDataFrequency
		{
			get{return onRecieveDataFrequency;}
			set{onRecieveDataFrequency=value;}
		}
		/// <summary>
		/// The number of link hops the crawler is allowed to go from the rootsite(s).
		/// </summary>
		public int MaxLinkDepth
		{
			get{return maxLinkDepth;}
			set{maxLinkDepth = value;}
		}
		public Crawler(string[] rootsites, PassSite[] passwordSites, string userAgent, bool checkExternal, int maxDepth) : this(rootsites, passwordSites, userAgent, checkExternal)
		{
			this.maxLinkDepth = maxDepth;
		}
		public Crawler(string rootsite, PassSite[] passwordSites, string userAgent, bool checkExternal) : this(new string[] {rootsite}, passwordSites, userAgent, checkExternal)
		{
		}

		private class ErrorCache
		{
			SortedList errors;

			public ErrorCache()
			{
				errors = new SortedList();
			}

			public bool Contains(string url)
			{
				return errors.Contains(url);
			}

			public CrawlerResponse GetError(string url)
			{
				return (CrawlerResponse)errors[url];
			}

			public void AddError(string url, CrawlerResponse r)
			{
				errors.Add(url, r);
			}
		}

		public bool GetBinaryContent
		{
			set{this.getBinaryContent=value;}
			get{return this.getBinaryContent;}
		}
		public string[] BinaryFileFilters
		{
			set
			{
				this.filterComparer = new FilenameFilterComparer(value);
			}
		}
		public int Timeout
		{
			// Stored in milliseconds but exposed in seconds. Reading truncates, so 10500 ms reads
			// as 10.
			get{return timeout/MILLS_PER_SEC;}
			set{timeout = MILLS_PER_SEC * value;}
		}

		public Crawler(string[] rootsites, PassSite[] passwordSites, string userAgent, bool checkExternal)
		{
			this.checkExternal = checkExternal;

			urls = new Queue();
			crawled = new SortedList();			
			domainAliases = new string[] {};
			excludedPages = new ExclusionPath[] {};
			for (int i = 0;i< rootsites.Length;i++)
			{
                
				if (!(rootsites[i].ToLower().StartsWith(HTTP_PROTOCOL) || rootsites[i].ToLower().StartsWith(HTTPS_PROTOCOL)))
					rootsites[i] = HTTP_PROTOCOL + rootsites[i];

				urls.Enqueue(new WebLink(rootsites[i],string.Empty, false,0));
			}
			cookies = new CookieContainer();
			
			passwords = new PassSite[passwordSites.Length];
			// The first start address, lowercased, is the root used for IsInCrawlPath and for
			// normalising password and exclusion URLs.
			this.rootSite = rootsites[0].ToLower();
			this.userAgent = userAgent;
			errCache = new ErrorCache();

			// This assigns the process-wide policy, so it applies to every ServicePoint request in
			// the application domain, not just this crawler's.
			System.Net.ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();

			for (int i = 0;i< passwordSites.Length;i++)
			{
				// Password URLs are resolved against the root and also queued as depth-0 start
				// points.
				string normalizedUrl = NormalizeURL(passwordSites[i].URL, rootSite, null);
				passwords[i]=new PassSite(passwordSites[i].Credentials,passwordSites[i].Mode,normalizedUrl);
				urls.Enqueue(new WebLink(normalizedUrl,string.Empty,false,0));
			}
			try
			{
				// The file is read from the current directory. If it is missing or unreadable,
				// validProtocols stays null and unknown schemes are skipped rather than reported
				// as link errors.
				TextReader file = File.OpenText(@"Protocols.isd");
                
				string line;
				ArrayList al = new ArrayList();
				while ((line = file.ReadLine()) != null)
				{
					al.Add(line.ToLower());
				}
				file.Close();
				validProtocols = (string[])al.ToArray(typeof(string));
			}
			catch {}

		}
        
        
		public void SetExceptions(ExclusionPath[] exclusionList)
		{
			SetExceptions(exclusionList,rootSite);
		}
		public void SetExceptions(ExclusionPath[] exclusionList, string rootsite)
		{
			foreach (ExclusionPath path in exclusionList)
			{
				path.NormalizeAndRegex(rootsite);
			}
			this.excludedPages = exclusionList;
		}

		public string[] DomainAliases
		{
			get{return domainAliases;}
			set
			{
				domainAliases = new string[value.Length];
				for (int i = 0 ; i < value.Length ; i++ )
				{
					domainAliases[i] = value[i].ToLower();
					domainAliases[i] = domainAliases[i].Replace(HTTP_PROTOCOL,string.Empty).Replace(HTTPS_PROTOCOL,string.Empty);
					if (domainAliases[i].EndsWith(PATH_SEPERATOR))
					{
						domainAliases[i] = domainAliases[i].Substring(0,domainAliases[i].Length - PATH_SEPERATOR.Length);
					}
				}
			}
		}

		/// <summary>
		/// If URL is password protected, returns true and then fills credentials with 
		/// user:password
		///	and returns the mode of the password, http password or url password.
		/// </summary>
		/// <param name="URL">The URL to check</param>
		/// <param name="credentials">user:password</param>
		/// <param name="mode">The password mode, http -> userName:password url-> user:password</param>
		/// <returns></returns>
		private bool GetPassword(string URL,out string credentials, out PasswordMode mode)
		{
			credentials = null;
			mode = PasswordMode.HTTP;
			foreach (PassSite site in passwords)
			{
				// An exact address match accepts any mode. A prefix match applies only to
				// HTTP-mode entries. The first entry in array order wins.
				if (site.URL.ToLower() == URL.ToLower())
				{
					credentials = site.Credentials;
					mode = site.Mode;
					return true;
				}
				else if (URL.ToLower().StartsWith(site.URL.ToLower()))
				{
					if (site.Mode == PasswordMode.HTTP)
					{
						credentials = site.Credentials;
						mode = site.Mode;
						return true;
					}
				}

			}
			return false;
		}
		/// <summary>
		/// Gets next unvisited urls, may contain nulls if queue is empty
		/// </summary>
		/// <param name="peek">true if we are trying to peek</param>
		/// <returns></returns>
		private WebLink GetNextURL(bool peek)
		{
			while (urls.Count >0)
			{
				WebLink thisUrl = (WebLink)urls.Peek();
				// A maxLinkDepth of zero or less turns the depth limit off. Start addresses have
				// depth 0, so a limit of 1 still allows pages linked directly from them.
				if (WasCrawled(crawled,thisUrl.URL) || (maxLinkDepth > 0 && thisUrl.LinkDepth > maxLinkDepth))
				{
					urls.Dequeue();
				}
				else
				{
					
					if (peek)
					{
						return thisUrl;
					}
					else
					{
						urls.Dequeue();
						return thisUrl;
					}
				}
			}
			// Entries already crawled or past the depth limit are discarded even when only
			// peeking.
			return null;

		}
		public string CrawlPeek()
		{
			WebLink l = GetNextURL(true);
			if (l == null)
				return string.Empty;
			else
				return l.URL;
		}

		private bool IsInCrawlPath(string url, string rootSite)
		{
			url = url.ToLower();
			url = url.Replace(HTTP_PROTOCOL,string.Empty).Replace(HTTPS_PROTOCOL,string.Empty);

			rootSite = rootSite.ToLower();
			rootSite = rootSite.Replace(HTTP_PROTOCOL,string.Empty).Replace(HTTPS_PROTOCOL,string.Empty);
			rootSite = StripFilename(rootSite);
			url = StripFilename(url);
			// A host-only root gets a trailing slash, so root "site.com" matches "site.com/a" but
			// not "site.community/".
			if (!rootSite.EndsWith(PATH_SEPERATOR) && rootSite.IndexOf(PATH_SEPERATOR)<0)
			{
				rootSite += PATH_SEPERATOR;
			}
			if (url.StartsWith(rootSite))
			{
				return true;
			}
			// An alias replaces only the host. The root's path part is kept, so with root
			// "site.com/docs/" alias "alt.com" matches "alt.com/docs/".
			string[] rootsiteparts = rootSite.Split(PATH_SEPERATOR.ToCharArray(),2);
			
			foreach (string domain in domainAliases)
			{
				string rootsite = domain + PATH_SEPERATOR.ToCharArray()[0];
				if (rootsiteparts.Length > 1)
					rootsite += rootsiteparts[1];
				if (url.StartsWith(rootsite))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns next crawled URL, or null if there is none left. Throws an exception
		/// if the link is invalid or cannot be retrieved.
		/// </summary>
		/// <returns></returns>
		public CrawlerResponse CrawlNext()
		{
			string pagebody = null;
			WebLink thisUrl=null;			
			HttpWebRequest httpRequest=null;
			HttpWebResponse httpResponse=null;

			thisUrl = GetNextURL(false);
            
			if (thisUrl == null)
			{				
				return null;
			}
			else
			{
				// A URL that failed before is not requested again. The cached response is returned
				// with its link replaced by the current one, so the referer and depth reflect this
				// occurrence.
				if (errCache.Contains(thisUrl.URL))
				{
					CrawlerResponse c = errCache.GetError(thisUrl.URL); 
					c.OverrideURL(thisUrl);
					return c;
				}

			}

			try
			{
				//if its an HTML or CSS doc read the whole thing in and normalize urls
				//else just to a quick head request, store the header info and move on.	
				string pagepath;
				string credentials;
				PasswordMode passwordMode;
                
				string encodedUrl = HttpUtility.UrlPathEncode(thisUrl.URL);
				httpRequest = (HttpWebRequest)WebRequest.Create(encodedUrl);
				httpRequest.Referer = thisUrl.Referer;
				httpRequest.UserAgent = userAgent;
				httpRequest.Timeout = timeout;
				httpRequest.CookieContainer = cookies;
				httpRequest.Proxy = WebProxy.GetDefaultProxy();
				httpRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                
				if (GetPassword(thisUrl.URL,out credentials, out passwordMode))
				{
					
					if (passwordMode== PasswordMode.POST)
					{
						httpRequest.Method = HTTP_POST;
						httpRequest.ContentType = POST_CONTENT;
						// POST mode posts the credentials string as a form body encoded in code
						// page 1252.
						byte[] uidPasswdBytes = Encoding.GetEncoding(1252).GetBytes(credentials);
						httpRequest.ContentLength = uidPasswdBytes.Length;
						Stream rs = httpRequest.GetRequestStream();
						rs.Write(uidPasswdBytes, 0, uidPasswdBytes.Length);
						rs.Close();
					}
					else
					{
						// Credentials are "user:password" or "user:password:domain". Any other
						// shape is used whole as the user name with an empty password.
						string[] c = credentials.Split(':');
						if (c.Length ==2)
						{
							httpRequest.Credentials = new NetworkCredential(c[0],c[1]);
						}
						else if (c.Length ==3)
						{
							httpRequest.Credentials = new NetworkCredential(c[0],c[1],c[2]);
						}
						else
						{
							httpRequest.Credentials = new NetworkCredential(c[0],string.Empty);
						}
						httpRequest.PreAuthenticate = true;

					}
					
				}
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();

				
				pagepath = httpResponse.ResponseUri.AbsoluteUri;

				if (httpResponse.StatusCode==HttpStatusCode.OK)
				{
					crawled.Add(StripSlash(thisUrl.URL).ToLower().Replace(HTTP_PROTOCOL,string.Empty).Replace(HTTPS_PROTOCOL,string.Empty),thisUrl);
				}

				DateTime lastModified;
				try
				{
					lastModified = httpResponse.LastModified;

				}
				catch	
				{
					lastModified=DateTime.MinValue;
				}
				ContentType responseContentType = ContentTypeMapper.GetType(httpResponse.ContentType);
				
				// && binds tighter than ||, so this reads (not HTML and not CSS) || External ||
				// status not OK. External pages and error pages are never parsed for links, even
				// when they are HTML.
				if (responseContentType != ContentType.HTML && responseContentType != ContentType.CSS || thisUrl.External || httpResponse.StatusCode != HttpStatusCode.OK)
				{
					//transfer files here ourselves, store data to memory as we download
					//if no file filters then save all content
					MemoryStream ms = null;
					if (getBinaryContent)
					{ 
						if (this.filterComparer==null || this.filterComparer.IsMatch(thisUrl.URL))
						{
							ms = new MemoryStream();
							Stream rs = httpResponse.GetResponseStream();

							int readCounts=0;
							byte[] b = new byte[4096];
							int bytesRead=0;						
							DateTime startTime = DateTime.Now;
							DateTime onReceiveDataLastInvocation = DateTime.Now;
							while ((bytesRead=rs.Read(b,0,b.Length))>0)
							{
								readCounts++;
								ms.Write(b,0,bytesRead);

								// onRecieveDataFrequency is in seconds. At 0 the event fires on
								// any read after the clock has moved past the last event.
								if (OnReceiveData!=null && DateTime.Now > onReceiveDataLastInvocation.AddSeconds(onRecieveDataFrequency))
								{
									onReceiveDataLastInvocation = DateTime.Now;
									OnReceiveDataEventArgs e = new OnReceiveDataEventArgs();
									e.CurrentByteCount=ms.Position;
									// ContentLength is -1 when the server sends no length.
									e.TotalBytes = httpResponse.ContentLength;
									e.NumberOfReads=readCounts;
									e.SecondsElapsed = DateTime.Now.Subtract(startTime).TotalSeconds;
									OnReceiveData(this, e);
								}
							}
							
						}
					}
					// The stream is closed whether or not it was read, so a filtered-out download
					// is not transferred in full.
					httpResponse.GetResponseStream().Close();
					CrawlerResponse r = new CrawlerResponse(thisUrl,string.Empty,httpResponse.StatusCode,lastModified,Encoding.Default,responseContentType);
					if (ms!=null)
					{
						r.BinaryContent = ms.ToArray();
						ms.Close();
					}
					// Only non-OK results are cached as errors, so later links to the same URL
					// reuse them without a new request.
					if (httpResponse.StatusCode != HttpStatusCode.OK)
					{
						errCache.AddError(thisUrl.URL,r);
					}
					httpResponse.Close();
					return r;
				}

				//determine char encoding for code-pages
				Encoding codePage;
				try
				{
					// Charset resolution order: the response CharacterSet, then a charset= in
					// Content-Type, then Content-Encoding. Any failure falls back to code page
					// 1252.
					if (httpResponse.CharacterSet != String.Empty)
					{
						codePage = Encoding.GetEncoding(httpResponse.CharacterSet);
					}
					else if (httpResponse.ContentType.ToLower().IndexOf(CHARSET) != -1)
					{
						int first = httpResponse.ContentType.ToLower().IndexOf(CHARSET) + CHARSET.Length;
						codePage = Encoding.GetEncoding(httpResponse.ContentType.Substring(first));
					}
					else
					{
						codePage = Encoding.GetEncoding(httpResponse.ContentEncoding);
					}
				}
				catch
				{
					codePage = Encoding.GetEncoding(1252);
				}
				
				StreamReader responseStream = new StreamReader(httpResponse.GetResponseStream(),codePage);
                
				pagebody = responseStream.ReadToEnd();
				Match encMatch = Regex.Match(pagebody,ENCODING_REGEX,RegexOptions.IgnoreCase | RegexOptions.Multiline);
				if (encMatch.Groups[CONTENT_NAME].Value!=String.Empty)
				{
					try
					{
						string charset = encMatch.Groups[CONTENT_NAME].Value;
						if (charset.ToLower().IndexOf(CHARSET) >= 0)
						{
							int first = charset.ToLower().IndexOf(CHARSET) + CHARSET.Length;
							Encoding resultEncoding = Encoding.GetEncoding(charset.Substring(first));
							// When the page declares a meta charset, the text is turned back into
							// bytes with the first encoding and decoded again with the declared
							// one.
							pagebody = resultEncoding.GetString(codePage.GetBytes(pagebody));

						}

					}
					catch
					{
						//probably wasnt a valid charset
					}
				}

				responseStream.Close();
				httpResponse.Close();

				CrawlerResponse response = new CrawlerResponse(thisUrl,pagebody, httpResponse.StatusCode,lastModified,codePage,responseContentType);
				//Regex groups are special ordered match StNs, see message attribute for value of each
				//match object, this will let our spider allow for more file types and generic URL
				//matching (css link, flash link, etc)

				//tried making this one wicked pass regex expression, but there were very noticeable performance issues
				//Make another pass instead of trying to do it in one statement.
				pagebody = Regex.Replace(pagebody, HTML_COMMENT_REGEX, SPACE, RegexOptions.Singleline);
				Match baseMatch =Regex.Match(pagebody,BASE_REGEX,RegexOptions.IgnoreCase | RegexOptions.Singleline);
				// pagepath is the final response URI after any redirects. A <base href> overrides
				// it as the root for relative links.
				string baseUrl = pagepath;
				if (baseMatch.Groups[BGROUP_NAME].Value != String.Empty)
				{
					baseUrl = baseMatch.Groups[BGROUP_NAME].Value;
				}
				string regex=null;				
				if (responseContentType == ContentType.HTML)
				{
					regex=LinkRegex ;
				}
				else if (responseContentType == ContentType.CSS)
				{
					regex = CSS_LINK_REGEX;
				}
				if (regex != null)
				{
					foreach (object url in GetURLsFromBlocks(regex,pagebody,baseUrl, thisUrl))
					{
						if (url.GetType() == typeof(string))
						{
							string stringURL = (string)url;
							// The referer is the resolved page address, and depth is the parent's
							// plus one. The external flag is measured against the first start
							// address and the domain aliases.
							WebLink l = new WebLink(stringURL, pagepath,!IsInCrawlPath(stringURL,rootSite), thisUrl.LinkDepth + 1);

							//if crawling outside the perview, dont bother adding link
							if (checkExternal || !l.External)
							{
								urls.Enqueue(l);
							}
							response.AddLink(l);
						}
						else
						{
							response.AddLinkError((LinkError)url);
						}
					}
				}
				return response;
			}
			catch (WebException e)
			{
				// A response carried by the exception, such as a 404, is turned into a cached
				// CrawlerResponse. Only failures with no response at all are rethrown as
				// CrawlerURLException.
				httpRequest.Abort();
                
				if (httpResponse!=null)
					httpResponse.Close();
				
				if (e.Response!=null)
				{
					HttpWebResponse response = (HttpWebResponse)e.Response;
					Encoding localEncoding;
					try
					{
						localEncoding = Encoding.GetEncoding(response.ContentEncoding);
					}
					catch
					{
						localEncoding = Encoding.GetEncoding(1252);
					}
					ContentType ct = ContentTypeMapper.GetType(response.ContentType);
					CrawlerResponse c = new CrawlerResponse(thisUrl,pagebody,response.StatusCode,DateTime.Now,Encoding.Default,ct);
					errCache.AddError(thisUrl.URL,c);
					return c;
				}
				else
				{
					throw new CrawlerURLException(thisUrl,e.Message);
				}
			}
			catch (IOException e)
			{
				// A connection dropped while the body is read: release it and report the page as a
				// failure with no response.
				httpRequest.Abort();
				if (httpResponse!=null)
					httpResponse.Close();
				throw new CrawlerURLException(thisUrl,e.Message);
			}
			catch (UriFormatException)
			{
				throw new CrawlerURLException(thisUrl,"Not a valid URL");
			}
		}

		private ArrayList GetURLsFromBlocks(string regex, string pagebody, string pageroot, WebLink url)
		{
			ArrayList urls = new ArrayList();
			//remove all javascript code, including regular scripting
			//since regular scripting may cause a previously valid link to
			//become messed up.
			int offset =0;
			// Matches are found on the unmodified body, but each removal shifts later text left.
			// offset holds the total removed so far. Example: removing 10 chars at index 50 moves
			// a later match at 120 to 110.
			foreach (Match match in Regex.Matches(pagebody,@"<script.*?>(?<SCRIPT>.*?)</script>",RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				pagebody = pagebody.Remove(match.Groups["SCRIPT"].Index-offset, match.Groups["SCRIPT"].Length);
				offset += match.Groups["SCRIPT"].Length;
			}

			// Style blocks and inline style attributes are scanned with the CSS pattern first, so
			// their URLs come before tag links in the result.
			foreach (Match match in Regex.Matches(pagebody,@"<style.*?>(?<STYLE>.*?)</style>",RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				urls.AddRange(GetURLsFromBlocks(CSS_LINK_REGEX,match.Groups["STYLE"].Value,pageroot,url));
			}			
			foreach (Match match in Regex.Matches(pagebody,@"<[^>]*?style=""(?<STYLE>.*?)""",RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				urls.AddRange(GetURLsFromBlocks(CSS_LINK_REGEX,match.Groups["STYLE"].Value,pageroot,url));
			}
						
			MatchCollection linkmatches = Regex.Matches(pagebody,regex,RegexOptions.Singleline | RegexOptions.IgnoreCase);
			string link;
			foreach (Match match in linkmatches)
			{

				link=match.Groups[LGROUP_NAME].Value;
				// Attribute values often carry &amp; for &. Unescaping before normalising keeps
				// query strings comparable with links written unescaped.
				link = Regex.Replace(link,AMP_ESC,@"&",RegexOptions.IgnoreCase);
				try
				{
					link = NormalizeURL(link,pageroot,validProtocols);
					if (link != string.Empty)
					{
						//if we match filter, dont add to processing queue.
						//If filter type is exclude we will add it to queue.
						//However, we may still peform special processing.
						bool passesFilter = false;
						// An Exclude match drops the link. Any other matching rule adds
						// the link once per matching rule, and the default add below is skipped.
						foreach (ExclusionPath path in this.excludedPages)
						{
							if (Regex.IsMatch(link,path.NormalizedAndRegexPath,RegexOptions.IgnoreCase))
							{
								
								if (path.ExcludeType == ExclusionType.Exclude)
								{
									passesFilter = true;
									break;
								}
								urls.Add(link);
								passesFilter = true;
							}
						}
						if (passesFilter ==false)
						{
							urls.Add(link);
						}
					}
				}
				catch(Exception e)
				{
					
					urls.Add(new LinkError(link,url.URL,e.Message));
				}

			}

			return urls;
		}

		public static string StripFilename(string url)
		{
			//gets rid of any filenames in url, and any cgi parameters
			

			if (url.IndexOf(PARAM_SEPERATOR)>=0)
			{
				url=url.Substring(0,url.IndexOf(PARAM_SEPERATOR));
			}
			if ((url.LastIndexOf(EXT_SEPERATOR)>url.LastIndexOf(PATH_SEPERATOR)) && (url.LastIndexOf(PATH_SEPERATOR)>(url.IndexOf(DOUBLE_PATH_SEPERATOR)+ DOUBLE_PATH_SEPERATOR.Length)))
			{
				int lastSlash = url.LastIndexOf(PATH_SEPERATOR)+PATH_SEPERATOR.Length;
				url=url.Remove(lastSlash,url.Length - lastSlash);
			}
			return url;
			
		}
		//if a URL ends with a slash, remove it, else leave it alone.
		private string StripSlash(string url)
		{
			

			if (url.EndsWith(PATH_SEPERATOR))
			{
			
				return (url.Substring(0, url.Length - PATH_SEPERATOR.Length));
			}
			return url;
		}
		private bool WasCrawled (SortedList sl, string url)
		{
			//a lot faster then for each url, just a sorted binary search
			return sl.Contains(StripSlash(url).ToLower().Replace(HTTP_PROTOCOL,string.Empty).Replace(HTTPS_PROTOCOL,string.Empty));
		}
		
		/// <summary>
		/// Can throw an exception if trying to do an invalid relative path.
		/// Returns string.Empty if the url is an anchor, or JavaScript` pseudo URi(JavaScript: or mailto:)
		/// call, or something else unexpected eg, goto:
		/// </summary>
		/// <param name="thisUrl"></param>
		/// <param name="pageroot"></param>
		/// <returns></returns>
		public static string NormalizeURL (string thisUrl, string pageroot)
		{
			return NormalizeURL(thisUrl,pageroot,null);
		}

		/// <summary>
		/// Can throw an exception if trying to do an invalid relative path
		/// Returns string.Empty if the url is an anchor, or JavaScript` pseudo URi(JavaScript: or mailto:)
		/// call, or something else unexpected eg, goto:
		/// </summary>
		/// <param name="thisUrl"></param>
		/// <param name="pageroot"></param>
		/// <param name="validProtocols"></param>
		/// <returns></returns>
		public static string NormalizeURL (string thisUrl, string pageroot, string[] validProtocols)
		{
			//eliminate whitespace characters from the URL, this isnt completely
			//correct, but solves a LOT of problems with eliminating
			//protocols and things like JavaScript:
			thisUrl = thisUrl.Trim();

			//fix for a problem wtih unicode, if the name is http://
			//(all one char), it will equal http:// !!
			//as such this should filter out some other things too

			
			thisUrl =Regex.Replace(thisUrl,URL_NORMALIZE_REGEX,string.Empty);
		
			// Same-page anchors produce an empty string, which callers treat as "no link".
			if (thisUrl.StartsWith(ANCHOR_CHAR.ToString()))
			{
				return string.Empty;
			}
			// A query on the page root is dropped before resolving; only a "?..." link reattaches
			// one.
			if (pageroot.IndexOf(PARAM_SEPERATOR)>0)
			{
				pageroot = pageroot.Substring(0,pageroot.IndexOf(PARAM_SEPERATOR));
			}
			string absoluteURL=string.Empty;


			//relative url case ex. test3.htm or someotherdir/test3.htm
			//if the URL STARTS with : then it is a protocl without a http:///
			if (!thisUrl.StartsWith(PARAM_SEPERATOR))
			{
				pageroot = StripFilename(pageroot);
				
				//check if its JavaScript or mailto or any protocol whatsoever.
				//If there is no known protocol and this starts with tel://
				//this is not a valid URL.  however, if it starts with http or https
				//than that is okay.
				if (thisUrl.IndexOf(PROTOCOL_MARKER)!=-1)
				{
					// A colon counts as a scheme only if it comes before any '?', so
					// "page?t=10:30" is still treated as relative.
					if (thisUrl.IndexOf(PARAM_SEPERATOR) < 0 || thisUrl.IndexOf(PROTOCOL_MARKER)<thisUrl.IndexOf(PARAM_SEPERATOR))
					{
						if (!(thisUrl.StartsWith(HTTP_PROTOCOL) || thisUrl.StartsWith(HTTPS_PROTOCOL)))
						{
							// With a protocol list, a scheme not in the list throws and becomes a
							// LinkError. A listed scheme, or any scheme when the list is null,
							// yields an empty result, meaning the link is ignored.
							if (thisUrl.IndexOf(PROTOCOL_MARKER)>-1 && validProtocols!=null && Array.IndexOf(validProtocols,thisUrl.Substring(0,thisUrl.IndexOf(PROTOCOL_MARKER)).ToLower())<0)
							{
								throw new Exception("Unrecognized Protocol");
							}
							else
							{
								//JavaScript, anchor, goto, just ignore this URL
								return String.Empty;
							}
						}
					}
				}
				
				if (thisUrl.StartsWith(pageroot))
				{
					absoluteURL = thisUrl;
				}
				else if (thisUrl.StartsWith(PATH_SEPERATOR))
				{
					int rootPathOffset;
					//starts with a seperator, we want the file root here, we wont have to strip the file off of it before feeding it in
					if ((rootPathOffset = pageroot.IndexOf(PATH_SEPERATOR,HTTPS_PROTOCOL.Length))!=-1)
					{

						absoluteURL = pageroot.Substring(0,rootPathOffset) + thisUrl;
					}
					else
					{
						absoluteURL = pageroot + thisUrl;
					}
				}
				else if (!thisUrl.StartsWith(HTTP_PROTOCOL) && !thisUrl.StartsWith(HTTPS_PROTOCOL))
				{
					absoluteURL = pageroot + PATH_SEPERATOR + thisUrl;
				}
				else
				{
					//fully qualified external URL, no need to base it off root url
					absoluteURL = thisUrl;
				}
			}
			else
			{
				//handle parameter case ex. Test.cfm?2&a=asdf&test3
				absoluteURL = pageroot + thisUrl;
			}
			//remove fragment if there is one
			if (absoluteURL.IndexOf(ANCHOR_CHAR)!=-1)
			{
				absoluteURL = absoluteURL.Substring(0,absoluteURL.IndexOf(ANCHOR_CHAR));
			}
			
			int prevLoc=-1;
			// Index of the first slash after the host. "../" may never remove it.
			int dirCharIdx = absoluteURL.IndexOf(PATH_SEPERATOR,absoluteURL.IndexOf(PROTOCOL_MARKER + DOUBLE_PATH_SEPERATOR)+PROTOCOL_MARKER.Length+DOUBLE_PATH_SEPERATOR.Length);
			//Handle parent directory element ("../"), guaranteed to have a protocol (http://)
			while((prevLoc = absoluteURL.IndexOf(PREV_PATH))!=-1)
			{
				int slashPos = absoluteURL.LastIndexOf(PATH_SEPERATOR,prevLoc - (PREV_PATH.Length+1));
				if (slashPos < dirCharIdx)
				{
					//we used a relative path which tried to go higher than the root directory
					//thats an error
					throw new Exception("Invalid Relative Path");
				}
				absoluteURL = absoluteURL.Remove(slashPos,prevLoc+PREV_PATH.Length-slashPos);
			}
			//fix case where stuff is given back as ./ (doesnt seem to matter on some servers, but messes
			//up others.)
			absoluteURL =absoluteURL.Replace(PATH_SEPERATOR + CURRENT_PATH + PATH_SEPERATOR,PATH_SEPERATOR);
			
			string queryString = string.Empty;
			// The query is set aside so the "//" collapse below cannot alter slashes inside
			// parameter values.
			int qStart = absoluteURL.IndexOf(PARAM_SEPERATOR);
			if (qStart >=0)
			{
				queryString = absoluteURL.Substring(qStart);
				absoluteURL = absoluteURL.Substring(0,qStart);
			}
			


			if (absoluteURL != string.Empty)
			{

				if (absoluteURL.StartsWith(HTTPS_PROTOCOL))
				{
					absoluteURL = HTTPS_PROTOCOL + absoluteURL.Replace(HTTPS_PROTOCOL,string.Empty).Replace(DOUBLE_PATH_SEPERATOR,PATH_SEPERATOR);
				}
				else
				{
					absoluteURL = HTTP_PROTOCOL + absoluteURL.Replace(HTTP_PROTOCOL,string.Empty).Replace(DOUBLE_PATH_SEPERATOR,PATH_SEPERATOR);
				}
			}
			absoluteURL +=queryString;

			return absoluteURL;
		}
	}
}
