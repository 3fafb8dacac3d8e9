// Does Unity's part: builds a small scene in code and sends the scripts the engine's messages.
using System;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

GameObject sky = new GameObject();
WeatherManager manager = sky.AddComponent<WeatherManager>();
GameObject sun = new GameObject(), bgSun = new GameObject();
sun.AddComponent<Light2D>();
bgSun.AddComponent<Light2D>();
// Listing both lights in sky.children puts them under the sky in the hierarchy that
// GetComponentsInChildren walks, after the sky's own components.
sky.children.Add(sun);
sky.children.Add(bgSun);
manager.hasDayNightCycle = true;
manager.time = new FloatValue { RuntimeValue = 0.5f };
manager.isDay = new BoolValue { RuntimeValue = true };
manager.numberofDays = new FloatValue();
manager.YearLengh = 8;
manager.Daylengh = 1;
manager.Summergradient = Gradient(new Color(0.2f, 0.1f, 0), new Color(1, 0.9f, 0.5f));
manager.MiddleSeasongradient = Gradient(new Color(0.1f, 0.1f, 0.2f), new Color(0.8f, 0.8f, 0.7f));
manager.Wintergradient = Gradient(new Color(0, 0, 0.3f), new Color(0.6f, 0.7f, 1));

// OnEnable, then Start, then one Update per frame is the order the engine uses; each message
// reaches every component on sky, which here is only the WeatherManager.
sky.SendMessage("OnEnable");
sky.SendMessage("Start");
// Any read of Time.deltaTime from here on gives 0.1.
Time.deltaTime = 0.1f;
float day = manager.numberofDays.RuntimeValue;
for (int frame = 0; frame < 200; frame++)
{
    // Taken before Update, so a day change made by the previous frame's Update is caught and
    // printed one frame later, with the count as it stands after this frame.
    bool dawn = manager.numberofDays.RuntimeValue != day;
    sky.SendMessage("Update");
    if (dawn)
    {
        day = manager.numberofDays.RuntimeValue;
        Console.WriteLine($"day {day}: {manager.CurrentSeason}, sun {manager.lights[0].color}");
    }
}
manager.ChangeWeather(Weather.SNOW);
Console.WriteLine($"weather: {manager.CurrentWeather}");

GameObject ice = new GameObject();
ice.AddComponent<IceTile>();
// The tag matters: the tests expect a walker tagged Enemy to stay idle on the ice.
GameObject player = new GameObject { tag = "Player" };
PlayerController controller = player.AddComponent<PlayerController>();
Rigidbody2D body = player.AddComponent<Rigidbody2D>();
body.velocity = new Vector3(2, 0, 0);
Collider2D collider = player.AddComponent<Collider2D>();
ice.SendMessage("Start");
ice.SendMessage("OnTriggerEnter2D", collider);
Console.WriteLine($"on ice: {controller.currentState}");
ice.SendMessage("OnTriggerExit2D", collider);
Console.WriteLine($"off ice: {controller.currentState}, velocity {body.velocity}");

// Two keys, night at time 0 and day at time 1, so Evaluate(0.5) gives the midpoint of the two
// colours.
static Gradient Gradient(Color night, Color day) => new Gradient
{
    colorKeys = new[] { new GradientColorKey(night, 0), new GradientColorKey(day, 1) }
};
