namespace BrivaVio
{
	/// <summary>
	/// Encapsulates the exclusion type.
	/// </summary>
	public enum ExclusionType	{
		/// <summary>
		/// Exclude comes first, so its value is 0 and it is the default.
		/// </summary>
		Exclude,
		Include
	}

	/// <summary>
	/// Enumeration representing the methods in which password are to exist.
	/// </summary>
	public enum PasswordMode
	{
		/// <summary>
		/// POST is the default value. PassSite also falls back to it for any unrecognised mode.
		/// </summary>
		POST,
		HTTP
	}

	/// <summary>
	/// Encapsulates the various HTTP content types.
	/// </summary>
	public enum ContentType
	{
		HTML,
		CSS,
		JavaScript,
		PDF,
		Unsupported
	}
}
