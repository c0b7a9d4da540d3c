/// <summary>
/// Five character states; Idle is 0, so it is the default.
/// </summary>
public enum CharacterState
{
    Idle,
    WalkingtostartPoint,
    WalkingtoNextBuilding,
    WalkingtoNextStartPoint,
    dead
}
