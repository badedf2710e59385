/*
 * Describes one product event for JSON transport, with the positional properties redeclared so
 * each one serializes under a camelCase name.
 */
namespace Jalnovik.DevTools.Blazor.CustomElements;

using System.Text.Json.Serialization;

/// <summary>
/// Payload describing a product event
/// </summary>
public sealed record ProductEventPayload(string EventName, string UserId, DateTimeOffset OccurredAt, string PayloadJson)
{
    [JsonPropertyName("eventName")]
    public string EventName { get; init; } = EventName;

    [JsonPropertyName("userId")]
    public string UserId { get; init; } = UserId;

    [JsonPropertyName("occurredAt")]
    public DateTimeOffset OccurredAt { get; init; } = OccurredAt;

    /// <summary>
    /// Serialized as a JSON string, so any nested JSON appears escaped rather than as an object.
    /// </summary>
    [JsonPropertyName("payload")]
    public string PayloadJson { get; init; } = PayloadJson;
}
