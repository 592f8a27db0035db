/*
 * Holds the program's log, dialog and control texts with English defaults in two settings classes,
 * so that a JSON file of the class's name can replace any of them. R is not a settings class, so
 * its texts cannot be replaced that way.
 */
using Sunny.UI;

namespace Obsalin
{
	/// <summary>
	/// Log and dialog texts; a TranslationText.json beside the program gives them in another language.
	/// </summary>
	public class TranslationText : BaseConfig<TranslationText>
	{
		/// <summary>
		/// The tests wait for this exact text in the log as the sign that the tool has finished
		/// opening.
		/// </summary>
		public string ReadyToStart { get; set; } = "Ready to start.";
		/// <summary>
		/// The tests answer this question by finding "not completed" in the dialog, so rewording it
		/// breaks the tests that continue or decline a session.
		/// </summary>
		public string SessionNotCompleted { get; set; } = "The last session of %%toolName%% was not completed. Continue it?";
		public string ContinueSession { get; set; } = "Loading the search page again.";
		public string GetDetail { get; set; } = "Getting details";
		public string DetailDataNotFound { get; set; } = "No detail data found.";
		public string LinkToUserNotFound { get; set; } = "No link to the dealer found.";
		public string DuplicateData { get; set; } = "Already in the results.";
		public string Completed { get; set; } = "Collection completed.";
		public string NoResultStop { get; set; } = "No results found; stopped.";
		public string ReachedLimitList { get; set; } = "Reached the end of the list.";
		public string ReachedLimitScroll { get; set; } = "Reached the scroll limit";
		public string GoToPage { get; set; } = "Going to page";
		public string LinkNextPageNotFound { get; set; } = "No link to the next page.";
		public string ReachedLimitTarget { get; set; } = "Reached the result limit";
		public string Data { get; set; } = "Getting the data.";
		public string SelectListBeforeStart { get; set; } = "Select a list to save to before starting.";
		public string Starting { get; set; } = "Starting...";
		/// <summary>
		/// While a run is going, the start button shows this text instead of CT.Start.
		/// </summary>
		public string Stop { get; set; } = "Stop";
	}

	/// <summary>
	/// Control texts; a CT.json beside the program gives them in another language.
	/// </summary>
	public class CT : BaseConfig<CT>
	{
		/// <summary>
		/// A test checks the label against the literal "Category", not against this property.
		/// </summary>
		public string Category { get; set; } = "Category";
		public string LimitResults { get; set; } = "Limit results";
		public string Data { get; set; } = "Data";
		public string SaveToList { get; set; } = "Save to list";
		public string Options { get; set; } = "Options";
		public string IsDebug { get; set; } = "Debug";
		public string IsLoadImages { get; set; } = "Load images";
		/// <summary>
		/// A test checks the button against the literal "Start" after a run, so a new default here
		/// breaks that test.
		/// </summary>
		public string Start { get; set; } = "Start";
		public string Continue { get; set; } = "Continue";
		public string ExportToExcel { get; set; } = "Export to Excel";
		public string OtherOptions { get; set; } = "Other options";
		public string Actions { get; set; } = "Actions";
		public string ClearCache { get; set; } = "Clear cache";
		public string Test { get; set; } = "Test";
		public string Process { get; set; } = "Process";
		public string Results { get; set; } = "Results";
		public string Logs { get; set; } = "Logs";
		public string Clear { get; set; } = "Clear";
		public string Filter { get; set; } = "Filter";
	}

	/// <summary>
	/// Constants cannot be read from JSON, so these two titles stay the same whatever file is
	/// present.
	/// </summary>
	public static class R
	{
		public const string Info_General = "Info";
		public const string Title_AskDialog = "Question";
	}
}
