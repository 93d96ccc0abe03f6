namespace BrivaVio
{
    /// <summary>
    /// Representation of a link and its match to the base URI (ant its "relative level" thereof.
    /// </summary>
    public class WebLink
    {
        private int linkDepth;
        private string url;
        private string referer;
        private bool external;
          

        /// <summary>
        /// The depth is stored exactly as given, with no check on its range.
        /// </summary>
        public WebLink(string url, string referer, bool isExternal, int depth)
        {
            this.linkDepth = depth;
            this.url = url;
            this.referer = referer;
            this.external = isExternal;
        }

        public string URL { get { return this.url; } }
        /// <summary>
        /// This is the page the link was found on. CrawlerURLException reports it as Referrer.
        /// </summary>
        public string Referer { get { return this.referer; } }
        public bool External { get { return this.external; } }
        public int LinkDepth { get { return this.linkDepth; } }
    }
}
