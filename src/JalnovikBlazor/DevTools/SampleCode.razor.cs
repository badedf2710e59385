using Microsoft.AspNetCore.Components;

using Jalnovik.ComponentModel.Blazor;


namespace Jalnovik.JalnovikBlazor.DevTools;

[InlineStyleParameters]
public partial class SampleCode : IInlineStyleParameters
{
	[Parameter]
	public string Html { get; set; } = string.Empty;

	/// <summary>
	/// Declared nullable, yet it defaults to an empty string.
	/// </summary>
	[Parameter]
	public string? CSharp { get; set; } = string.Empty;

	[Parameter]
	public string MaxWidth { get; set; } = "100%";

	/// <summary>
	/// Wraps source in Markdown fences: for "csharp" and "int x;" it returns three backticks,
	/// csharp, newline, the code, newline, then three closing backticks.
	/// </summary>
	string ToCodeblock(string languageSyntax, string sourceCode)
	{
		return $"```{languageSyntax}\n{sourceCode}\n```";
	}
}
