/*
 * Plain record holding a color string, an integer rating and two rich-text strings for a dynamic
 * form.
 */
using Jalnovik.ComponentModel.Blazor;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.Blazor.DynamicForm.Models
{
	public record DynamicFormCustomRenderersModel
	{
		public string Color { get; set; }
		public int Rating { get; set; }
		public string SRichTextField { get; set; }
		public string SRichTextArea { get; set; }

		/// <summary>
		/// Strings start empty rather than null; Rating stays 0.
		/// </summary>
		public DynamicFormCustomRenderersModel()
		{
			Color = string.Empty;
			SRichTextField = string.Empty;
			SRichTextArea = string.Empty;
		}
	}
}
