/// <summary>
/// Pairs a weather with its integer weight for SeasonBean's weighted random pick.
/// </summary>
public class WeatherBean
{
    public Weather weather;
    public int weatherPercent;

    public WeatherBean(Weather weather, int weatherPercent)
    {
        this.weather = weather;
        this.weatherPercent = weatherPercent;
    }
}
