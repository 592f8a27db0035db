namespace Obsalin
{
	/// <summary>
	/// The listing script and the markers that GetList and ScrollAndNextPage read. Their values are
	/// not in the source, so each stays empty.
	/// </summary>
	public static class Sr
	{
		public static string httdialog = "";
		public static string javagetListing = "";
		public static string splitSearch = "";
		public static string httnullInvoice = "";
		public static string ynssIBAN = "";
		public static string clpLangMatch = "";
		public static string littool11 = "";
		public static string ht2nullInvoice = "";
		public static string scrollToElement1 = "";
		public static string scrollToElement2 = "";
		public static string scrollToElement3 = "";
	}
}
