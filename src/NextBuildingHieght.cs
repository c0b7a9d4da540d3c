/// <summary>
/// Height of the next building compared with the current one; normal is another name for equal.
/// </summary>
public enum NextBuildingHieght
{
    equal,
    tall,
    small,
    normal = equal
}
