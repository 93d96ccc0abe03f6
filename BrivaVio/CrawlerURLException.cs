/*
 * Wraps a failing WebLink and a message, exposing the link's URL and referrer.
 */
using System;

namespace BrivaVio
{
	/// <summary>
	/// Represents an error in a given URL.
	/// </summary>
	public class CrawlerURLException : Exception
	{
		private WebLink url;
		private string message;
		public CrawlerURLException(WebLink offendingLink, string message)
		{
			this.url = offendingLink;
			this.message = message;
		}

		/// <summary>
		/// Returns the stored text, since the base Exception constructor is never given the
		/// message.
		/// </summary>
		public override string Message
		{
			get
			{
				return this.message;
			}
		}

		public string URL
		{
			get
			{
				return this.url.URL;
			}
		}

		public string Referrer
		{
			get
			{
				return this.url.Referer;
			}
		}
	}
}
