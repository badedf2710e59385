/*
 * Describes a form through attributes alone: each property pairs a FormCraft field attribute,
 * which gives its label and placeholder, with DataAnnotations rules that check the entered value.
 * The constructor sets strings to empty, so Required fails on a blank field without the value
 * being null.
 */
using FormCraft;

using System.ComponentModel.DataAnnotations;

namespace Jalnovik.Blazor.DynamicForm.Models
{
	public sealed record DynamicFormSampleModelAnnotation
	{
		/// <summary>
		/// MinLength and MaxLength give FirstName the same 2 to 100 character range that LastName
		/// gets from a single StringLength attribute.
		/// </summary>
		[TextField("First Name", "Enter your first name")]
		[Required(ErrorMessage = "First name is required.")]
		[MinLength(2)]
		[MaxLength(100)]
		public string FirstName { get; set; }

		[TextField("Last Name", "Enter your last name")]
		[Required(ErrorMessage = "Last name is required.")]
		[StringLength(100, MinimumLength = 2, ErrorMessage = "Last name must be at least 2 characters and 100 characters or less.")]
		public string LastName { get; set; }

		[EmailField("Email Address", "name@example.com")]
		[Required(ErrorMessage = "Email address is required.")]
		[EmailAddress(ErrorMessage = "Please enter a valid email address.")]
		[StringLength(254, ErrorMessage = "Email address must be 254 characters or less.")]
		public string Email { get; set; }

		/// <summary>
		/// An int always holds a value, so only Range checks Age; the default 0 passes.
		/// </summary>
		[NumberField("Age", "Your age")]
		[Range(0, 130, ErrorMessage = "Age must be between 0 and 130.")]
		public int Age { get; set; }

		/// <summary>
		/// Each option string joins a short code and a display name with a colon, as in
		/// "TH:Thailand".
		/// </summary>
		[SelectField("Country", "Select Your Country",
		Options = new[]
		{
			"TH:Thailand",
			"US:United States",
			"UK:United Kingdom",
			"CA:Canada",
			"AU:Australia",
			"JP:Japan"
		})]
		[Required(ErrorMessage = "Country is required.")]
		public string Country { get; set; }

		/// <summary>
		/// Message has no Required rule, so it may stay empty, up to a 1000 character cap.
		/// </summary>
		[TextArea("Message", "Optional notes or message", AutoResize = true, Rows = 5)]
		[MaxLength(1000, ErrorMessage = "Message must be 1000 characters or less.")]
		public string Message { get; set; }

		public DynamicFormSampleModelAnnotation()
		{
			FirstName = string.Empty;
			LastName = string.Empty;
			Email = string.Empty;
			Country = string.Empty;
			Message = string.Empty;
		}
	}
}
