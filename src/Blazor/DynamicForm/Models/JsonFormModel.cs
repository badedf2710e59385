/*
 * Flat settable record of a name, age, gender, bio and terms flag.
 */
namespace Jalnovik.Blazor.DynamicForm.Models
{
	public record JsonFormModel
	{
		public string FirstName { get; set; }
		public int Age { get; set; }
		public string Gender { get; set; }
		public string Bio { get; set; }
		public bool AcceptTerms { get; set; }

		/// <summary>
		/// Strings start empty; Age is 0 and AcceptTerms false.
		/// </summary>
		public JsonFormModel()
		{
			FirstName = string.Empty;
			Gender = string.Empty;
			Bio = string.Empty;
		}
	}
}
