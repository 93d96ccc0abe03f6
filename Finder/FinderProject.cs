/*
 * Holds a crawler search project's matching options and saves or loads them as a UTF-8 text file
 * with one "Key=value" line per setting. Every option setter marks the inherited modified flag.
 * WriteProject writes the root URL, one line per password site and exclusion path, then each
 * option and the user agent. ReadProject matches each line by its key prefix, collects password
 * and exclusion entries into lists, and applies them only after the whole file has been read. Both
 * methods clear modified only after they succeed.
 */
namespace Finder
{
    using System;
    using System.IO;
    using System.Text;
    using System.Collections;
    using System.Xml.Serialization;

    using JalriVia;
    using BrivaVio;

    public class FinderProject : QuavitixProject
    {
        protected const string F_USERAGENT = "UserAgent=";
        private const string F_CCOMMENTS = "CheckComments=";
        private const string F_CHTML = "CheckHTML=";
        private const string F_CSTYLE = "CheckStyle=";
        private const string F_CSCRIPT = "CheckScript=";
        private const string F_IGNORECASE = "IgnoreCase=";
        private const string F_USEREGEX = "UseRegex=";
        private const string F_ROOTURL = "RootUrl=";
        private const string F_WHOLEWORD = "Wholeword=";

        private bool checkComments = false;
        private bool checkHTML = false;
        private bool checkStyle = false;
        private bool checkScript = false;
        /// <summary>
        /// Case-insensitive matching is the only option that is on by default. The other options
        /// start off.
        /// </summary>
        private bool ignoreCase = true;
        private bool useRegex = false;
        private bool wholeWordOnly = false;

        public FinderProject()
        {
            // This default user agent stays in place when a loaded file has no UserAgent= line.
            userAgent = "Mozilla/4.0 (compatible; Quavitix-Crawler; http://www.quavitix.com)";
        }

        public override string ToString()
        {
            // Lists and combo boxes that show the project display its name.
            return name;
        }

        #region Properties

        public bool CheckComments
        {
            set
            {
                checkComments = value;
                modified = true;
            }
            get
            {
                return checkComments;
            }
        }

        public bool CheckHTML
        {
            set
            {
                checkHTML = value;
                modified = true;
            }
            get
            {
                return checkHTML;
            }
        }

        public bool CheckCSS
        {
            set
            {
                checkStyle = value;
                modified = true;
            }
            get
            {
                return checkStyle;
            }
        }

        public bool CheckScript
        {
            set
            {
                checkScript = value;
                modified = true;
            }
            get
            {
                return checkScript;
            }
        }

        public bool IgnoreCase
        {
            set
            {
                ignoreCase = value;
                modified = true;
            }
            get
            {
                return ignoreCase;
            }
        }

        public bool UseRegex
        {
            set
            {
                useRegex = value;
                modified = true;
            }
            get
            {
                return useRegex;
            }
        }

        public bool WholeWordOnly
        {
            set
            {
                wholeWordOnly = value;
                modified = true;
            }
            get
            {
                return wholeWordOnly;
            }
        }

        #endregion


        /// <summary>
        /// Returns false on any exception, leaving modified unchanged; a failure after the writer
        /// opens can leave a partial file. The writer is closed either way.
        /// </summary>
        public override bool WriteProject(string filename)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filename, false, System.Text.Encoding.UTF8))
                {
                    // The reader matches lines by key rather than by position, so the order of
                    // these lines can change. bool.ToString writes "True" or "False", which
                    // bool.Parse accepts when the file is read back.
                    sw.WriteLine(F_ROOTURL +RootURL);

                    foreach (PassSite ps in passwords) sw.WriteLine(F_PASS+ps.Serialize());
                    foreach (ExclusionPath exc in exclude) sw.WriteLine(F_EXCLUDE +exc.ToString());
                
                    sw.WriteLine(F_CHTML+CheckHTML.ToString());
                    sw.WriteLine(F_CCOMMENTS + CheckComments.ToString());
                    sw.WriteLine(F_CSTYLE + CheckCSS.ToString());
                    sw.WriteLine(F_CSCRIPT + CheckScript.ToString());
                    sw.WriteLine(F_IGNORECASE + IgnoreCase.ToString());
                    sw.WriteLine(F_USEREGEX + UseRegex.ToString());
                    sw.WriteLine(F_WHOLEWORD + WholeWordOnly.ToString());
                    sw.WriteLine(F_USERAGENT + UserAgent);

                    sw.Close();
                }
                // The flag is cleared only after every line has been written without an exception.
                modified = false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool ReadProject(string filename)
        {
            try
            {
                ArrayList passes = new ArrayList();
                ArrayList excludes = new ArrayList();

                using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.UTF8))
                {
                    string s;
                    while ((s = sr.ReadLine()) !=null)
                    {
                        // Each key ends in '=' and none is a prefix of another, so at most one
                        // branch matches a line. Lines with unknown keys are skipped. Keys are
                        // compared case-sensitively, for example "Wholeword=" and not
                        // "WholeWord=". A value other than true or false makes bool.Parse throw,
                        // so the method returns false. Options set from earlier lines keep their
                        // new values, and the password and exclusion lists are not replaced.
                        if (s.StartsWith(F_CCOMMENTS)) CheckComments = bool.Parse(s.Substring(F_CCOMMENTS.Length));
                        else if (s.StartsWith(F_CHTML)) CheckHTML = bool.Parse(s.Substring(F_CHTML.Length));
                        else if (s.StartsWith(F_CSTYLE)) CheckCSS = bool.Parse(s.Substring(F_CSTYLE.Length));
                        else if (s.StartsWith(F_IGNORECASE)) IgnoreCase = bool.Parse(s.Substring(F_IGNORECASE.Length));
                        else if (s.StartsWith(F_USEREGEX)) UseRegex = bool.Parse(s.Substring(F_USEREGEX.Length));
                        else if (s.StartsWith(F_CSCRIPT)) CheckScript = bool.Parse(s.Substring(F_CSCRIPT.Length));
                        else if (s.StartsWith(F_WHOLEWORD)) WholeWordOnly = bool.Parse(s.Substring(F_WHOLEWORD.Length));
                        else if (s.StartsWith(F_ROOTURL)) RootURL = s.Substring(F_ROOTURL.Length);
                        else if (s.StartsWith(F_PASS)) passes.Add(new PassSite(s.Substring(F_PASS.Length)));
                        else if (s.StartsWith(F_EXCLUDE)) excludes.Add(ExclusionPath.FromString(s.Substring(F_EXCLUDE.Length)));
                        else if (s.StartsWith(F_USERAGENT)) userAgent = s.Substring(F_USERAGENT.Length);
                    }
                    sr.Close();
                }

                // The lists are replaced as a whole, so a file with no password or exclusion lines
                // leaves both lists empty.
                Passwords = (PassSite[])passes.ToArray(typeof(PassSite));
                ExcludedURLs = (ExclusionPath[])excludes.ToArray(typeof(ExclusionPath));

                // The name comes from the file name, so "site.fnd" gives a project called "site".
                Name = Path.GetFileNameWithoutExtension(filename);
                // This runs after the setters, which set modified while loading, so a freshly
                // loaded project counts as unchanged.
                modified = false;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
