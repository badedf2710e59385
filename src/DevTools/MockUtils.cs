/*
 * Test helpers that simulate a slow asynchronous operation through a cancellable delay, and a
 * failing one.
 */
namespace Jalnovik.DevTools;

public static class MockUtils
{
    public static async Task MockLongRunningTaskAsync(int delayInMillisecond = 3000, CancellationToken cancellationToken = default)
    {
        await Task.Delay(delayInMillisecond, cancellationToken)
                  .ConfigureAwait(continueOnCapturedContext: false);
    }

    /// <summary>
    /// The method is not async, so the exception is thrown at the call itself instead of inside a
    /// returned Task.
    /// </summary>
    public static Task MockErrorTaskAsync(string callerName)
    {
        throw new ApplicationException($"This is a simulated throw exception by {callerName}");
    }
}
