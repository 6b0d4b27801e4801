using UnityEngine;

/// <summary>
/// One crash: the jolt's direction and strength, the car's speed and the side of the car hit.
/// </summary>
public struct HitInfo
{
    public Vector3 dir;
    public float strength;
    public float speed;
    public AutoPartType autoPart;
}
