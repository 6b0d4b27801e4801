/// <summary>
/// The kill achievements follow the kill count: one kill is ONEKILL, four are QUADROKILL.
/// </summary>
public enum AchiveType
{
    NONE,
    ONEKILL,
    DOUBLEKILL,
    TRIPPLEKILL,
    QUADROKILL,
    FATALITY
}
