namespace Jalnovik.ComponentModel.Blazor;

/// <summary>
/// Marks a component whose inline style is generated from its <see cref="IInlineStyleParameters"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class InlineStyleParametersAttribute : Attribute
{
}
