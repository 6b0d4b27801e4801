/// <summary>
/// The index of StaticData.availableModes; GameController.SetMode keeps passengers 0 through
/// (int)mode.
/// </summary>
public enum GameMode
{
    ONE_MAN,
    TWO_PEOPLE,
    THREE_PEOPLE,
    FOUR_PEOPLE
}
