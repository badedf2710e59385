using System.Text.RegularExpressions;

namespace Jalnovik.ComponentModel.Blazor;

/// <summary>
/// Style parameters a component exposes, turned into its class and inline style by the
/// extension members below.
/// </summary>
public interface IInlineStyleParameters
{
	string MaxWidth { get; set; }
}

public static class InlineStyleParametersExtensions
{
	extension(IInlineStyleParameters component)
	{
		/// <summary>
		/// The component's own class: its type name in kebab case, so SampleCode gives "sample-code".
		/// </summary>
		public string CssClasses
			=> Regex.Replace(component.GetType().Name, "(?<!^)(?=[A-Z])", "-").ToLowerInvariant();

		/// <summary>
		/// MaxWidth "100%" gives "max-width: 100%;".
		/// </summary>
		public string GenerateInlineStyle() => $"max-width: {component.MaxWidth};";
	}
}
