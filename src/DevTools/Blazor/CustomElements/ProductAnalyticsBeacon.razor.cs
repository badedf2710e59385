using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Jalnovik.Blazor.CustomElements;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;

namespace Jalnovik.DevTools.Blazor.CustomElements;

/// <summary>
/// Sends analytics payloads to a remote endpoint.
/// </summary>
[BlazorCustomElement("product-analytics-beacon")]
public class ProductAnalyticsBeacon : ComponentBase
{
    /// <summary>
    /// Holds the last event sent automatically, so a re-render with the same or an equal payload
    /// does not post it twice.
    /// </summary>
    private ProductEventPayload? _lastDispatched;

    /// <summary>
    /// Gets or sets the destination endpoint that will receive analytics payloads.
    /// </summary>
    [Parameter]
    public string Endpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets whether new events should be transmitted automatically whenever parameters change.
    /// </summary>
    [Parameter]
    public bool AutoTransmit { get; set; } = true;

    /// <summary>
    /// Gets or sets the API key supplied via the <c>X-Product-Analytics-Key</c> header.
    /// </summary>
    [Parameter]
    public string? ApiKey { get; set; }

    /// <summary>
    /// Gets or sets the payload that should be sent to the analytics ingestion endpoint.
    /// </summary>
    [Parameter]
    public ProductEventPayload? Event { get; set; }

    /// <summary>
    /// Gets or sets a callback invoked after each dispatch attempt.
    /// </summary>
    [Parameter]
    public EventCallback<AnalyticsDispatchResult> OnDispatchCompleted { get; set; }

    [Inject]
    private HttpClient HttpClient { get; set; } = default!;

    [Inject]
    private ILogger<ProductAnalyticsBeacon> Logger { get; set; } = default!;

    /// <summary>
    /// Transmits the provided payload immediately to the configured endpoint.
    /// </summary>
    /// <param name="payload">The analytics event to send.</param>
    /// <param name="cancellationToken">Optional token to cancel the outbound request.</param>
    /// <returns>A <see cref="AnalyticsDispatchResult"/> describing the outcome.</returns>
    public async Task<AnalyticsDispatchResult> TransmitAsync(ProductEventPayload payload, CancellationToken cancellationToken = default)
    {
        // Validation runs before any request is built, so a null payload or blank endpoint throws
        // to the caller instead of becoming a dispatch result.
        ArgumentNullException.ThrowIfNull(payload);

        if (string.IsNullOrWhiteSpace(Endpoint))
        {
            throw new InvalidOperationException("Endpoint must be provided before dispatching analytics events.");
        }

        // The request is disposed with this scope, and the payload is serialised as JSON content.
        using var request = new HttpRequestMessage(HttpMethod.Post, Endpoint)
        {
            Content = JsonContent.Create(payload)
        };

        if (!string.IsNullOrWhiteSpace(ApiKey))
        {
            // Added without header validation; a blank or whitespace key sends no header at all.
            request.Headers.TryAddWithoutValidation("X-Product-Analytics-Key", ApiKey);
        }

        try
        {
            // Any status code comes back here; only transport failures surface as
            // HttpRequestException. Both awaits resume on the renderer's dispatcher, where the
            // callback below must run.
            using var response = await HttpClient.SendAsync(request, cancellationToken);
            var body = await response.Content.ReadAsStringAsync(cancellationToken);
            // The body is kept for failed and successful responses alike, so callers can inspect
            // server messages.
            var result = new AnalyticsDispatchResult(response.IsSuccessStatusCode, response.StatusCode, body);

            if (!response.IsSuccessStatusCode)
            {
                Logger.LogWarning("Analytics dispatch failed with status {StatusCode}: {Body}", response.StatusCode, body);
            }

            // The callback runs before the result is returned, for both success and HTTP failure.
            await NotifyAsync(result).ConfigureAwait(false);
            return result;
        }
        catch (HttpRequestException ex)
        {
            Logger.LogError(ex, "Analytics dispatch failed due to network error.");
            // Network errors are reported as 503 with the exception message as the body, so
            // subscribers get one result shape for every outcome. Cancellation is not caught and
            // propagates.
            var failure = new AnalyticsDispatchResult(false, HttpStatusCode.ServiceUnavailable, ex.Message);
            await NotifyAsync(failure).ConfigureAwait(false);
            return failure;
        }
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"sr-only\" aria-hidden=\"true\"></div>");
    }

    /// <inheritdoc />
    protected override async Task OnParametersSetAsync()
    {
        if (!AutoTransmit || Event is null)
        {
            return;
        }

        // Records compare by value: an equal payload, even a newly created one, is not sent again.
        if (_lastDispatched == Event)
        {
            return;
        }

        await TransmitAsync(Event).ConfigureAwait(false);
        // Set only after the send returns; if TransmitAsync throws, the same event is retried on
        // the next parameter update.
        _lastDispatched = Event;
    }

    private async Task NotifyAsync(AnalyticsDispatchResult result)
    {
        // Skips the callback when no handler is attached, avoiding a needless invocation.
        if (OnDispatchCompleted.HasDelegate)
        {
            await OnDispatchCompleted.InvokeAsync(result).ConfigureAwait(false);
        }
    }
}
