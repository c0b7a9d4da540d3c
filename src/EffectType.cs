/// <summary>
/// The effects ButtonEffects can play on a button.
/// </summary>
public enum EffectType
{
    Shake,
    Rotate,
    Scale
}
