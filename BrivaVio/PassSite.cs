/*
 * Holds a site's URL, password mode and credentials, and converts them to and from a
 * url|mode|credentials string. Serialize and ToString both produce the text that the string
 * constructor reads back.
 */
using System;
namespace BrivaVio
{
	public class PassSite
	{
        private const char SPLITTER = '|';

        /// <summary>
        /// The seperator chraacter used in the serialized form of the class.
        /// </summary>
        public static char Seperator { get { return PassSite.SPLITTER; } }
        public const char CREDENTIAL_SEPERATOR = ':';
        private string credentials;
        private PasswordMode mode;
        private string url;

        public PassSite(string credentials, PasswordMode mode, string url)
        {
            this.url = url;
            this.mode = mode;
            this.credentials = credentials;
        }
        public PassSite(string serialized)
        {
            // The string needs at least three '|'-separated parts, because indexing throws
            // IndexOutOfRangeException with fewer, and any parts after the third are ignored.
            string[] s = serialized.Split(PassSite.SPLITTER);
            this.url = s[0];
            // The match against "HTTP" is case-sensitive, so any other text, including "http",
            // becomes POST.
            if (s[1] == PasswordMode.HTTP.ToString())
                this.mode = PasswordMode.HTTP;
            else
                this.mode = PasswordMode.POST;

            this.credentials = s[2];
        }
        public string Serialize()
        {
            // Mode is written by its enum name, which is the form the string constructor checks.
            return this.url + PassSite.SPLITTER + this.mode.ToString() + PassSite.SPLITTER + this.credentials;
        }

        public string Credentials { get { return this.credentials; } }
        public PasswordMode Mode { get { return this.mode; } }
        public string URL { get { return this.url; } }

        public override string ToString()
        {
            return this.url + PassSite.SPLITTER + this.mode.ToString() + PassSite.SPLITTER + this.credentials;
        }
    }
}
