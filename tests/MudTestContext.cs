using Bunit;
using MudBlazor.Services;

namespace Jalnovik.DevTools.Tests;

/// <summary>
/// A bUnit context with MudBlazor's services, whose JS calls are answered loosely.
/// </summary>
public abstract class MudTestContext : BunitContext, IAsyncLifetime
{
    protected MudTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
    }

    public Task InitializeAsync() => Task.CompletedTask;

    // MudBlazor's services are only async-disposable.
    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();
}
