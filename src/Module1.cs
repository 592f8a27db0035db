using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Obsalin;

/// <summary>
/// Shared state and calls of the tool windows.
/// </summary>
public static class Module1
{
	/// <summary>
	/// Listing templates kept from earlier runs; GetList fills their markers with the newest one's data.
	/// </summary>
	public static List<SavedListing> files = new();

	/// <summary>
	/// Gives back text as it stands: the program's strings are kept in this form.
	/// </summary>
	public static string SERT(string text, int key) => text;

	public static string SERT(string text) => text;

	/// <summary>
	/// Writes item and its position beside the program, in SaveXy.json.
	/// </summary>
	public static Task SaveXy(object item, int position)
	{
		var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nameof(SaveXy) + ".json");
		return Task.Run(() => File.WriteAllText(file, JsonConvert.SerializeObject(new { item, position })));
	}

	/// <summary>
	/// True, and logged, when a page answered no text.
	/// </summary>
	public static bool AddError(string text, Action<string, string, bool> log, string toolName)
	{
		if (!string.IsNullOrWhiteSpace(text)) return false;
		log($"[{toolName}] No text on the page", "Error", true);
		return true;
	}

	/// <summary>
	/// Waits until the browser's page has loaded, at most the given seconds.
	/// </summary>
	public static async Task BlockAndWaitForPageLoadAsync(AppBrowser browser, int seconds)
	{
		for (var waited = 0; browser.IsLoading && waited < seconds * 1000; waited += 100)
			await Task.Delay(100);
	}
}

public class SavedListing
{
	public int Id { get; set; }
	public string Source { get; set; }
	public ListingData Data { get; set; }
}

public class ListingData : List<string>
{
	public string GetValue(int index) => index < Count ? this[index] : "";
}
