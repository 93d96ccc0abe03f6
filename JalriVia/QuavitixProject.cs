/*
 * Abstract base for a project's settings: name, root and additional URLs, exclusions, password
 * entries, domain aliases, crawler delay and timeout, and user agent. Derived classes implement
 * ReadProject and WriteProject using the protected key prefixes. Setters raise the modified flag:
 * RootURL, CrawlerDelay, CrawlerTimeout, UserAgent and DomainAliases only when the value changes,
 * while Name, ExcludedURLs, Passwords and AdditionalRootURLs raise it on every assignment. Nothing
 * here clears the flag.
 */
using System;
using BrivaVio;

namespace JalriVia
{
	public abstract class QuavitixProject
	{
		public abstract bool WriteProject(string filename);
		public abstract bool ReadProject(string filename);

		// fields used for save and load
		protected const string F_ROOT_URL = "RootURL=";
		protected const string F_PASS = "Password=";
		protected const string F_EXCLUDE = "Exclude=";
		protected const string F_NAME = "Name=";
		protected const string F_DOMAIN_ALIAS = "DomainAlias=";
		protected const string CRAWLER_TIMEOUT = "CrawlerTimeout=";
		protected const string CRAWLER_DELAY = "CrawlerDelay=";
		protected const string ALTERNATE_URL = "AlternateURL=";

		private static string DEFAULT_NAME = "Default";

		protected string userAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1)";
		protected decimal crawlerDelay = 0M;
		protected int crawlerTimeout = 10;
		protected bool modified = false;

		protected string name = DEFAULT_NAME;
		protected ExclusionPath[] exclude = new ExclusionPath[0];
		protected PassSite[] passwords = new PassSite[0];
		protected string rootURL = string.Empty;
		protected string[] domainAliases = new string[0];
		protected string[] additionalRootURLs = new string[0];

		public static string DefaultName
		{
			get{ return DEFAULT_NAME; }
		}

		public string Name
		{
			set
			{
				name = value;
				modified = true;
			}
			get
			{
				return name;
			}
		}

		public string RootURL
		{
			set
			{
				if (rootURL != value)
				{
					rootURL = value;
					modified = true;
				}
			}
			get
			{
				return rootURL;
			}
		}

		public bool Modified
		{
			get{ return modified; }
		}

		public ExclusionPath[] ExcludedURLs
		{
			get{ return exclude; }
			set { exclude = value; modified = true; }
		}

		/// <summary>
		/// Empty strings are ignored; otherwise the URL is appended as an ExclusionType.Exclude
		/// entry.
		/// </summary>
		public void AddExcludedURL(string url)
		{
			if (url != String.Empty)
			{
				// create a new list in case one was included in another project
				ExclusionPath[] tmp = new ExclusionPath[exclude.Length + 1];
				Array.Copy(exclude, tmp, exclude.Length);
				tmp[exclude.Length] = new ExclusionPath(url, ExclusionType.Exclude);
				exclude = tmp;
				modified = true;
			}
		}

		public PassSite[] Passwords
		{
			set{ passwords = value; modified = true; }
			get{ return passwords; }
		}

		public decimal CrawlerDelay
		{
			set
			{ 
				if (crawlerDelay != value) { modified = true; }
				crawlerDelay = value;
			}
			get{ return crawlerDelay; }
		}

		public int CrawlerTimeout
		{
			set
			{ 
				if (crawlerTimeout != value) { modified = true; }
				crawlerTimeout = value; 
			}
			get{ return crawlerTimeout; }
		}

		public string UserAgent
		{
			set
			{ 
				if (userAgent != value) { modified = true; }
				userAgent = value; 
			}
			get{ return userAgent; }
		}

		public string[] AdditionalRootURLs
		{
			set{ additionalRootURLs = value; modified = true; }
			get{ return additionalRootURLs; }
		}

		public string[] AllURLs
		{
			get
			{
				// Index 0 holds rootURL as stored and each additional URL follows, passed through
				// BrivaVio.Crawler.NormalizeURL with RootURL; two additional URLs give a
				// three-element array.
				string[] rets = new string[additionalRootURLs.Length + 1];
				rets[0] = rootURL;
				for (int i = 0; i < additionalRootURLs.Length; i++)
					rets[i+1] = BrivaVio.Crawler.NormalizeURL(additionalRootURLs[i], RootURL);

				return rets;
			}
		}

		public string[] DomainAliases
		{
			get{ return domainAliases; }
			set
			{
				// Change is judged on the untrimmed input: a length difference or any current
				// alias absent from value marks the project modified.
				if (domainAliases.Length != value.Length)
					modified = true;
				else
				{
					foreach(string nm in domainAliases)
					{
						if (Array.IndexOf(value, nm) < 0)
						{
							modified = true;
							break;
						}
					}
				}
				
				// Stored aliases are trimmed and blanks dropped, so [" x ", "", "y"] is kept as
				// ["x", "y"].
				System.Collections.ArrayList array = new System.Collections.ArrayList();
				for (int i = 0; i < value.Length; i++)
				{
					string s = value[i].Trim();
					if (s != String.Empty)
						array.Add(s);
				}
				domainAliases = (string[])array.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// Accepts letters, digits, separator characters such as space, control characters, '.',
		/// '-' and '_'; everything else is rejected.
		/// </summary>
		public static bool IsValidProjNameChar(char c)
		{
			if (!(Char.IsLetterOrDigit(c) || Char.IsSeparator(c) || Char.IsControl(c)
				|| c == '.' || c == '-' || c == '_'))
				return false;
			return true;
		}

	}
}
