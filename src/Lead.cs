/*
 * Holds the scraper's records: a LeadTarget is a page still to visit, and a Lead carries one
 * result's details. When Mapster adapts a target into a lead, the AdaptMember attribute sends the
 * target's Id into TargetId.
 */
using Mapster;

namespace Obsalin
{
	/// <summary>
	/// One dealer lead; made from its LeadTarget, whose Id it keeps as TargetId.
	/// </summary>
	public class Lead
	{
		public string Id { get; set; }
		[AdaptMember(nameof(LeadTarget.Id))]
		public string TargetId { get; set; }
		public LeadTarget IdTarget { get; set; }
		public string Url { get; set; }
		public string Name { get; set; }
		public string Title { get; set; }
		public string Price { get; set; }
		public string ExtId { get; set; }
		public string Country { get; set; }
		public string Category { get; set; }
		public string Phone { get; set; }
		public string Photo { get; set; }
		public string Address { get; set; }
		public string Postal { get; set; }
		public string City { get; set; }
		public string Rating { get; set; }
		public string Reviews { get; set; }
		public string Email { get; set; }
		public string Website { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public string Location { get; set; }
		public string OpenHours { get; set; }
		public int Progres { get; set; }

		/// <summary>
		/// Two leads count as the same by title and price alone. String == compares by value, so a
		/// null title matches only a null title.
		/// </summary>
		public bool IsDuplicateData(string title, string price) => Title == title && Price == price;
	}

	/// <summary>
	/// A listing page still to visit.
	/// </summary>
	public class LeadTarget
	{
		public string Id { get; set; }
		public string Url { get; set; }
		public string Name { get; set; }
	}
}
