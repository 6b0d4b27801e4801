/// <summary>
/// Passenger body parts. Scenes assigns them by index, from Spine (0) to RightLeg (5).
/// </summary>
public enum PartType
{
    SPINE,
    HEAD,
    LEFT_ARM,
    RIGHT_ARM,
    LEFT_LEG,
    RIGHT_LEG
}
