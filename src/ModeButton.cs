/*
 * Mode selection button that shows its mode's cost from StaticData, refreshed on Awake or by
 * UpdateState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeButton : MonoBehaviour {
    public GameMode mode;
    [SerializeField]
    private GameObject costField;
    [SerializeField]
    private Text costValue;


    void Awake() {
        UpdateState();
    }

    public void UpdateState() {
        costValue.text = StaticData.GameModeCost[mode].ToString();
        // The cost field is visible only while the mode is locked.
        if (!LevelController.IsModeAvailable(mode)) {
            costField.SetActive(true);
        } else {
            costField.SetActive(false);
        }
    }
}
