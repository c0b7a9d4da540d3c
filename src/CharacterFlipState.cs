/// <summary>
/// Two flip states; NotFlipped is 0, so it is the default.
/// </summary>
public enum CharacterFlipState
{
    NotFlipped,
    Flipped
}
