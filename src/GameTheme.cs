/// <summary>
/// Two game themes; Day is 0, so it is the default.
/// </summary>
public enum GameTheme
{
    Day,
    Night
}
