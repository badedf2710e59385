/*
 * Sample weather record keyed by a Guid, whose Fahrenheit value is computed from Celsius on every
 * read.
 */
namespace Jalnovik.DevTools;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

[DebuggerDisplay("Id={WeatherForecastId}, Date={Date}, TemperatureC={TemperatureC}, TemperatureF={TemperatureF}, Summary={Summary}")]
public record MockWeatherForecast
{
    [Key]
    public Guid WeatherForecastId { get; set; }
    public DateTime Date { get; set; }
    public int TemperatureC { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// The result is truncated toward zero: for 20, 20 / 0.5556 ≈ 35.997 casts to 35, giving 67.
    /// </summary>
    public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);
}
