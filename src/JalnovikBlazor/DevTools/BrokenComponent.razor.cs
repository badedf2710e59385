/*
 * Component partial with a MaxWidth parameter defaulting to "100%" and a static method that throws
 * InvalidOperationException whenever it is called.
 */
using Microsoft.AspNetCore.Components;

using MudBlazor;
using Jalnovik.ComponentModel.Blazor;


namespace Jalnovik.JalnovikBlazor.DevTools;

[InlineStyleParameters]
public partial class BrokenComponent : IInlineStyleParameters
{
	[Parameter]
	public string MaxWidth { get; set; } = "100%";
	static void BreakMe() => throw new InvalidOperationException("BrokenComponent was triggered intentionally.");
}
