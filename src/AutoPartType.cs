/// <summary>
/// The side of the car that a crash hit, as HitInfo.autoPart records it.
/// </summary>
public enum AutoPartType
{
    FRONT,
    BACK,
    LEFT,
    RIGHT
}
