/*
 * Renders a product analytics dashboard card out of MudBlazor components, built by hand on a
 * RenderTreeBuilder. BuildRenderTree opens a MudPaper holding a MudStack, whose content is
 * RenderBody. RenderBody emits the header, four metric cards and the adoption bar, plus the
 * channel list when TopChannels has entries, each through its own helper. Each helper's output is
 * wrapped in a region, so every helper can number its frames from 0. Numbers are turned into short
 * strings by FormatNumber and FormatPercent before they reach ProductMetricCard. With no
 * parameters set, the card shows the property defaults as sample figures.
 */
using System.Collections.Generic;
using Jalnovik.Blazor.CustomElements;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Jalnovik.DevTools.Blazor.CustomElements;

/// <summary>
/// Surfaces a compact analytics dashboard highlighting usage, conversion and adoption insights.
/// </summary>
[BlazorCustomElement("product-analytics-summary")]
public class ProductAnalyticsSummary : ComponentBase
{
    /// <summary>
    /// Gets or sets the optional headline displayed at the top of the dashboard card.
    /// </summary>
    [Parameter]
    public string? Title { get; set; }

    /// <summary>
    /// Falls back to the default heading when Title is null, empty or only whitespace.
    /// </summary>
    private string DisplayTitle => string.IsNullOrWhiteSpace(Title) ? "Product analytics" : Title;

    /// <summary>
    /// Insight already defaults to a non-empty text, so this fallback only shows when a caller
    /// passes null, an empty string or whitespace.
    /// </summary>
    private string InsightChip => string.IsNullOrWhiteSpace(Insight) ? "Steady growth" : Insight;

    /// <summary>
    /// Gets or sets monthly active users across the current reporting window.
    /// </summary>
    [Parameter]
    public double MonthlyActiveUsers { get; set; } = 58240;

    /// <summary>
    /// Gets or sets the number of new signups in the selected period.
    /// </summary>
    [Parameter]
    public double NewSignups { get; set; } = 1840;

    /// <summary>
    /// Gets or sets the conversion rate expressed as a percentage.
    /// </summary>
    [Parameter]
    public double ConversionRate { get; set; } = 6.4;

    /// <summary>
    /// Gets or sets churn expressed as a percentage.
    /// </summary>
    [Parameter]
    public double ChurnRate { get; set; } = 1.8;

    /// <summary>
    /// Gets or sets the week/month-over-month growth for MAU.
    /// </summary>
    [Parameter]
    public double MonthlyActiveUsersTrend { get; set; } = 5.8;

    /// <summary>
    /// Gets or sets the growth for signups.
    /// </summary>
    [Parameter]
    public double NewSignupsTrend { get; set; } = 3.1;

    /// <summary>
    /// Gets or sets conversion uplift.
    /// </summary>
    [Parameter]
    public double ConversionRateTrend { get; set; } = 1.2;

    /// <summary>
    /// Gets or sets the change in churn rate over the same period.
    /// </summary>
    [Parameter]
    public double ChurnTrend { get; set; } = -0.6;

    /// <summary>
    /// Gets or sets adoption completion as a percentage (0-100).
    /// </summary>
    [Parameter]
    public double AdoptionProgress { get; set; } = 74;

    /// <summary>
    /// Gets or sets the short insight callout displayed as a chip.
    /// </summary>
    [Parameter]
    public string Insight { get; set; } = "Activation up 12% QoQ";

    /// <summary>
    /// Gets or sets the collection of top performing channels to highlight.
    /// </summary>
    [Parameter]
    public IReadOnlyList<string> TopChannels { get; set; } = new[]
    {
        "Guided onboarding tours",
        "Lifecycle email nudges",
        "Live enablement webinars"
    };

    /// <summary>
    /// Gets or sets the visual elevation applied to the dashboard card.
    /// </summary>
    [Parameter]
    public int Elevation { get; set; } = 2;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Component parameters use fixed literal sequence numbers so the diff can match frames
        // between renders. The ChildContent fragment below is rendered by MudPaper itself, so its
        // numbering starts again at 0.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "product-analytics-summary");
        builder.AddComponentParameter(2, "Elevation", Elevation);
        builder.AddComponentParameter(3, "Square", false);
        builder.AddComponentParameter(4, "Role", "region");
        builder.AddComponentParameter(5, "aria-label", "Product analytics summary");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudStack>(0);
            content.AddComponentParameter(1, "Spacing", 2);
            content.AddAttribute(2, "ChildContent", (RenderFragment)RenderBody);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each region opens a fresh sequence-number scope, so the helpers' internal numbers starting
    /// at 0 cannot collide with one another.
    /// </summary>
    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenRegion(0);
        RenderHeader(builder);
        builder.CloseRegion();

        builder.OpenRegion(1);
        RenderMetrics(builder);
        builder.CloseRegion();

        builder.OpenRegion(2);
        RenderAdoption(builder);
        builder.CloseRegion();

        // The null-conditional makes a null TopChannels compare as false, so both null and an
        // empty list leave out region 3 entirely.
        if (TopChannels?.Count > 0)
        {
            builder.OpenRegion(3);
            RenderChannels(builder);
            builder.CloseRegion();
        }
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
        {
            RenderText(header, 0, Typo.h6, DisplayTitle);

            header.OpenComponent<MudChip<string>>(1);
            header.AddComponentParameter(2, "Color", Color.Primary);
            header.AddComponentParameter(3, "Variant", Variant.Filled);
            header.AddComponentParameter(4, "Class", "product-analytics-summary__chip");
            header.AddAttribute(5, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, InsightChip)));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderMetrics(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Spacing", 2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            // Each call passes a distinct outer sequence 0 to 3, which RenderMetric uses as its
            // region number.
            RenderMetric(grid, 0, "Monthly active users", FormatNumber(MonthlyActiveUsers), MonthlyActiveUsersTrend, " vs last month");
            RenderMetric(grid, 1, "New signups", FormatNumber(NewSignups), NewSignupsTrend, " vs last week");
            RenderMetric(grid, 2, "Conversion rate", FormatPercent(ConversionRate), ConversionRateTrend, " uplift");
            // Only the churn card sets invertTrend; the other three leave ProductMetricCard's
            // InvertTrend parameter unset.
            RenderMetric(grid, 3, "Churn", FormatPercent(ChurnRate), ChurnTrend, " change", invertTrend: true);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The region lets all four metric cards reuse the inner sequence numbers 0 to 5. On MudGrid's
    /// 12-column layout, xs 12, sm 6 and lg 3 give one card per row on small screens, two from sm
    /// and four from lg.
    /// </summary>
    private static void RenderMetric(RenderTreeBuilder builder, int sequence, string label, string value, double trend, string caption, bool invertTrend = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "sm", 6);
        builder.AddComponentParameter(3, "lg", 3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<ProductMetricCard>(0);
            item.AddComponentParameter(1, "Label", label);
            item.AddComponentParameter(2, "Value", value);
            item.AddComponentParameter(3, "TrendPercentage", trend);

            // Sequence 4 is emitted only when the flag is true, so non-inverted cards never pass
            // InvertTrend and keep the component's own default.
            if (invertTrend)
            {
                item.AddComponentParameter(4, "InvertTrend", true);
            }

            item.AddComponentParameter(5, "TrendCaption", caption);
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderAdoption(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "product-analytics-summary__adoption");
        builder.AddComponentParameter(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Spacing", 1);
            paper.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
            {
                RenderText(stack, 0, Typo.subtitle2, "Feature adoption");
                RenderText(stack, 1, Typo.button, "Goal completion for the current release train.");

                // AdoptionProgress is passed unscaled, matching the 0 to 100 range given for that
                // parameter.
                stack.OpenComponent<MudProgressLinear>(2);
                stack.AddComponentParameter(3, "Value", AdoptionProgress);
                stack.AddComponentParameter(4, "Color", Color.Primary);
                stack.AddComponentParameter(5, "Rounded", true);
                stack.AddComponentParameter(6, "Class", "product-analytics-summary__progress");
                stack.CloseComponent();

                stack.OpenComponent<MudText>(7);
                stack.AddComponentParameter(8, "Typo", Typo.body2);
                stack.AddAttribute(9, "ChildContent", (RenderFragment)(text =>
                {
                    // The "0" format rounds to a whole number, so the default 74 shows as "74" and
                    // 74.6 would show as "75", followed by the sentence text.
                    text.AddContent(0, AdoptionProgress.ToString("0"));
                    text.AddContent(1, "% of target accounts have activated the new onboarding.");
                }));
                stack.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderChannels(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            RenderText(stack, 0, Typo.subtitle2, "Top performing channels");

            stack.OpenComponent<MudList<string>>(1);
            stack.AddComponentParameter(2, "Dense", true);
            stack.AddAttribute(3, "ChildContent", (RenderFragment)(list =>
            {
                // The foreach variable is a fresh variable on each pass, so each item's fragment
                // captures its own channel. Sequences 0 and 1 repeat on every pass, which the diff
                // treats as sibling frames of the same kind.
                foreach (var channel in TopChannels)
                {
                    list.OpenComponent<MudListItem<string>>(0);
                    list.AddAttribute(1, "ChildContent", (RenderFragment)(item => item.AddContent(0, channel)));
                    list.CloseComponent();
                }
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The region lets several RenderText calls share a parent: the caller gives each call a
    /// distinct outer sequence while the inner frames always use 0 to 2.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Abbreviates with at most one decimal, using the current culture's separator. The default
    /// 58240 becomes 58.24 and prints as "58.2K", 1840 prints as "1.8K" and 2400000 prints as
    /// "2.4M". Values under 1000 print whole, so 999 stays "999". Because rounding happens after
    /// the division, 999999 prints as "1000K". Negative values never reach the first two branches,
    /// so -5000 prints as "-5000".
    /// </summary>
    private static string FormatNumber(double value)
    {
        if (value >= 1_000_000)
        {
            return $"{value / 1_000_000:0.#}M";
        }

        if (value >= 1_000)
        {
            return $"{value / 1_000:0.#}K";
        }

        return value.ToString("0");
    }

    /// <summary>
    /// Always shows exactly one decimal: the default 6.4 gives "6.4%" and 6 gives "6.0%".
    /// </summary>
    private static string FormatPercent(double value) => $"{value:0.0}%";
}
