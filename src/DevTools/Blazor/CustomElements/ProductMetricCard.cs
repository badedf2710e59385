using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Jalnovik.DevTools.Blazor.CustomElements;

/// <summary>
/// One metric of <see cref="ProductAnalyticsSummary"/>: its label, value and trend.
/// </summary>
public class ProductMetricCard : ComponentBase
{
    [Parameter]
    public string? Label { get; set; }

    [Parameter]
    public string? Value { get; set; }

    /// <summary>
    /// Gets or sets the change in percent; shown signed with one decimal, so 5.8 reads "+5.8%".
    /// </summary>
    [Parameter]
    public double TrendPercentage { get; set; }

    /// <summary>
    /// Gets or sets whether a fall is good (churn), rather than a rise.
    /// </summary>
    [Parameter]
    public bool InvertTrend { get; set; }

    /// <summary>
    /// Gets or sets the text after the trend, such as " vs last month".
    /// </summary>
    [Parameter]
    public string? TrendCaption { get; set; }

    private bool IsGoodTrend => InvertTrend ? TrendPercentage <= 0 : TrendPercentage >= 0;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "product-metric-card pa-3");
        builder.AddComponentParameter(2, "Elevation", 0);
        builder.AddComponentParameter(3, "Outlined", true);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudText>(0);
            paper.AddComponentParameter(1, "Typo", Typo.caption);
            paper.AddAttribute(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, Label)));
            paper.CloseComponent();

            paper.OpenComponent<MudText>(3);
            paper.AddComponentParameter(4, "Typo", Typo.h5);
            paper.AddComponentParameter(5, "Class", "product-metric-card__value");
            paper.AddAttribute(6, "ChildContent", (RenderFragment)(value => value.AddContent(0, Value)));
            paper.CloseComponent();

            paper.OpenComponent<MudText>(7);
            paper.AddComponentParameter(8, "Typo", Typo.body2);
            paper.AddComponentParameter(9, "Color", IsGoodTrend ? Color.Success : Color.Error);
            paper.AddComponentParameter(10, "Class", "product-metric-card__trend");
            paper.AddAttribute(11, "ChildContent", (RenderFragment)(trend =>
            {
                trend.AddContent(0, TrendPercentage.ToString("+0.0;-0.0;0.0"));
                trend.AddContent(1, "%");
                trend.AddContent(2, TrendCaption);
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
