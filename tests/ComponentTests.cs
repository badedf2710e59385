/*
 * Renders the DevTools components with bUnit on a MudTestContext and checks their markup, number
 * formatting, deduplication and callbacks. StubHandler replaces the network under an injected
 * HttpClient: it records the last request and its body, and answers through a swappable Respond
 * function, optionally after a delay on a pool thread. BeaconHost puts ProductAnalyticsBeacon
 * under a parent component, so its callback has to re-render another component.
 */
using System.Net;
using Bunit;
using Jalnovik.DevTools.Blazor.CustomElements;
using Jalnovik.JalnovikBlazor.DevTools;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;

namespace Jalnovik.DevTools.Tests;

public class ComponentTests : MudTestContext
{
    [Fact]
    public void AlertBannerFallsBackToSeverityTitleAndPlaceholderInARow()
    {
        // A whitespace-only Title and an empty Message both count as missing, so the expected text
        // is the Warning title and the placeholder.
        var cut = Render<MudAlertBanner>(ps => ps
            .Add(p => p.Severity, Severity.Warning)
            .Add(p => p.Title, " ")
            .Add(p => p.Message, ""));

        Assert.Equal("Heads up", cut.Find(".mud-alert-banner__title").TextContent);
        Assert.Equal("No additional details provided.", cut.Find(".mud-alert-banner__message").TextContent);
        Assert.Contains("flex-row", cut.Find(".mud-alert-banner > div").ClassName);
    }

    [Fact]
    public void SummaryShortensMetricsAndInvertsChurn()
    {
        // Only ChurnTrend and TopChannels are set. The other expected figures, such as 58.2K and
        // 6.4%, depend on the component's own defaults.
        var cut = Render<ProductAnalyticsSummary>(ps => ps
            .Add(p => p.ChurnTrend, -0.6)
            .Add(p => p.TopChannels, Array.Empty<string>()));

        var cards = cut.FindAll(".product-metric-card");
        Assert.Equal(4, cards.Count);
        Assert.Equal("58.2K", cards[0].QuerySelector(".product-metric-card__value")!.TextContent);
        Assert.Equal("6.4%", cards[2].QuerySelector(".product-metric-card__value")!.TextContent);
        var rise = cards[0].QuerySelector(".product-metric-card__trend")!;
        var churn = cards[3].QuerySelector(".product-metric-card__trend")!;
        // The +5.8 comes from ProductMetricCard's "+0.0;-0.0;0.0" format, with the caption
        // appended straight after the percent sign.
        Assert.Equal("+5.8% vs last month", rise.TextContent);
        Assert.Contains("mud-success-text", rise.ClassName);
        // Churn is expected to invert the trend: with InvertTrend set, -0.6 satisfies
        // TrendPercentage <= 0, so IsGoodTrend holds and the trend gets Color.Success.
        Assert.Equal("-0.6% change", churn.TextContent);
        Assert.Contains("mud-success-text", churn.ClassName);
        // An empty TopChannels array is expected to hide the channel section entirely.
        Assert.DoesNotContain("Top performing channels", cut.Markup);
        Assert.Contains("flex-row", cut.Find(".product-analytics-summary h6").ParentElement!.ClassName);
    }

    [Fact]
    public void RecorderNormalisesJsonAndRecordsSameInputsOnce()
    {
        var recorded = new List<ProductEventPayload>();
        var cut = Render<ProductEventRecorder>(ps => ps
            .Add(p => p.EventName, "signup")
            .Add(p => p.UserId, "u1")
            .Add(p => p.PayloadJson, "{ \"plan\" : \"pro\" }")
            .Add(p => p.OnRecorded, recorded.Add));

        // The same JSON without whitespace must not record a second event, so the comparison works
        // on normalised JSON, and the single record holds the compact form.
        cut.Render(ps => ps.Add(p => p.PayloadJson, "{\"plan\":\"pro\"}"));
        var payload = Assert.Single(recorded);
        Assert.Equal("{\"plan\":\"pro\"}", payload.PayloadJson);

        // Invalid JSON surfaces as an ArgumentException thrown straight out of Render.
        Assert.Throws<ArgumentException>(() => cut.Render(ps => ps.Add(p => p.PayloadJson, "{oops")));
    }

    [Fact]
    public void BeaconPostsWithKeyAndReportsResults()
    {
        var handler = new StubHandler(_ => new HttpResponseMessage(HttpStatusCode.Accepted) { Content = new StringContent("ok") });
        // The beacon takes its HttpClient from the container, so this client routes its post to
        // the handler.
        Services.AddSingleton(new HttpClient(handler));
        var results = new List<AnalyticsDispatchResult>();
        var payload = new ProductEventPayload("signup", "u1", DateTimeOffset.UnixEpoch, "{}");

        var cut = Render<ProductAnalyticsBeacon>(ps => ps
            .Add(p => p.Endpoint, "http://localhost/events")
            .Add(p => p.ApiKey, "secret")
            .Add(p => p.Event, payload)
            .Add(p => p.OnDispatchCompleted, results.Add));

        // The post completes asynchronously, so the result is awaited by polling rather than read
        // at once.
        cut.WaitForAssertion(() => Assert.Single(results));
        Assert.Equal(new AnalyticsDispatchResult(true, HttpStatusCode.Accepted, "ok"), Assert.Single(results));
        Assert.Equal("secret", handler.Request!.Headers.GetValues("X-Product-Analytics-Key").Single());
        Assert.Contains("\"eventName\":\"signup\"", handler.Body);

        // Swapping Respond makes the next send throw. The beacon is expected to report that as an
        // unsuccessful 503 result instead of throwing.
        handler.Respond = _ => throw new HttpRequestException("down");
        // A new Event value built with with is what triggers a second dispatch.
        cut.Render(ps => ps.Add(p => p.Event, payload with { EventName = "retry" }));
        cut.WaitForAssertion(() => Assert.Equal(2, results.Count));
        Assert.Equal(HttpStatusCode.ServiceUnavailable, results[1].StatusCode);
        Assert.False(results[1].Success);

        Assert.Throws<InvalidOperationException>(() => cut.Render(ps => ps.Add(p => p.Endpoint, " ").Add(p => p.Event, payload with { EventName = "blank" })));
    }

    [Fact]
    public void BeaconCallsBackAParentOnTheRenderersDispatcher()
    {
        // AnswerLater finishes the response on a pool thread. The test checks that the callback
        // still reaches the parent and re-renders it.
        Services.AddSingleton(new HttpClient(new StubHandler(_ => new HttpResponseMessage(HttpStatusCode.Accepted)) { AnswerLater = true }));

        var host = Render<BeaconHost>();

        host.WaitForAssertion(() => Assert.Equal(HttpStatusCode.Accepted, Assert.Single(host.Instance.Results).StatusCode));
    }

    [Fact]
    public void BrokenComponentThrowsOnClick()
    {
        var cut = Render<BrokenComponent>();

        // The class comes from kebab-casing the type name: the regex puts "-" before each capital
        // except the first, so BrokenComponent becomes Broken-Component and then broken-component.
        Assert.Equal("broken-component", cut.Find("div").ClassName);
        Assert.Equal("max-width: 100%;", cut.Find("div").GetAttribute("style"));
        Assert.Throws<InvalidOperationException>(() => cut.Find("button").Click());
    }

    [Fact]
    public void SampleCodeShowsBothBlocksEscaped()
    {
        var cut = Render<SampleCode>(ps => ps
            .Add(p => p.Html, "<b>hi</b>")
            .Add(p => p.CSharp, "var ok = 1 < 2;"));

        // TextContent gives back the raw text, while InnerHtml proves it was HTML-escaped in the
        // markup.
        Assert.Equal("<b>hi</b>", cut.Find("code.language-html").TextContent.Trim());
        Assert.Equal("var ok = 1 < 2;", cut.Find("code.language-csharp").TextContent.Trim());
        Assert.Contains("&lt;b&gt;", cut.Find("code.language-html").InnerHtml);
    }

    private sealed class StubHandler(Func<HttpRequestMessage, HttpResponseMessage> respond) : HttpMessageHandler
    {
        /// <summary>
        /// Settable, so a test can change the answer between sends.
        /// </summary>
        public Func<HttpRequestMessage, HttpResponseMessage> Respond { get; set; } = respond;
        public HttpRequestMessage? Request { get; private set; }
        public string? Body { get; private set; }
        public bool AnswerLater { get; init; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            // The body is read before Respond runs, so it is recorded even when Respond throws.
            Body = await request.Content!.ReadAsStringAsync(cancellationToken);
            if (AnswerLater)
            {
                // Answers on a thread pool thread, as a real network does.
                await Task.Delay(10).ConfigureAwait(false);
            }
            return Respond(request);
        }
    }

    /// <summary>
    /// A parent component that handles the beacon's callback, and so re-renders after it.
    /// </summary>
    private sealed class BeaconHost : ComponentBase
    {
        public List<AnalyticsDispatchResult> Results { get; } = [];

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ProductAnalyticsBeacon>(0);
            builder.AddComponentParameter(1, "Endpoint", "http://localhost/events");
            builder.AddComponentParameter(2, "Event", new ProductEventPayload("signup", "u1", DateTimeOffset.UnixEpoch, "{}"));
            builder.AddComponentParameter(3, "OnDispatchCompleted", EventCallback.Factory.Create<AnalyticsDispatchResult>(this, Results.Add));
            builder.CloseComponent();
        }
    }
}
