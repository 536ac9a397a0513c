/*
 * Holds a season together with its weighted weather pool and draws one weather at random.
 */
using System.Linq;
using System.Collections.Generic;

public class SeasonBean
{
    public Season season;
    public List<WeatherBean> weatherPool;

    public SeasonBean(Season season, List<WeatherBean> weatherPool)
    {
        this.season = season;
        this.weatherPool = weatherPool;
    }

    public Weather GetWeather()
    {
        // Each entry is repeated weatherPercent times, e.g. Sun 70 and Rain 30 give 100 slots, so
        // Sun comes up with a chance of 70/100. A negative weight makes Enumerable.Repeat throw,
        // and an empty expanded list makes the indexing throw.
        var weatherPool = this.weatherPool.Aggregate(new List<WeatherBean>(), (list, x) =>
        {
            var repeatedWeather = Enumerable.Repeat(x, x.weatherPercent);
            list.AddRange(repeatedWeather);

            return list;
        });

        // The int overload of Range excludes its upper bound, so the index always falls inside the
        // list.
        var randomIndex = UnityEngine.Random.Range(0, weatherPool.Count);
        return weatherPool[randomIndex].weather;
    }
}
