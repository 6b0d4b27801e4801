/*
 * Shows the localized text of the player's current achievement when opened, and starts hidden
 * until Show is called.
 */
using UnityEngine;

public class AchiveDialog : Dialog {
    [SerializeField]
    LocalizedText achiveText;

    public AchiveDialog() {}

    private void Awake() {
        gameObject.SetActive(false);
    }

    public override void Show() {
        // The text is looked up again on every Show, so it always reflects the latest achievement.
        achiveText.text = Localizator.GetTextValue(StaticData.AchiveText[ScoreController.Instance.GetCurrentAchive()]);
        gameObject.SetActive(true);
    }

    public override void Hide() {
        gameObject.SetActive(false);
    }
}
