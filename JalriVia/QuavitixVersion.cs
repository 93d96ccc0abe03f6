/*
 * Holds product name, edition, version and path as given to the constructor and returns the first
 * three through accessor methods; the company methods return fixed literals that do not depend on
 * the constructor.
 */
namespace JalriVia
{
	public class QuavitixVersion
	{
		protected string productName;
		protected string versionNumber;
		protected string edition;
		protected string productPath;

		public QuavitixVersion(string name, string edition, string version, string productPath)
		{
			this.productName = name;
			this.edition = edition;
			this.versionNumber = version;
			this.productPath = productPath;
		}

		public string CompanyName()
		{
			return "Quavitix";
		}

		public string FullCompanyName()
		{
			return "Quavitix Software Inc.";
		}

		public string ProductName()
		{
			return this.productName;
		}

		public string VersionNumber()
		{
			return this.versionNumber;
		}

		public string ProductEdition()
		{
			return this.edition;
		}
	}
}
