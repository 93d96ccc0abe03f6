/*
 * Holds the outcome of fetching one link: its WebLink, the decoded body text, status code,
 * last-modified time, encoding and content type. Crawler.CrawlNext builds one per fetch and fills
 * it with the links found in the page through AddLink, and with links that could not be normalised
 * through AddLinkError. Failed responses are kept in Crawler's error cache and handed out again,
 * with OverrideURL pointing them at the newly requested link.
 */
using System;
using System.Net;
using System.Text;
using System.Collections;

namespace BrivaVio
{
	/// <summary>
	/// A crawler response holds information about the downloaded file,
	/// such as body (html text data), response code, WebLink, etc.
	/// </summary>
	public class CrawlerResponse
	{
		private WebLink url;
		/// <summary>
		/// Stays null unless the crawler read the body into memory, which it does only when binary
		/// content is on and the URL passes the file filters.
		/// </summary>
		private byte[] binaryContent=null;
		private string pageBody;
		private ContentType contentType;
		private Encoding pageEncoding;
		private HttpStatusCode responseCode;
		private ArrayList linkErrors;
		private DateTime lastModified;
		private ArrayList linksOnThisPage;

		/// <summary>
		/// If getBinaryData has been enabled, then this can hold
		/// the binary data for each file traversed/crawled.
		/// </summary>
		public byte[] BinaryContent
		{
			get{return binaryContent;}
			set{binaryContent = value;}
		}
		public CrawlerResponse(WebLink url, string pageBody, HttpStatusCode code, DateTime lastModified, Encoding enc, ContentType contentType)
		{
			pageEncoding = enc;
			this.url=url;
			this.pageBody = pageBody;
			responseCode = code;
			this.lastModified = lastModified;
			this.contentType = contentType;

			// Both lists start empty, so pages with no links, such as binary or error responses,
			// give empty arrays rather than null.
			linkErrors = new ArrayList();
			linksOnThisPage = new ArrayList();
		}
		/// <summary>
		/// Changes this shared cached instance itself, so anyone still holding it sees the new link
		/// too.
		/// </summary>
		internal void OverrideURL(WebLink url)
		{
			this.url = url;
		}
		/// <summary>
		/// Prefixes the numeric code: NotFound gives "404 - File Not Found", while an unlisted code
		/// such as 201 gives "201 - Unknown Error".
		/// </summary>
		public static string ResponseCodeToString(HttpStatusCode code)
		{
			

			string result = string.Empty;


			switch(code)
			{
				case HttpStatusCode.OK:
					result=((int)code) + " - OK";
					break;
				

				case HttpStatusCode.NotFound:
					result=((int)code) + " - File Not Found";
					break;
				case HttpStatusCode.GatewayTimeout:
					result=((int)code) + " - Gateway Timeout";
					break;		
				case HttpStatusCode.RequestTimeout:
					result=((int)code) + " - Request Timeout";
					break;
				case HttpStatusCode.MovedPermanently:
					result=((int)code) + " - Permanently Redirected";
					break;
				// 302 and 307 share one label.
				case HttpStatusCode.Redirect:
				case HttpStatusCode.TemporaryRedirect:
					result=((int)code) + " - Temporary Redirect";
					break;
				case HttpStatusCode.Unauthorized:
					result=((int)code) + " - Unauthorized (Is this page password protected?)";
					break;
				case HttpStatusCode.Forbidden:
					result=((int)code) + " - Access Forbidden";
					break;
				case HttpStatusCode.InternalServerError:
					result=((int)code) + " - Internal Server Error";
					break;
				case HttpStatusCode.ProxyAuthenticationRequired:
					result=((int)code) + " - Proxy Authentication Required";
					break;
				default:
					result=((int)code) + " - Unknown Error";
					break;

			}



			return result;
		}

		public Encoding Encoding
		{
			get{return pageEncoding;}
		}
		public void AddLinkError (LinkError error)
		{
			linkErrors.Add(error);
		}
		public void AddLink(WebLink l)
		{
			linksOnThisPage.Add(l);
		}
		public LinkError[] LinkErrors
		{
			// Builds a new array on each call, so callers cannot change the stored list through
			// it.
			get{return (LinkError[])linkErrors.ToArray(typeof(LinkError));}
		}
		public WebLink[] LinksOnPage
		{
			get{return (WebLink[])linksOnThisPage.ToArray(typeof(WebLink));}
		}
		public WebLink URL
		{
			get{return url;}
		}
		public DateTime LastModified
		{
			get{return lastModified;}
		}
		public string PageBody
		{
			get{return pageBody;}
		}
		public HttpStatusCode ResponseCode
		{
			get{return responseCode;}
		}
		public ContentType ContentType
		{
			get{return contentType;}
		}
	}
}
