/*
 * Holds a data property of type OlxUserData, which declares no members.
 */
using System.Dynamic;

using Newtonsoft.Json;

namespace Obsalin
{
	public class OlxUser
	{
		public OlxUserData data { get; set; }
	}

	public class OlxUserData
	{
	}
}
