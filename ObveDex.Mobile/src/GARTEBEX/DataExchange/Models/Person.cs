/*
 * Describes a user profile mapped from JSON, including contact details, affiliated companies and
 * viewer preferences. Most members use a bare JsonProperty, so their JSON keys are the C# property
 * names. LastAccessedOn and Status are excluded from JSON and must be set in code.
 */
using Newtonsoft.Json;
using System;

namespace GARTEBEX.DataExchange.Models
{
	/// <summary>
	/// Inherits the type key from Principal, and id and modifiedOn through Entity. The single
	/// Company property is marked Obsolete, so any use of it raises a warning at build time;
	/// Companies can hold several companies instead. ViewerBackgroundColor deserializes as a nested
	/// Color object.
	/// </summary>
	public class Person : Principal
	{
		/// <summary>
		/// The person's company.
		/// </summary>
		[JsonProperty]
		[Obsolete("Since user can belong to several companies, please use Companies property instead.")]
		public Company Company { get; set; }

		/// <summary>
		/// Gets/Sets the profile picture URL of the user.
		/// </summary>
		[JsonProperty]
		public string Thumbnail { get; set; }

		/// <summary>
		/// Defines the custom background color of the viewer for the current user.
		/// </summary>
		[JsonProperty]
		public Color ViewerBackgroundColor { get; set; }

		/// <summary>
		/// The person's language.
		/// </summary>
		[JsonProperty]
		public string Language { get; set; }

		/// <summary>
		/// The default UMDL project and pod.
		/// </summary>
		[JsonProperty]
		public string DefaultPodLocation { get; set; }

		/// <summary>
		/// The person's phone number.
		/// </summary>
		[JsonProperty]
		public string Phone { get; set; }

		/// <summary>
		/// Collection of companies with which this user is affiliated.
		/// </summary>
		[JsonProperty]
		public Company[] Companies { get; set; }

		/// <summary>
		/// Gets/Sets the skype id of the user.
		/// </summary>
		[JsonProperty]
		public string SkypeId { get; set; }

		/// <summary>
		/// The person's role.
		/// </summary>
		[JsonProperty]
		public string Role { get; set; }

		/// <summary>
		/// Represents the date and time the principal last accessed the application.
		/// </summary>
		[JsonIgnore]
		public string LastAccessedOn { get; set; }

		/// <summary>
		/// The person's title.
		/// </summary>
		[JsonProperty]
		public string Title { get; set; }

		/// <summary>
		/// The fully qualified email address.
		/// </summary>
		[JsonProperty]
		public string Email { get; set; }

		/// <summary>
		/// The last name of the person (i.e. the last part of their name).
		/// </summary>
		[JsonProperty]
		public string LastName { get; set; }

		/// <summary>
		/// The portion of the name by which the person is commonly known (typically the first name).
		/// </summary>
		[JsonProperty]
		public string FirstName { get; set; }

		/// <summary>
		/// Gets/Sets the Linkedin Id of the user.
		/// </summary>
		[JsonProperty]
		public string LinkedinId { get; set; }

		/// <summary>
		/// Indicates the person's status.
		/// </summary>
		[JsonIgnore]
		public string Status { get; set; }
	}
}
