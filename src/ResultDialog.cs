/*
 * Shows a level's result. Start localizes the two fixed labels once. Each Show picks the empty and
 * filled star sprites for the current mode, writes the damage percentage, sets how much of the
 * filled stars is revealed, and then activates the dialog. The share button only forwards to
 * whatever ShareAction a caller has assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ResultDialog : AlertDialog {
    [SerializeField]
    LocalizedText starsLabelText;
    [SerializeField]
    Image starsPerLevelEmpty;
    [SerializeField]
    Image starsPerLevelFilled;
    [SerializeField]
    LocalizedText damageLabel;
    [SerializeField]
    Text damagePerLevel;

    public Action ShareAction;

    public ResultDialog() {}

    private void Start() {
        starsLabelText.text = Localizator.GetTextValue(starsLabelText.key);
        damageLabel.text = Localizator.GetTextValue(damageLabel.key);
    }

    public override void Show() {
        starsPerLevelEmpty.sprite = StaticData.StarsPerLevelImage[StaticData.playerData.currentLevel];
        starsPerLevelFilled.sprite = StaticData.StarsPerLevelImageFilled[StaticData.playerData.currentLevel];
        damagePerLevel.text = ScoreController.Instance.GetResultDamageInPercent() + "%";
        // The fill is the share per star times the reward earned. For example, TWO_PEOPLE with
        // reward 3 gives 0.25 * 3 = 0.75, and Image clamps any result above 1.
        starsPerLevelFilled.fillAmount = CalculateFillPart(StaticData.playerData.currentLevel) * StaticData.playerData.rewardForLevel;
        gameObject.SetActive(true);
    }

    public override void Hide() {
        gameObject.SetActive(false);
    }

    public void OnShareButtonClick() {
        // Nothing happens when no ShareAction is assigned.
        if (ShareAction != null) {
            ShareAction();
        }
    }

    private float CalculateFillPart(GameMode mode) {
        switch (mode) {
            case GameMode.ONE_MAN:
                return 0.33f;
            case GameMode.TWO_PEOPLE:
                return 0.25f;
            case GameMode.THREE_PEOPLE:
                return 0.2f;
            case GameMode.FOUR_PEOPLE:
                return 0.2f;
            default:
                return 1.0f;
        }
    }
}
