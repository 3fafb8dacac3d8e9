/*
 * xUnit tests play the engine's part with SendMessage and check WeatherManager's clock, calendar,
 * lights and weather, and IceTile's effect on a walker. Manager gives each test a WeatherManager
 * with fresh FloatValue and BoolValue holders, a one-unit day, an eight-day year and a 0.1 frame
 * time. Lights and gradients are added only by the test that checks them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// Does not set hasDayNightCycle or any gradient, so callers that need lights must set them.
    /// Time.deltaTime is static and keeps 0.1 after the test ends.
    /// </summary>
    private static WeatherManager Manager(GameObject sky, float time, bool isDay, float days)
    {
        WeatherManager manager = sky.AddComponent<WeatherManager>();
        manager.time = new FloatValue { RuntimeValue = time };
        manager.isDay = new BoolValue { RuntimeValue = isDay };
        manager.numberofDays = new FloatValue { RuntimeValue = days };
        manager.Daylengh = 1;
        manager.YearLengh = 8;
        Time.deltaTime = 0.1f;
        return manager;
    }

    [Fact]
    public void ClockMovesTowardDayOrNightEndAndFlips()
    {
        GameObject sky = new GameObject();
        WeatherManager manager = Manager(sky, 0.5f, true, 0);
        sky.SendMessage("Update");
        // From 0.5 during the day, one Update is expected to move time to 0.62; precision 4
        // compares to four decimal places.
        Assert.Equal(0.62f, manager.time.RuntimeValue, 4);

        manager.time.RuntimeValue = 1.05f;
        sky.SendMessage("Update");
        Assert.False(manager.isDay.RuntimeValue);
        // Past the day's end at 1.05, the clock is expected to flip to night with time 0.82.
        Assert.Equal(0.82f, manager.time.RuntimeValue, 4);

        manager.time.RuntimeValue = -0.05f;
        sky.SendMessage("Update");
        Assert.True(manager.isDay.RuntimeValue);
        // Below zero at night, it is expected to flip back to day with time 0.18.
        Assert.Equal(0.18f, manager.time.RuntimeValue, 4);
    }

    [Fact]
    public void SeasonFollowsDayOfYear()
    {
        // With an eight-day year, day 1 is expected to be spring, day 2 summer, day 4 autumn and
        // day 6 winter, and day 9 wraps round to spring.
        foreach ((float days, Season season) in new[] {
            (1f, Season.SPRING), (2f, Season.SUMMER), (4f, Season.AUTUMN), (6f, Season.WINTER), (9f, Season.SPRING) })
        {
            GameObject sky = new GameObject();
            WeatherManager manager = Manager(sky, 0.5f, true, days);
            sky.SendMessage("Start");
            Assert.Equal(season, manager.CurrentSeason);
            // Only day 9, past the eight-day year, is expected to count as year 1.
            Assert.Equal(days > 8 ? 1 : 0, manager.currentYear);
        }

        GameObject night = new GameObject();
        // Night with time below zero: one Update is expected to start a new day, raising the count
        // from 1 to 2 and so moving the season from spring to summer.
        WeatherManager counting = Manager(night, -0.05f, false, 1);
        night.SendMessage("Start");
        night.SendMessage("Update");
        Assert.Equal(2, counting.numberofDays.RuntimeValue);
        Assert.Equal(Season.SUMMER, counting.CurrentSeason);
        // NONE is expected to leave the current season in place.
        counting.ChangeSeason(Season.NONE);
        Assert.Equal(Season.SUMMER, counting.CurrentSeason);
    }

    /// <summary>
    /// Black at time 0 and the given colour at time 1, so Evaluate(0.5) gives half of it: red (1,
    /// 0, 0) becomes (0.5, 0, 0).
    /// </summary>
    private static Gradient Gradient(Color day) => new Gradient
    {
        colorKeys = new[] { new GradientColorKey(new Color(0, 0, 0), 0), new GradientColorKey(day, 1) }
    };

    [Fact]
    public void LightsTakeTheSeasonsGradient()
    {
        GameObject sky = new GameObject(), sun = new GameObject(), bgSun = new GameObject();
        sky.children.Add(sun);
        sky.children.Add(bgSun);
        sun.AddComponent<Light2D>();
        bgSun.AddComponent<Light2D>();
        WeatherManager manager = Manager(sky, 0.5f, true, 0);
        manager.hasDayNightCycle = true;
        manager.Summergradient = Gradient(new Color(1, 0, 0));
        manager.Wintergradient = Gradient(new Color(0, 0, 1));
        manager.MiddleSeasongradient = Gradient(new Color(0, 1, 0));
        sky.SendMessage("OnEnable");
        // After OnEnable with the cycle on, the manager is expected to list itself as the only
        // setter.
        Assert.Equal(new DayNightInterface[] { manager }, manager.setters);

        // Autumn is expected to use MiddleSeasongradient, so its colour is half green.
        foreach ((Season season, Color color) in new[] {
            (Season.SUMMER, new Color(0.5f, 0, 0)), (Season.WINTER, new Color(0, 0, 0.5f)),
            (Season.AUTUMN, new Color(0, 0.5f, 0)) })
        {
            manager.ChangeSeason(season);
            // Time is reset on each pass so that every season is checked at the same 0.5 point of
            // its gradient.
            manager.time.RuntimeValue = 0.5f;
            sky.SendMessage("Update");
            // The walk finds no Light2D on sky itself, then the sun's and bgSun's lights in that
            // order, and both must carry the same colour.
            Assert.Equal(new[] { color, color }, sky.GetComponentsInChildren<Light2D>().Select(l => l.color));
        }

        GameObject late = new GameObject();
        WeatherManager lateManager = Manager(late, 0.5f, true, 0);
        late.SendMessage("OnEnable");
        // The cycle is switched on only after OnEnable, yet the next Update is still expected to
        // register the manager as the setter.
        lateManager.hasDayNightCycle = true;
        late.SendMessage("Update");
        Assert.Equal(new DayNightInterface[] { lateManager }, lateManager.setters);
    }

    [Fact]
    public void NoneLeavesTheWeather()
    {
        // No time or day holders are set, so only ChangeWeather is exercised.
        WeatherManager manager = new GameObject().AddComponent<WeatherManager>();
        manager.ChangeWeather(Weather.RAIN);
        Assert.Equal(Weather.RAIN, manager.CurrentWeather);
        manager.ChangeWeather(Weather.NONE);
        Assert.Equal(Weather.RAIN, manager.CurrentWeather);
    }

    [Fact]
    public void IceSlidesThePlayerAndStopsItAtTheEdge()
    {
        GameObject ice = new GameObject();
        ice.AddComponent<IceTile>();
        ice.SendMessage("Start");
        // The Enemy walker is expected to be ignored by the ice: its state stays idle and its x
        // velocity stays 2.
        foreach (string tag in new[] { "Player", "Enemy" })
        {
            GameObject walker = new GameObject { tag = tag };
            PlayerController controller = walker.AddComponent<PlayerController>();
            Rigidbody2D body = walker.AddComponent<Rigidbody2D>();
            body.velocity = new Vector3(2, 0, 0);
            Collider2D collider = walker.AddComponent<Collider2D>();
            bool player = tag == "Player";

            // The collider is the single argument passed to the trigger handlers, and its
            // attachedRigidbody is the body on the same walker.
            ice.SendMessage("OnTriggerEnter2D", collider);
            Assert.Equal(player ? PlayerState.sliding : PlayerState.idle, controller.currentState);
            ice.SendMessage("OnTriggerExit2D", collider);
            Assert.Equal(player ? PlayerState.walk : PlayerState.idle, controller.currentState);
            // Leaving the ice is expected to set the player walking and zero its x velocity.
            Assert.Equal(player ? 0 : 2, body.velocity.x);
        }
    }
}
