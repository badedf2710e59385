// Stand-in for the FormCraft package, which is not served here: only the field attributes that
// the form sample models use, holding what they are given. FormCraft's form renderer is not rebuilt.
namespace FormCraft;

[AttributeUsage(AttributeTargets.Property)]
public abstract class FieldAttribute(string label, string? placeholder) : Attribute
{
	public string Label { get; } = label;
	public string? Placeholder { get; } = placeholder;
}

public sealed class TextFieldAttribute(string label, string? placeholder = null) : FieldAttribute(label, placeholder);

public sealed class EmailFieldAttribute(string label, string? placeholder = null) : FieldAttribute(label, placeholder);

public sealed class NumberFieldAttribute(string label, string? placeholder = null) : FieldAttribute(label, placeholder);

public sealed class SelectFieldAttribute(string label, string? placeholder = null) : FieldAttribute(label, placeholder)
{
	public string[] Options { get; set; } = [];
}

public sealed class TextAreaAttribute(string label, string? placeholder = null) : FieldAttribute(label, placeholder)
{
	public bool AutoResize { get; set; }
	public int Rows { get; set; }
}
