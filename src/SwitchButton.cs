/*
 * Button that shows one of two sprites according to the pressed flag passed to SwitchState, and
 * starts unpressed after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchButton : Button {
    public Sprite generalState;
    public Sprite pressedState;

    private bool mState;

    protected override void Awake() {
        base.Awake();
        SwitchState(false);
    }

    public void SwitchState(bool isPressed) {
        mState = isPressed;
        if (mState) {
            image.sprite = pressedState;
        } else {
            image.sprite = generalState;
        }
    }	
}
