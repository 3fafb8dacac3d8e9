/// <summary>
/// Named states for seasons, weather, player and enemy behaviour; NONE marks an unset season or
/// weather.
/// </summary>
public enum Season
{
    NONE,
    SPRING,
    SUMMER,
    AUTUMN,
    WINTER
}

public enum Weather
{
    NONE,
    SUNNY,
    HOTSUN,
    FOG,
    RAIN,
    SNOW
}

public enum PlayerState
{
    idle,
    walk,
    attack,
    sliding,
    interact
}

public enum EnemyState
{
    idle,
    walk,
    attack,
    stagger
}
