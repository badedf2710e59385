// Stand-in for the remote analytics ingestion server that ProductAnalyticsBeacon posts to, which
// can't be had here. It checks the X-Product-Analytics-Key header against its setting, logs the
// event it took and answers 202. Address (Urls) and key (AnalyticsEndpoint:ApiKey) are settings.
using System.Text.Json;

var app = WebApplication.CreateBuilder(args).Build();
var apiKey = app.Configuration["AnalyticsEndpoint:ApiKey"];

app.MapPost("/events", (HttpRequest request, JsonElement analyticsEvent, ILogger<Program> logger) =>
{
    if (string.IsNullOrEmpty(apiKey) || request.Headers["X-Product-Analytics-Key"] != apiKey)
    {
        return Results.Unauthorized();
    }

    if (!analyticsEvent.TryGetProperty("eventName", out var eventName)
        || eventName.ValueKind != JsonValueKind.String || string.IsNullOrWhiteSpace(eventName.GetString()))
    {
        return Results.BadRequest(new { error = "eventName is required." });
    }

    logger.LogInformation("Took analytics event {Event}", analyticsEvent.GetRawText());
    return Results.Accepted(value: new { accepted = eventName.GetString() });
});

app.Run();
