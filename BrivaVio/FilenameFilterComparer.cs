/*
 * Tests file names against case-insensitive wildcard patterns, with * standing for any run of
 * characters.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace BrivaVio
{
    public class FilenameFilterComparer
    {
        public Regex[] rFilters;

        public FilenameFilterComparer(string[] filters)
        {
            this.rFilters = new Regex[filters.Length];
            // Patterns are unanchored, so "*.txt" also matches "a.txt.bak".
            for (int i = 0; i < filters.Length; i++)
                this.rFilters[i] = new Regex(Regex.Escape(filters[i]).Replace(@"\*", ".*"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        public bool IsMatch(string filename)
        {
            // An empty filter list lets every name pass.
            if (this.rFilters.Length == 0) return true;
            // Directory parts are stripped first.
            filename = Path.GetFileName(filename);
            foreach (Regex r in this.rFilters)
                if (r.IsMatch(filename)) return true;
            return false;
        }
    }
}
