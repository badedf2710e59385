/*
 * Builds and runs the example app: MudBlazor services, a scoped HttpClient, interactive server
 * components, and a custom element for each BlazorCustomElement-marked type in MudAlertBanner's
 * assembly.
 */
using Jalnovik.Blazor.CustomElements;
using Jalnovik.DevTools.Blazor.CustomElements;
using Jalnovik.DevTools.Example.Components;
using MudBlazor.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddMudServices();
// ProductAnalyticsBeacon posts through the injected HttpClient.
builder.Services.AddScoped(_ => new HttpClient());
builder.Services.AddRazorComponents()
    .AddInteractiveServerComponents(options =>
        options.RootComponents.RegisterBlazorCustomElements(typeof(MudAlertBanner).Assembly));

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode();

app.Run();
