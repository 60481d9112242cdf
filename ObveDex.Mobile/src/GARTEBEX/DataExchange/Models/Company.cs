/*
 * Describes a company as a JSON-mapped entity. Members with a bare JsonProperty keep their C#
 * names as JSON keys, and the id and modifiedOn keys come from the Entity and ObjectIdentity base
 * classes.
 */
using Newtonsoft.Json;

namespace GARTEBEX.DataExchange.Models
{
	public class Company : Entity
	{
		/// <summary>
		/// The name of the company.
		/// </summary>
		[JsonProperty]
		public string Name { get; set; }

		/// <summary>
		/// The Url of the company website.
		/// </summary>
		[JsonProperty]
		public string Website { get; set; }

		/// <summary>
		/// A Url to a thumbnail image.
		/// </summary>
		[JsonProperty]
		public string Thumbnail { get; set; }

		/// <summary>
		/// List of e-mail Domain names encompassing all companies
		/// </summary>
		[JsonProperty]
		public string[] Domains { get; set; }

		/// <summary>
		/// Specifies this Company's role in the Construction & Engineering Industry
		/// </summary>
		[JsonProperty]
		public string Role { get; set; }
	}
}
