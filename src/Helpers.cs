using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
	public static class StringHelper
	{
		/// <summary>
		/// The text between the first start and the end after it; "" when either is missing.
		/// </summary>
		public static string GetBetween(string text, string start, string end)
		{
			var from = text.IndexOf(start, StringComparison.Ordinal);
			if (from < 0) return "";
			from += start.Length;
			var to = end == "" ? text.Length : text.IndexOf(end, from, StringComparison.Ordinal);
			return to < 0 ? "" : text.Substring(from, to - from);
		}

		/// <summary>
		/// The phone's digits put into format's # places; null when it starts with none of the
		/// comma-separated initials.
		/// </summary>
		public static string FormatPhone(string phone, string format, string initials)
		{
			var digits = new string(phone.Where(char.IsDigit).ToArray());
			if (!string.IsNullOrEmpty(initials) && !initials.Split(',').Any(i => digits.StartsWith(i.Trim()))) return null;
			if (string.IsNullOrEmpty(format)) return digits;
			var next = 0;
			return new string(format.Select(c => c == '#' && next < digits.Length ? digits[next++] : c).ToArray());
		}
	}

	public class RandomGenerator
	{
		static readonly Random Random = new();

		/// <summary>
		/// A number from min to max, both included.
		/// </summary>
		public int RandomNumber(int min, int max)
		{
			lock (Random) return Random.Next(min, max + 1);
		}
	}

	public static class TreeviewHelper
	{
		public static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => Descendants(n.Nodes).Prepend(n));
	}

	public static class Extensions
	{
		public static string[] Split(this string text, string separator, StringSplitOptions options) => text.Split(new[] { separator }, options);

		/// <summary>
		/// The text before the first separator, or all of it when there is none.
		/// </summary>
		public static string SplitFirst(this string text, string separator, bool ignoreCase)
		{
			var index = text.IndexOf(separator, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
			return index < 0 ? text : text.Substring(0, index);
		}

		public static string ReplaceByEmpty(this string text, string[] values) => values.Aggregate(text, (t, v) => v == "" ? t : t.Replace(v, ""));

		public static bool IsNullOrEmpty<T>(this List<T> list) => list == null || list.Count == 0;

		/// <summary>
		/// Appends the error to Errors.log beside the program.
		/// </summary>
		public static void AddError(this Exception ex, string toolName)
		{
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Errors.log"), $"{DateTime.Now:s} [{toolName}] {ex}{Environment.NewLine}");
		}
	}
}
