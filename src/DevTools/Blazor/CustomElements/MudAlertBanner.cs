/*
 * Renders a status banner as a MudBlazor paper holding one row: a severity icon beside a stacked
 * title and message. The private properties fill in blank inputs at render time, deriving the
 * title, message, icon and icon colour from Severity, so setting only Severity still gives a
 * complete banner. The class carries the custom element tag name mud-alert-banner.
 */
namespace Jalnovik.DevTools.Blazor.CustomElements;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

[BlazorCustomElement("mud-alert-banner")]
public class MudAlertBanner : ComponentBase
{
    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public string? Message { get; set; } = "Everything is running smoothly.";

    [Parameter]
    public Severity Severity { get; set; } = Severity.Info;

    [Parameter]
    public string? Icon { get; set; }

    [Parameter]
    public int Elevation { get; set; } = 1;

    [Parameter]
    public string? PaperClass { get; set; }

    [Parameter]
    public Size IconSize { get; set; } = Size.Medium;

    /// <summary>
    /// The base class is always kept so the banner styling applies; for example, PaperClass "mt-2"
    /// yields "mud-alert-banner mt-2", while null or whitespace yields just "mud-alert-banner".
    /// </summary>
    private string PaperCssClass
        => string.IsNullOrWhiteSpace(PaperClass)
            ? "mud-alert-banner"
            : $"mud-alert-banner {PaperClass}";

    /// <summary>
    /// Whitespace-only titles count as blank and fall back to a severity phrase, so Warning gives
    /// "Heads up"; any Severity value not listed gets "Notice".
    /// </summary>
    private string DisplayTitle
    {
        get
        {
            if (string.IsNullOrWhiteSpace(Title))
            {
                return Severity switch
                {
                    Severity.Success => "All systems go",
                    Severity.Warning => "Heads up",
                    Severity.Error => "Action required",
                    Severity.Info => "FYI",
                    _ => "Notice"
                };
            }
            return Title;
        }
    }

    private string DisplayMessage
        => string.IsNullOrWhiteSpace(Message) ? "No additional details provided." : Message;

    private Color IconColor => Severity switch
    {
        Severity.Success => Color.Success,
        Severity.Warning => Color.Warning,
        Severity.Error => Color.Error,
        Severity.Info => Color.Info,
        _ => Color.Default
    };

    /// <summary>
    /// Only a null Icon selects the severity default; an empty or whitespace string is passed
    /// through as given, unlike the whitespace checks used for the title and message.
    /// </summary>
    private string IconToDisplay => Icon ?? Severity switch
    {
        Severity.Success => Icons.Material.Filled.CheckCircle,
        Severity.Warning => Icons.Material.Filled.Warning,
        Severity.Error => Icons.Material.Filled.Error,
        Severity.Info => Icons.Material.Filled.Info,
        _ => Icons.Material.Filled.Notifications,
    };

    /// <summary>
    /// The sequence numbers are fixed literals, unique and ascending across all nested fragments,
    /// because Blazor's diffing matches render frames by them; computing them at runtime or reusing
    /// one would break incremental re-rendering.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", PaperCssClass);
        builder.AddComponentParameter(2, "Elevation", Elevation);
        builder.AddComponentParameter(3, "Square", true);
        builder.AddComponentParameter(4, "Role", "status");
        builder.AddComponentParameter(5, "aria-live", "polite");
        // Each nested RenderFragment lambda reads the computed properties when it runs, so the
        // title, message and icon reflect the parameter values of the current render.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(7);
            paper.AddComponentParameter(8, "Row", true);
            paper.AddComponentParameter(9, "AlignItems", AlignItems.Center);
            paper.AddComponentParameter(10, "Spacing", 1);
            paper.AddAttribute(11, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(12);
                row.AddComponentParameter(13, "Icon", IconToDisplay);
                row.AddComponentParameter(14, "Color", IconColor);
                row.AddComponentParameter(15, "Size", IconSize);
                row.AddComponentParameter(16, "Class", "mud-alert-banner__icon");
                row.CloseComponent();

                row.OpenComponent<MudStack>(17);
                row.AddComponentParameter(18, "Spacing", 0);
                row.AddAttribute(19, "ChildContent", (RenderFragment)(texts =>
                {
                    texts.OpenComponent<MudText>(20);
                    texts.AddComponentParameter(21, "Typo", Typo.subtitle2);
                    texts.AddComponentParameter(22, "Class", "mud-alert-banner__title");
                    texts.AddAttribute(23, "ChildContent", (RenderFragment)(title => title.AddContent(24, DisplayTitle)));
                    texts.CloseComponent();

                    texts.OpenComponent<MudText>(25);
                    texts.AddComponentParameter(26, "Typo", Typo.body2);
                    texts.AddComponentParameter(27, "Class", "mud-alert-banner__message");
                    texts.AddAttribute(28, "ChildContent", (RenderFragment)(message => message.AddContent(29, DisplayMessage)));
                    texts.CloseComponent();
                }));
                row.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
