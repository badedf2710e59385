/*
 * Renders DynamicObjectForm over a MockMudBlazorInputs model and checks its tabs, bound values,
 * write-back and DataAnnotations validation. xUnit creates a class instance per test, so each test
 * edits its own model.
 */
using Bunit;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.DevTools.Tests;

public class FormTests : MudTestContext
{
    private readonly MockMudBlazorInputs _model = new();

    [Fact]
    public void RendersTabsBoundToTheModel()
    {
        var cut = Render<DynamicObjectForm>(ps => ps.Add(p => p.Model, _model));

        Assert.Equal(["Basic Inputs", "Selection Controls", "Grouped Nesting"], cut.FindAll(".mud-tab").Select(t => t.TextContent.Trim()));
        Assert.Equal("Test", cut.Find(".mud-alert").TextContent.Trim());
        Assert.Equal("5", cut.Find("input[type=range]").GetAttribute("value"));
        // Changing the inner InputText runs Bind's Changed callback, which writes the value back
        // to the model property.
        cut.Find(".mud-field input").Change("typed");
        Assert.Equal("typed", _model.BasicInputs.MudField);

        cut.FindAll(".mud-tab")[1].Click();
        // Tab content renders only after the click is processed, hence WaitForAssertion.
        cut.WaitForAssertion(() => Assert.Equal(["Option A", "Option B", "Option C"], cut.FindAll(".mud-radio").Select(r => r.TextContent.Trim())));
        Assert.True(cut.FindAll(".mud-radio input")[1].HasAttribute("checked"));
        Assert.Equal("Option C", cut.Find(".mud-select input").GetAttribute("value"));

        cut.FindAll(".mud-tab")[2].Click();
        cut.WaitForAssertion(() => Assert.Contains("Level 3 Section", cut.Find(".mud-paper:not(.mud-tabs-tabbar) .mud-paper").TextContent));
    }

    [Fact]
    public void ClearingARequiredFieldShowsItsError()
    {
        var cut = Render<DynamicObjectForm>(ps => ps.Add(p => p.Model, _model));

        cut.Find(".mud-field input").Change("");

        // This message shows because Bind passed InputText a ValueExpression, which ties the input
        // to the EditContext's field.
        Assert.Equal("The MudField field is required.", cut.Find(".validation-message").TextContent);
    }
}
