/*
 * Declares a sample model for a dynamic form, where attributes on classes and properties choose
 * the MudBlazor input rendered for each member. The root class lays its three properties out as
 * tabs, and each tab's class supplies the fields inside it. The nesting tab goes two levels deeper
 * through group boxes, from TabNesting to LevelTwo to LevelThree. Nested properties are created
 * with new(), so every level exists before the form renders.
 */
namespace Jalnovik.DevTools
{
    using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;
    using MudBlazor;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// These class attributes ask for the object, a validation summary, a data-annotations
    /// validator and a tab container around the tab-panel properties.
    /// </summary>
    [RenderObject]
    [RenderValidationSummary]
    [RenderDataAnnotationsValidator]
    [RenderMudTabs]
    public class MockMudBlazorInputs
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Icons are MudBlazor's constants of raw SVG path markup, passed to the tab panel as they are.
        /// </summary>
        [RenderMudTabPanel(
            Text = "Basic Inputs",
            Icon = Icons.Material.Filled.Input
        )]
        public TabBasicInputs BasicInputs { get; set; } = new();

        [RenderMudTabPanel(
            Text = "Selection Controls",
            Icon = Icons.Material.Filled.Tune
        )]
        public TabSelections Selections { get; set; } = new();

        [RenderMudTabPanel(
            Text = "Grouped Nesting",
            Icon = Icons.Material.Filled.Category
        )]
        public TabNesting Nesting { get; set; } = new();
    }

    public class LevelTwo
    {
        [RenderMudTextField(Label = "Level 2 Input")]
        public string? LevelTwoText { get; set; }

        /// <summary>
        /// Elevation and Class here match the Level 2 box; the two boxes differ only in label,
        /// colour and typography.
        /// </summary>
        [RenderMuddyGroupBox(
            Label = "Level 3 Section",
            LabelColor = Color.Secondary,
            LabelTypo = Typo.h6,
            Elevation = 25,
            Class = "pa-5"
        )]
        public LevelThree DeepNested { get; set; } = new();
    }

    // The innermost group (Level 3)
    public class LevelThree
    {
        [RenderMudTextField(Label = "Level 3 Input")]
        public string? LevelThreeText { get; set; }

        [RenderMudCheckBox(Label = "Confirm Level 3")]
        public bool IsConfirmed { get; set; }
    }

    public class TabBasicInputs
    {
        [RenderMudAlert(Severity = Severity.Info)]
        public string MudAlert { get; set; } = "Test";

        [RenderMudColorPicker]
        public string? MudColorPicker { get; set; }

        [RenderMudDatePicker]
        public DateTime MudDatePicker { get; set; }

        /// <summary>
        /// The non-empty default satisfies Required from the start; clearing the field makes
        /// validation fail.
        /// </summary>
        [Required]
        [RenderMudField]
        public string MudField { get; set; } = "MudField";

        /// <summary>
        /// The default of 0 lies inside the allowed range of -100 to 500.
        /// </summary>
        [RenderMudNumericField(Min = -100, Max = 500)]
        public int MudNumericField { get; set; }

        /// <summary>
        /// The default of 5 is inside 0–100 and falls on a step of 5, so the slider starts on a
        /// valid notch.
        /// </summary>
        [RenderMudSlider(Min = 0, Max = 100, Step = 5, Immediate = true, Label = "Hello")]
        public int MudSlider { get; set; } = 5;

        [RenderMudTimePicker]
        public TimeSpan MudTimePicker { get; set; }
    }

    public class TabSelections
    {
        [RenderMudCheckBox]
        public bool MudCheckbox { get; set; }

        [RenderMudSwitch]
        public bool MudSwitch { get; set; }

        [RenderMudTextField]
        public string? MudTextField { get; set; }

        [RenderMudTextHiddenField]
        public string? MudTextHiddenField { get; set; }

        /// <summary>
        /// The radio group and select refer to this method by name through nameof, so a rename
        /// stays in step; both share these three options.
        /// </summary>
        private static readonly string[] DynamicOptions = ["Option A", "Option B", "Option C"];

        private static Task<IEnumerable<string>> GetDynamicOptionsAsync()
            => Task.FromResult(DynamicOptions.AsEnumerable());

        /// <summary>
        /// Each default, "Option B" and "Option C", is one of the supplied options, so a choice is
        /// preselected.
        /// </summary>
        [Display(Name = "MudRadioGroup")]
        [RenderMudRadioGroup(OptionsFunc = nameof(GetDynamicOptionsAsync))]
        public string MudRadioGroup { get; set; } = "Option B";

        [RenderMudSelect(OptionsFunc = nameof(GetDynamicOptionsAsync))]
        public string MudSelect { get; set; } = "Option C";
    }

    public class TabNesting
    {
        [RenderMuddyGroupBox(
            Label = "Level 2 Section",
            LabelColor = Color.Primary,
            LabelTypo = Typo.h5,
            Elevation = 25,
            Class = "pa-5"
        )]
        public LevelTwo GroupedData { get; set; } = new();
    }
}
