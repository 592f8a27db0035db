namespace Obsalin
{
	/// <summary>
	/// The listing script and the markers that GetList and ScrollAndNextPage read. Their values are
	/// not in the source, so each stays empty.
	/// </summary>
	public static class Sr
	{
		public static string nextButtonSelector = "";
		public static string listingScript = "";
		public static string placeholder = "";
		public static string detailSelector = "";
		public static string sectionStart = "";
		public static string sectionEnd = "";
		public static string itemStart = "";
		public static string itemEnd = "";
		public static string scrollToElement1 = "";
		public static string scrollToElement2 = "";
		public static string scrollToElement3 = "";
	}
}
