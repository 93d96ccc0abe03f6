namespace BrivaVio
{
    /// <summary>
    /// Holder class for a link that resulted in an error.
    /// </summary>
    public class LinkError
    {
        private string url;
        private string referer;
        private string error;
        /// <summary>
        /// This holds the failing URL, the page that linked to it, and the error text, all
        /// unchanged.
        /// </summary>
        public LinkError(string url, string referer, string error)
        {
            this.url = url;
            this.referer = referer;
            this.error = error;
        }

        /// <summary>
        /// These are read-only, so a recorded error cannot change after it is made.
        /// </summary>
        public string URL { get { return this.url; } }
        public string Referer { get { return this.referer; } }
        public string Error { get { return this.error; } }
    }
}
