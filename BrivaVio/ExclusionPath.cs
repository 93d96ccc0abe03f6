using System;

namespace BrivaVio {
	/// <summary>
	/// Encapsulates the path exclusion and inclusion functionality.
	/// </summary>
	public class ExclusionPath {
		// The format is path|type

		protected static char SEPERATOR = '|';
		protected ExclusionType exclude;
		protected string path;

		protected string normalizedPath;
		protected bool normalized = false;

		public ExclusionPath(string path, ExclusionType exType) {
			this.exclude = exType;
			this.path = path;
		}

		public string Path { get { return path; } }
		public ExclusionType ExcludeType { get { return exclude; } }

		public static ExclusionPath FromString(string str) {
			string[] tmp = str.Split(SEPERATOR);
			// A string with no separator defaults to Exclude. Any fields after the second are
			// ignored.
			if (tmp.Length == 1) return new ExclusionPath(tmp[0], ExclusionType.Exclude);
			else {
				// Parsing ignores case, so "include" is accepted. An unknown name throws
				// ArgumentException.
				ExclusionType exType = (ExclusionType)Enum.Parse(typeof(ExclusionType), tmp[1], true);
				return new ExclusionPath(tmp[0], exType);
			}
		}

		public override string ToString() {
			// This produces the path|type form that FromString reads back.
			return path + SEPERATOR + exclude.ToString();
		}

		/// <summary>
		/// This must run before NormalizedAndRegexPath is read. Until then that property is null.
		/// </summary>
		internal void NormalizeAndRegex(string rootURL) {
            normalizedPath = Crawler.NormalizeURL(this.path, rootURL, null);
			if (this.normalizedPath.IndexOf("://") >= 0) {
				this.normalizedPath = this.normalizedPath.Substring(this.normalizedPath.IndexOf("://") + "://".Length);
			}

			// The text is escaped first, then each literal '*' becomes a lazy ".*?" wildcard.
			// Every other character matches literally.
			this.normalizedPath = System.Text.RegularExpressions.Regex.Escape(this.normalizedPath).Replace(@"\*", ".*?");
			this.normalized = true;
		}

		internal bool Normalized { get { return this.normalized; } }

		/// <summary> Get the full path processed final, as a regular expression that can be inserted directly into an if condition.</summary>
		internal string NormalizedAndRegexPath { get { return this.normalizedPath; } }
	}
}
