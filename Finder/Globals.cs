namespace Finder
{
	using System;
	using BriraBex;
	using System.Text;
	
	/// <summary>
	/// Globals used in Finder application.
	/// </summary>
	public class Globals
	{     
		#region Constants
		
		/// <summary>
		/// Folder path seperator.
		/// </summary>
		public const string PATH_SEPERATOR = @"\";
		
		/// <summary>
		/// URL path seperator.
		/// </summary>
		public const string URL_PATH_SEPERATOR = @"/";

		/// <summary>
		/// Help file name.
		/// </summary>
		public const string HELP_FILE = "QuavitixFinder.chm";
		
		/// <summary>
		/// Keyphrase.
		/// </summary>
		public const string KEYPHRASE = "sitefind";

		/// <summary>
		/// Project directory
		/// </summary>
		public const string PROJ_DIR = @"Projects";

		/// <summary>
		/// Project extension
		/// </summary>
		public const string PROJ_EXT = @".proj";

		/// <summary>
		/// Error code not registered.
		/// </summary>
		public const int E_NOT_REGISTERED = 1;

		/// <summary>
		/// Error code report engine.
		/// </summary>
		public const int E_REPORT_ENG = 2;

		/// <summary>
		/// Error code crawler.
		/// </summary>
		public const int E_CRAWLER = 3;

		/// <summary>
		/// Application data folder for application.
		/// </summary>
		public static string COMMON_APP_DIR
		{
			// Ends with a separator, so callers can append a file name directly. Computed on every
			// read rather than cached.
			get { return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Quavitix Finder\"; }
		}

		/// <summary>
		/// Report output encoding.
		/// </summary>
		public static Encoding REPORT_ENCODING
		{
			// ASCII cannot represent characters outside 0 to 127, so text written with it turns
			// such characters into '?'.
			get { return System.Text.Encoding.ASCII; }
		}
		#endregion

	}

	
}
