/// <summary>
/// Three bridge states, numbered 0 to 2 in declared order.
/// </summary>
public enum BridgeState
{
    IntialSteady,
    Rotating,
    Landed
}
