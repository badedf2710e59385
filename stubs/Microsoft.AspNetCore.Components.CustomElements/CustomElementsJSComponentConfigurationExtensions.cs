// Stand-in for the Microsoft.AspNetCore.Components.CustomElements package, which is not served here:
// registers a component as a custom element over the framework's JavaScript root components. The
// browser side is wwwroot/Microsoft.AspNetCore.Components.CustomElements.lib.module.js.
namespace Microsoft.AspNetCore.Components.Web;

public static class CustomElementsJSComponentConfigurationExtensions
{
	/// <summary>
	/// The JavaScript function that the browser side defines and Blazor calls once for each
	/// registered tag, with the component's parameter names and types.
	/// </summary>
	private const string Initializer = "registerBlazorCustomElement";

	public static void RegisterCustomElement(this IJSComponentConfiguration configuration, Type componentType, string tagName)
		=> configuration.RegisterForJavaScript(componentType, tagName, Initializer);
}
