using MudBlazor;

namespace Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

// Read by DynamicObjectForm. Class attributes shape the form; each property attribute picks the
// MudBlazor input bound to that property. A property without one is not rendered.

/// <summary>
/// Renders the model as an EditForm.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class RenderObjectAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class RenderDataAnnotationsValidatorAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class RenderValidationSummaryAttribute : Attribute
{
}

/// <summary>
/// Puts each property marked <see cref="RenderMudTabPanelAttribute"/> into a tab of one MudTabs.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class RenderMudTabsAttribute : Attribute
{
}

/// <summary>
/// A tab holding the property's object rendered as its own nested form part.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudTabPanelAttribute : Attribute
{
	public string? Text { get; set; }

	/// <summary>
	/// SVG markup, as MudBlazor's icons are.
	/// </summary>
	public string? Icon { get; set; }
}

/// <summary>
/// A MudPaper headed by the label, holding the property's object rendered as its own form part.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMuddyGroupBoxAttribute : Attribute
{
	public string? Label { get; set; }
	public Color LabelColor { get; set; } = Color.Default;
	public Typo LabelTypo { get; set; } = Typo.h6;
	public int Elevation { get; set; } = 1;
	public string? Class { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudTextFieldAttribute : Attribute
{
	public string? Label { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudTextHiddenFieldAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudFieldAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudNumericFieldAttribute : Attribute
{
	public int Min { get; set; } = int.MinValue;
	public int Max { get; set; } = int.MaxValue;
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudSliderAttribute : Attribute
{
	public int Min { get; set; }
	public int Max { get; set; } = 100;
	public int Step { get; set; } = 1;
	public bool Immediate { get; set; }
	public string? Label { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudCheckBoxAttribute : Attribute
{
	public string? Label { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudSwitchAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudDatePickerAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudTimePickerAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudColorPickerAttribute : Attribute
{
}

/// <summary>
/// The property's value is the alert's text, not an input.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudAlertAttribute : Attribute
{
	public Severity Severity { get; set; } = Severity.Normal;
}

/// <summary>
/// OptionsFunc names a static method of the property's declaring type, private included, that
/// returns a Task of the options.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudRadioGroupAttribute : Attribute
{
	public string? OptionsFunc { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderMudSelectAttribute : Attribute
{
	public string? OptionsFunc { get; set; }
}
