/// <summary>
/// Two language values: RUS is 0 and ENG is 1 when cast.
/// </summary>
public enum Language
{
    RUS,
    ENG
}
