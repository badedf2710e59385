namespace Jalnovik.Blazor.CustomElements;

/// <summary>
/// Names the custom element tag a component is registered under for plain HTML pages.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class BlazorCustomElementAttribute : Attribute
{
	public BlazorCustomElementAttribute(string tagName)
	{
		TagName = tagName;
	}

	public string TagName { get; }
}
