/*
 * Record of contact fields for a dynamic form; only FirstName has a Display attribute, which
 * supplies the spaced label "First Name".
 */
using System.ComponentModel.DataAnnotations;

namespace Jalnovik.Blazor.DynamicForm.Models
{
	public record DynamicFormSampleModel
	{
		[Display(Name = "First Name")]
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public int Age { get; set; }
		public string Country { get; set; }
		public string Message { get; set; }

		/// <summary>
		/// Every string starts empty rather than null, and Age stays 0.
		/// </summary>
		public DynamicFormSampleModel()
		{
			FirstName = string.Empty;
			LastName = string.Empty;
			Email = string.Empty;
			Country = string.Empty;
			Message = string.Empty;
		}
	}
}
