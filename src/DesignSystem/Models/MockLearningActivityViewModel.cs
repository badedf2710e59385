/*
 * View model marked with Render attributes at class and property level, alongside Required rules
 * on Name and Description.
 */
using FormCraft;

using MudBlazor;

using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

using System.ComponentModel.DataAnnotations;

namespace Jalnovik.DesignSystem.Models;

[RenderObject]
[RenderValidationSummary]
[RenderDataAnnotationsValidator]
public class MockLearningActivityViewModel
{
    /// <summary>
    /// Id carries no Render attribute, unlike every other property.
    /// </summary>
    public Guid Id { get; set; }
    [RenderMudTextField]
    [Required]
    public string? Name { get; set; }

    [RenderMudTextField]
    [Required]
    public string? Description { get; set; }

    /// <summary>
    /// StartDate is nullable and has no Required rule.
    /// </summary>
    [RenderMudDatePicker]
    public DateTime? StartDate { get; set; }
}
