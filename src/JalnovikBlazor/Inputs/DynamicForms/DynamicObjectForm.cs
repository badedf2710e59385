/*
 * Builds an EditForm at render time from Render* attributes read by reflection on the model's
 * class and properties. OnParametersSetAsync keeps one EditContext per Model object, then walks
 * the model and its tab-panel and group-box children to await each options method and cache the
 * result in _options, so rendering itself never awaits. BuildRenderTree recurses through
 * RenderObject and RenderProperty, and RenderInput closes a generic input over the property type.
 * Through the reflected Bind<T>, each input gets its value two-way and, where the types line up, a
 * For expression for validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

namespace Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

/// <summary>
/// Renders a [RenderObject] model as a form from the Render* attributes of its class and properties.
/// Each input is bound two-way to its property and, where the input takes For, validated through the
/// form's EditContext.
/// </summary>
public class DynamicObjectForm : ComponentBase
{
	/// <summary>
	/// Found once by name so RenderInput can close it over each input's value type at run time; if
	/// Bind were renamed this would be null, and RenderInput would then throw.
	/// </summary>
	private static readonly MethodInfo BindMethod
		= typeof(DynamicObjectForm).GetMethod(nameof(Bind), BindingFlags.NonPublic | BindingFlags.Instance)!;

	/// <summary>
	/// Kept across parameter sets so field state and validation messages survive re-renders of the
	/// same model.
	/// </summary>
	private EditContext? _editContext;

	/// <summary>
	/// The options of each RenderMudRadioGroup and RenderMudSelect property, loaded before rendering.
	/// </summary>
	private readonly Dictionary<PropertyInfo, IEnumerable> _options = [];

	[Parameter, EditorRequired]
	public object Model { get; set; } = default!;

	protected override async Task OnParametersSetAsync()
	{
		// This is a reference comparison. Passing the same model object again keeps the context; a
		// new object, or the first call while the field is null, gets a fresh one.
		if (_editContext?.Model != Model)
		{
			_editContext = new EditContext(Model);
		}
		// Runs on every parameter set, not only when the model changes, so each options method is
		// invoked again each time.
		await LoadOptionsAsync(Model);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		var type = Model.GetType();
		// A class without [RenderObject] renders nothing, not even an empty form.
		if (!type.IsDefined(typeof(RenderObjectAttribute)))
		{
			return;
		}

		builder.OpenComponent<EditForm>(0);
		builder.AddComponentParameter(1, "EditContext", _editContext);
		// The content ignores its EditContext argument and closes over type and Model instead.
		builder.AddComponentParameter(2, "ChildContent", (RenderFragment<EditContext>)(_ => form =>
		{
			if (type.IsDefined(typeof(RenderDataAnnotationsValidatorAttribute)))
			{
				form.OpenComponent<DataAnnotationsValidator>(0);
				form.CloseComponent();
			}
			if (type.IsDefined(typeof(RenderValidationSummaryAttribute)))
			{
				form.OpenComponent<ValidationSummary>(1);
				form.CloseComponent();
			}
			// The region gives RenderObject its own sequence numbers, so its numbers starting at 0
			// don't collide with the validator frames above, whichever of them render.
			form.OpenRegion(2);
			RenderObject(form, Model);
			form.CloseRegion();
		}));
		builder.CloseComponent();
	}

	private async Task LoadOptionsAsync(object model)
	{
		foreach (var property in model.GetType().GetProperties())
		{
			// If a property carries both attributes, the radio group's OptionsFunc is used.
			var optionsFunc = property.GetCustomAttribute<RenderMudRadioGroupAttribute>()?.OptionsFunc
				?? property.GetCustomAttribute<RenderMudSelectAttribute>()?.OptionsFunc;
			if (optionsFunc is not null)
			{
				// Only static methods on the property's declaring type are searched; if the name
				// matches none, method is null and Invoke throws.
				var method = property.DeclaringType!.GetMethod(optionsFunc, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!;
				// The result must be a Task whose Result is enumerable. It is awaited as a plain
				// Task and read through reflection because its T isn't known here; a
				// Task<string[]>, for example, stores that string array for the property.
				var task = (Task)method.Invoke(null, null)!;
				await task;
				_options[property] = (IEnumerable)task.GetType().GetProperty("Result")!.GetValue(task)!;
			}
			else if (IsNested(property) && property.GetValue(model) is { } nested)
			{
				await LoadOptionsAsync(nested);
			}
		}
	}

	private static bool IsNested(PropertyInfo property)
		=> property.IsDefined(typeof(RenderMudTabPanelAttribute)) || property.IsDefined(typeof(RenderMuddyGroupBoxAttribute));

	/// <summary>
	/// Under [RenderMudTabs], tab-panel properties go into one MudTabs. Every property then passes
	/// through RenderProperty as well, which has no tab-panel case, so tab content appears only
	/// once.
	/// </summary>
	private void RenderObject(RenderTreeBuilder builder, object model)
	{
		var properties = model.GetType().GetProperties();
		if (model.GetType().IsDefined(typeof(RenderMudTabsAttribute)))
		{
			builder.OpenComponent<MudTabs>(0);
			builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(tabs =>
			{
				foreach (var property in properties)
				{
					if (property.GetCustomAttribute<RenderMudTabPanelAttribute>() is { } panel)
					{
						tabs.OpenComponent<MudTabPanel>(0);
						tabs.AddComponentParameter(1, "Text", panel.Text);
						tabs.AddComponentParameter(2, "Icon", panel.Icon);
						// Nested reads the property only when the tab content renders, so a null
						// value leaves the tab empty.
						tabs.AddComponentParameter(3, "ChildContent", Nested(model, property));
						tabs.CloseComponent();
					}
				}
			}));
			builder.CloseComponent();
		}

		foreach (var property in properties)
		{
			// Each property gets its own region, so the fixed sequence numbers inside
			// RenderProperty and RenderInput restart for each property.
			builder.OpenRegion(2);
			RenderProperty(builder, model, property);
			builder.CloseRegion();
		}
	}

	private RenderFragment Nested(object model, PropertyInfo property) => builder =>
	{
		if (property.GetValue(model) is { } nested)
		{
			RenderObject(builder, nested);
		}
	};

	private void RenderProperty(RenderTreeBuilder builder, object model, PropertyInfo property)
	{
		// Display(Name) wins over the property name, and an attribute's own Label wins over both
		// where the attribute has one.
		var label = property.GetCustomAttribute<DisplayAttribute>()?.Name ?? property.Name;
		var type = property.PropertyType;
		// One component is rendered per matching Render* attribute, and attributes with no case
		// here render nothing.
		foreach (var attribute in property.GetCustomAttributes())
		{
			switch (attribute)
			{
				case RenderMuddyGroupBoxAttribute groupBox:
					builder.OpenComponent<MudPaper>(0);
					builder.AddComponentParameter(1, "Elevation", groupBox.Elevation);
					builder.AddComponentParameter(2, "Class", groupBox.Class);
					builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
					{
						RenderLabel(paper, groupBox.Label ?? label, groupBox.LabelTypo, groupBox.LabelColor);
						paper.AddContent(1, Nested(model, property));
					}));
					builder.CloseComponent();
					break;
				case RenderMudAlertAttribute alert:
					builder.OpenComponent<MudAlert>(4);
					builder.AddComponentParameter(5, "Severity", alert.Severity);
					// The alert shows the value's ToString(), so a null value gives an empty
					// alert.
					builder.AddComponentParameter(6, "ChildContent", Text(property.GetValue(model)?.ToString()));
					builder.CloseComponent();
					break;
				case RenderMudTextFieldAttribute textField:
					RenderInput(builder, typeof(MudTextField<>), "Value", model, property, ("Label", textField.Label ?? label));
					break;
				case RenderMudTextHiddenFieldAttribute:
					RenderInput(builder, typeof(MudTextField<>), "Value", model, property, ("InputType", InputType.Hidden));
					break;
				case RenderMudFieldAttribute:
					// MudField only frames its content: the text input inside is bound to the value.
					builder.OpenComponent<MudField>(7);
					builder.AddComponentParameter(8, "Label", label);
					builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(field =>
						RenderInput(field, typeof(InputText), "Value", model, property, ("class", "mud-input-slot mud-input-root"))));
					builder.CloseComponent();
					break;
				case RenderMudNumericFieldAttribute numeric:
					// The int bounds are converted to the property's type so the generic
					// MudNumericField<T> gets T values. For example, the default int.MinValue on a
					// decimal property becomes -2147483648m. A type that Convert.ChangeType can't
					// reach from int throws here.
					RenderInput(builder, typeof(MudNumericField<>), "Value", model, property, ("Label", label),
						("Min", Convert.ChangeType(numeric.Min, type)), ("Max", Convert.ChangeType(numeric.Max, type)));
					break;
				case RenderMudSliderAttribute slider:
					RenderInput(builder, typeof(MudSlider<>), "Value", model, property,
						("Min", Convert.ChangeType(slider.Min, type)), ("Max", Convert.ChangeType(slider.Max, type)),
						("Step", Convert.ChangeType(slider.Step, type)), ("Immediate", slider.Immediate), ("ChildContent", Text(slider.Label ?? label)));
					break;
				case RenderMudCheckBoxAttribute checkBox:
					RenderInput(builder, typeof(MudCheckBox<>), "Value", model, property, ("Label", checkBox.Label ?? label));
					break;
				case RenderMudSwitchAttribute:
					RenderInput(builder, typeof(MudSwitch<>), "Value", model, property, ("Label", label));
					break;
				case RenderMudDatePickerAttribute:
					// MudDatePicker is not generic. Bind casts the property value to the type of
					// the picker's Date parameter, so the property must hold that type.
					RenderInput(builder, typeof(MudDatePicker), "Date", model, property, ("Label", label));
					break;
				case RenderMudTimePickerAttribute:
					RenderInput(builder, typeof(MudTimePicker), "Time", model, property, ("Label", label));
					break;
				case RenderMudColorPickerAttribute:
					RenderInput(builder, typeof(MudColorPicker), "Text", model, property, ("Label", label));
					break;
				case RenderMudRadioGroupAttribute:
					// MudRadioGroup gets no label of its own, so a caption is rendered above it.
					RenderLabel(builder, label, Typo.caption, Color.Default);
					RenderInput(builder, typeof(MudRadioGroup<>), "Value", model, property,
						("ChildContent", Options(property, typeof(MudRadio<>), "Label")));
					break;
				case RenderMudSelectAttribute:
					RenderInput(builder, typeof(MudSelect<>), "Value", model, property, ("Label", label),
						("ChildContent", Options(property, typeof(MudSelectItem<>), null)));
					break;
			}
		}
	}

	/// <summary>
	/// Opens the component (a generic one over the property's type) with its value parameter bound
	/// to the property, then adds the other parameters.
	/// </summary>
	private void RenderInput(RenderTreeBuilder builder, Type definition, string valueName, object model, PropertyInfo property,
		params (string Name, object? Value)[] parameters)
	{
		// For example, MudTextField<> on a string property becomes MudTextField<string>, while the
		// already closed MudDatePicker is used as it is.
		var component = definition.IsGenericTypeDefinition ? definition.MakeGenericType(property.PropertyType) : definition;
		builder.OpenComponent(10, component);
		// T comes from the component's value parameter, not from the property, so the cast and the
		// Changed callback in Bind match what the component expects.
		BindMethod.MakeGenericMethod(component.GetProperty(valueName)!.PropertyType)
			.Invoke(this, [builder, component, valueName, model, property]);
		foreach (var (name, value) in parameters)
		{
			builder.AddComponentParameter(14, name, value);
		}
		builder.CloseComponent();
	}

	private void Bind<T>(RenderTreeBuilder builder, Type component, string valueName, object model, PropertyInfo property)
	{
		// The value is cast to T; a null value with a non-nullable value-type T throws here.
		builder.AddComponentParameter(11, valueName, (T)property.GetValue(model)!);
		// Each change is written straight back to the model through reflection. The callback's
		// receiver is this form, so each change also re-renders the form.
		builder.AddComponentParameter(12, valueName + "Changed", EventCallback.Factory.Create<T>(this, value => property.SetValue(model, value)));

		// For (ValueExpression on Blazor's own inputs) names the field that the EditContext validates.
		var expression = component.GetProperty("For") ?? component.GetProperty("ValueExpression");
		// For is passed only when the property itself is of type T, because the expression reads
		// it as T. A string property on MudTextField<string> qualifies and gets () =>
		// model.Property.
		if (property.PropertyType == typeof(T) && expression?.PropertyType == typeof(Expression<Func<T>>))
		{
			builder.AddComponentParameter(13, expression.Name, Expression.Lambda<Func<T>>(Expression.Property(Expression.Constant(model), property)));
		}
	}

	private RenderFragment Options(PropertyInfo property, Type itemDefinition, string? labelName) => builder =>
	{
		// Items are closed over the property's type, so each option value must be of that type to
		// be accepted as the item's Value.
		var item = itemDefinition.MakeGenericType(property.PropertyType);
		// A property whose options weren't loaded renders no items instead of failing.
		foreach (var option in _options.GetValueOrDefault(property) ?? Array.Empty<object>())
		{
			builder.OpenComponent(0, item);
			builder.AddComponentParameter(1, "Value", option);
			if (labelName is not null)
			{
				// Only radios get a label, from the option's ToString(); select items get no label
				// parameter.
				builder.AddComponentParameter(2, labelName, option.ToString());
			}
			builder.CloseComponent();
		}
	};

	private static void RenderLabel(RenderTreeBuilder builder, string text, Typo typo, Color color)
	{
		// Uses numbers 15 to 18, apart from RenderInput's 10 to 14, because a label and an input
		// share one region in the radio group case.
		builder.OpenComponent<MudText>(15);
		builder.AddComponentParameter(16, "Typo", typo);
		builder.AddComponentParameter(17, "Color", color);
		builder.AddComponentParameter(18, "ChildContent", Text(text));
		builder.CloseComponent();
	}

	private static RenderFragment Text(string? text) => builder => builder.AddContent(0, text);
}
