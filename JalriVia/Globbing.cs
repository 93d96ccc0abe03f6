using System;
using System.Text.RegularExpressions;

namespace JalriVia
{
	/// <summary>
	/// Globbing contains helper functions used to translate
	/// "globbed" terms (ala wildcard filesystem expressions) to
	/// proper regular expressions usable in validating strings.
	/// </summary>
	public class Globbing
	{
		/// <summary>
		/// this function converts globbed strings with glob-style
		/// tags (#VARIABLE#) into "real" regular expressions.
		/// </summary>
		public static string ConvertToRegex(string globbing)
		{
			// modify all * wildcards to regex '.*?' constructs
			globbing = globbing.Replace("*", ".*?");

			// from this point on, regular expressions get a
			// little hairy. please read carefully...

			Match m;
			// Each pass replaces the first #NAME# tag and every identical copy of it, until no
			// "#...#" pair is left. #EOL# becomes a newline and any other tag a lazy named group,
			// e.g. "#ID#" becomes "(?<ID>.*?)". Stars were converted before this loop, so the
			// inserted ".*?" is not rewritten.
			while ((m = Regex.Match(globbing, @"\#.*?\#", RegexOptions.IgnoreCase)).Length > 0)
			{
				string tag = globbing.Substring(m.Index, m.Length);
				if(tag.Substring(1, tag.Length - 2) == "EOL")
				{
					globbing = globbing.Replace(tag, "\n");
				}
				else
				{
					globbing = globbing.Replace(tag, "(?<" + tag.Substring(1, tag.Length - 2) + ">.*?)");
				}
			}

			return globbing;

		}
	}
}
