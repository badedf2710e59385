using System;
using System.Text.Json;
using System.Threading.Tasks;
using Jalnovik.Blazor.CustomElements;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;

namespace Jalnovik.DevTools.Blazor.CustomElements;

/// <summary>
/// Normalises analytics payloads and exposes them for ingestion pipelines.
/// </summary>
[BlazorCustomElement("product-event-recorder")]
public class ProductEventRecorder : ComponentBase
{
    /// <summary>
    /// Last fingerprint of name, user and normalised JSON; identical inputs do not record again.
    /// </summary>
    private string? _lastFingerprint;

    /// <summary>
    /// Gets or sets the event identifier recorded in the payload.
    /// </summary>
    [Parameter]
    public string EventName { get; set; } = "product-event";

    /// <summary>
    /// Gets or sets the identifier of the user the event belongs to.
    /// </summary>
    [Parameter]
    public string? UserId { get; set; }

    /// <summary>
    /// Gets or sets the raw JSON payload that provides event properties.
    /// </summary>
    [Parameter]
    public string PayloadJson { get; set; } = "{}";

    /// <summary>
    /// Gets or sets whether the component should automatically record new events when parameters change.
    /// </summary>
    [Parameter]
    public bool AutoRecord { get; set; } = true;

    /// <summary>
    /// Gets or sets the callback invoked when an event has been normalised and ready for delivery.
    /// </summary>
    [Parameter]
    public EventCallback<ProductEventPayload> OnRecorded { get; set; }

    [Inject]
    private ILogger<ProductEventRecorder> Logger { get; set; } = default!;

    /// <summary>
    /// Records the current event immediately and invokes <see cref="OnRecorded"/> if provided.
    /// </summary>
    /// <returns>The normalised payload ready for transmission.</returns>
    public async Task<ProductEventPayload> RecordAsync()
    {
        // Each call stamps a fresh UTC timestamp, so the timestamp is not part of the fingerprint.
        var payload = CreatePayload();
        // A missing user id is logged as "anonymous" but stays null in the payload.
        Logger.LogInformation("Recorded product event {EventName} for {UserId}", payload.EventName, payload.UserId ?? "anonymous");

        if (OnRecorded.HasDelegate)
        {
            await OnRecorded.InvokeAsync(payload).ConfigureAwait(false);
        }

        return payload;
    }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"sr-only\" aria-hidden=\"true\"></div>");
    }

    /// <inheritdoc />
    protected override async Task OnParametersSetAsync()
    {
        if (!AutoRecord)
        {
            return;
        }

        // Invalid PayloadJson makes this throw ArgumentException out of the parameter update.
        var fingerprint = BuildFingerprint();

        if (fingerprint == _lastFingerprint)
        {
            return;
        }

        // Stored before recording, so a failing OnRecorded handler does not cause the same event
        // to be recorded again.
        _lastFingerprint = fingerprint;
        await RecordAsync().ConfigureAwait(false);
    }

    private string BuildFingerprint()
    {
        var normalised = NormalizeJson(PayloadJson);
        // Because the JSON is re-serialised first, whitespace differences such as "{ }" and "{}"
        // give the same fingerprint.
        return FormattableString.Invariant($"{EventName}|{UserId ?? string.Empty}|{normalised}");
    }

    private ProductEventPayload CreatePayload()
    {
        var normalisedJson = NormalizeJson(PayloadJson);
        return new ProductEventPayload(EventName, UserId, DateTimeOffset.UtcNow, normalisedJson);
    }

    private static string NormalizeJson(string? json)
    {
        // Null, empty or whitespace input becomes an empty object rather than a parse error.
        if (string.IsNullOrWhiteSpace(json))
        {
            return "{}";
        }

        try
        {
            using var document = JsonDocument.Parse(json);
            // Re-serialising the root strips formatting, so equivalent layouts compare equal.
            return JsonSerializer.Serialize(document.RootElement);
        }
        catch (JsonException ex)
        {
            // The parse error is wrapped so callers see an argument error naming the JSON input.
            throw new ArgumentException("PayloadJson must contain valid JSON.", nameof(json), ex);
        }
    }
}
