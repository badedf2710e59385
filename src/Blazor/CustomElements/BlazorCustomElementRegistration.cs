using Microsoft.AspNetCore.Components.Web;

namespace Jalnovik.Blazor.CustomElements;

public static class BlazorCustomElementRegistration
{
	/// <summary>
	/// Registers every component of the assembly that has a <see cref="BlazorCustomElementAttribute"/>
	/// as a custom element under its tag name.
	/// </summary>
	public static void RegisterBlazorCustomElements(this IJSComponentConfiguration configuration, Assembly assembly)
	{
		foreach (var type in assembly.GetTypes())
		{
			if (type.GetCustomAttribute<BlazorCustomElementAttribute>() is { } element)
			{
				configuration.RegisterCustomElement(type, element.TagName);
			}
		}
	}
}
