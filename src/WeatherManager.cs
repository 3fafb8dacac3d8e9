/*
 * Advances a shared day-time value each frame, switching between day and night, counting days and
 * deriving the year and season from that count. When the cycle is on, every DayNightInterface on
 * this object or its children is gathered once, has GetComponent called, and then receives the
 * time each frame. That includes this manager, which uses the time to colour its lights from a
 * gradient chosen by season. Time, the day flag and the day count are read and written through
 * RuntimeValue.
 */
using UnityEngine;
using Text = TMPro.TextMeshProUGUI;
using UnityEngine.Experimental.Rendering.Universal;

public class WeatherManager : MonoBehaviour , DayNightInterface
{
    public bool hasWeather = false;
    public bool hasDayNightCycle = false;

    public Light2D[] lights; // All the children are sun and bgSun

    public Season CurrentSeason;
    public Weather CurrentWeather;

    public FloatValue time;
    public DayNightInterface[] setters;

    public BoolValue isDay;
    /// <summary>
    /// Sets the pace: each frame moves time 2*deltaTime/Daylengh of the way to its target, so
    /// larger values give longer days.
    /// </summary>
    public float Daylengh = 0;
    

    
    public FloatValue numberofDays;
    /// <summary>
    /// Days per year. With 120, a day count of 150 gives year 1 and a year fraction of 30/120 =
    /// 0.25, which selects summer.
    /// </summary>
    public float YearLengh = 0;
    public int currentYear = 0;

    /// <summary>
    /// Fraction of the current year, from 0 up to just below 1; each quarter maps to one season.
    /// </summary>
    private float YearPercentage;

    [Header("Light Gradients")]
    public Gradient Summergradient;
    public Gradient MiddleSeasongradient;
    public Gradient Wintergradient;

    /// <summary>
    /// The season is set once here, and afterwards only when a new day begins in Update.
    /// </summary>
    private void Start()
    {
        SetSeason();
    }

    private void OnEnable()
    {
        if (hasDayNightCycle)
        {
            GetSetters();
        }
    }

    private void SetSeason()
    {
        currentYear = (int)(numberofDays.RuntimeValue / YearLengh);
        YearPercentage = numberofDays.RuntimeValue % YearLengh / YearLengh;

        if(YearPercentage < 0.25)
        {
            ChangeSeason(Season.SPRING);
        }
        else if(YearPercentage < 0.5)
        {
            ChangeSeason(Season.SUMMER);
        }
        else if (YearPercentage < 0.75)
        {
            ChangeSeason(Season.AUTUMN);
        }
        else
        {
            ChangeSeason(Season.WINTER);
        }
    }
    private void GetSetters()
    {
        // GetComponentsInChildren also returns components on this object, so the manager is one of
        // its own setters and its SetParameter runs each frame.
        setters = GetComponentsInChildren<DayNightInterface>();

        foreach(DayNightInterface d in setters)
        {
            d.GetComponent();
        }
    }

    #region ChangeSeason
    public void ChangeSeason(Season seasonType)
    {
        // A request for the current season does nothing, and NONE falls to default, leaving the
        // season unchanged.
        if(seasonType != CurrentSeason)
        {
            switch (seasonType)
            {
                case Season.SPRING:
                    CurrentSeason = Season.SPRING;
                    break;

                case Season.SUMMER:
                    CurrentSeason = Season.SUMMER;
                    break;

                case Season.AUTUMN:
                    CurrentSeason = Season.AUTUMN;
                    break;

                case Season.WINTER:
                    CurrentSeason = Season.WINTER;
                    break;

                default:
                    break;
            }
        }
    }
    #endregion

    #region ChangeWeather
    public void ChangeWeather(Weather weatherType)
    {
        // Repeating the current weather does nothing, and NONE leaves the weather unchanged.
        if(weatherType != CurrentWeather)
        {
            switch (weatherType)
            {
                case Weather.SUNNY:
                    CurrentWeather = Weather.SUNNY;
                    break;

                case Weather.HOTSUN:
                    CurrentWeather = Weather.HOTSUN;
                    break;

                case Weather.RAIN:
                    CurrentWeather = Weather.RAIN;
                    break;

                case Weather.SNOW:
                    CurrentWeather = Weather.SNOW;
                    break;

                case Weather.FOG:
                    CurrentWeather = Weather.FOG;
                    break;

                default:
                    break;
            }
        }
    }
    #endregion

    private void Update()
    {
        // Setters are gathered in OnEnable, or on the first frame with the cycle on.
        if (hasDayNightCycle && setters == null)
        {
            GetSetters();
        }
        // With the cycle off, && stops before setters.Length, so a null array is never read.
        if (hasDayNightCycle && setters.Length > 0)
        {
            Debug.Log("Updated");
            foreach (DayNightInterface d in setters)
            {
                d.SetParameter(time.RuntimeValue);
            }
        }

        // The targets 1.1 and -0.1 lie past the 1 and 0 thresholds, so the eased value crosses
        // them in finite time; easing never reaches its own target.
        if(time.RuntimeValue > 1.0f)
        {
            isDay.RuntimeValue = false;
        }
        else if(time.RuntimeValue < 0)
        {
            isDay.RuntimeValue = true;
            // A day is counted only on the night-to-day switch, and the season is recomputed from
            // the new count.
            numberofDays.RuntimeValue++;
            SetSeason();
        }

        if(isDay.RuntimeValue)
        {
            // Example: time 0.5, deltaTime 0.02, Daylengh 4 gives a step of 0.01, so time moves
            // (1.1-0.5)*0.01 = 0.006 to 0.506.
            time.RuntimeValue = Mathf.Lerp(time.RuntimeValue, 1.1f, 2.0f*Time.deltaTime/Daylengh);
        }
        else if(!isDay.RuntimeValue)
        {
           time.RuntimeValue = Mathf.Lerp(time.RuntimeValue, -0.1f, 2.0f * Time.deltaTime / Daylengh);
        }
    }

    public void SetParameter(float time)
    {
        Debug.Log("Testtt");
        foreach (Light2D light in lights)
        {
            // Summer and winter have their own gradients; spring, autumn and NONE share the
            // middle-season gradient.
            if (CurrentSeason == Season.SUMMER)
            {
                light.color = Summergradient.Evaluate(time);
            }
            else if(CurrentSeason == Season.WINTER)
            {
                light.color = Wintergradient.Evaluate(time);
            }
            else
            {
                light.color = MiddleSeasongradient.Evaluate(time);
            }
        }
    }

    public void GetComponent()
    {
        // Replaces whatever lights were assigned before with every Light2D on this object and its
        // children.
        lights = GetComponentsInChildren<Light2D>();
    }


}
