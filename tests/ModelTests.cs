/*
 * Checks the sample models with plain xUnit: the mock task helpers, the Fahrenheit conversion, and
 * the annotated model's DataAnnotations rules, run through Validator.
 */
using System.ComponentModel.DataAnnotations;
using Jalnovik.Blazor.DynamicForm.Models;

namespace Jalnovik.DevTools.Tests;

public class ModelTests
{
    [Fact]
    public async Task MockUtilsDelayCancelsAndErrorThrowsAtOnce()
    {
        using var cancellation = new CancellationTokenSource(50);
        // A 50 ms timeout cancels the minute-long delay long before it ends.
        await Assert.ThrowsAsync<TaskCanceledException>(() => MockUtils.MockLongRunningTaskAsync(60_000, cancellation.Token));

        // The error helper throws before it returns any task, so Assert.Throws catches it
        // synchronously.
        var error = Assert.Throws<ApplicationException>(() => { _ = MockUtils.MockErrorTaskAsync("test"); });
        Assert.Contains("test", error.Message);
    }

    [Fact]
    public void WeatherForecastConvertsToFahrenheit()
    {
        // The expected value is 67, one below the exact 68, so any change to the formula shows up
        // here.
        Assert.Equal(67, new MockWeatherForecast { TemperatureC = 20 }.TemperatureF);
    }

    [Fact]
    public void AnnotatedSampleModelRules()
    {
        var model = new DynamicFormSampleModelAnnotation();
        Assert.Equal(["First name is required.", "Last name is required.", "Email address is required.", "Country is required."], Validate(model));

        // with works because the model is a record, and each step keeps its earlier values.
        model = model with { FirstName = "Al", LastName = "B", Email = "nope", Country = "TH", Age = 131 };
        Assert.Equal(
            ["Last name must be at least 2 characters and 100 characters or less.", "Please enter a valid email address.", "Age must be between 0 and 130."],
            Validate(model));

        Assert.Empty(Validate(model with { LastName = "Bo", Email = "a@b.co", Age = 0 }));
        Assert.Equal(string.Empty, new DynamicFormSampleModel().LastName);
    }

    private static string[] Validate(object model)
    {
        var results = new List<ValidationResult>();
        // validateAllProperties is true, so rules beyond Required, such as ranges and lengths, are
        // checked too.
        Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
        return results.Select(r => r.ErrorMessage!).ToArray();
    }
}
