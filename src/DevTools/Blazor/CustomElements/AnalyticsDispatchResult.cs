namespace Jalnovik.DevTools.Blazor.CustomElements;

using System.Net;

/// <summary>
/// Result of dispatching an analytics event
/// </summary>
public sealed record AnalyticsDispatchResult(bool Success, HttpStatusCode StatusCode, string ResponseBody);
