using UnityEngine;
using UnityEngine.UI;

public class SwitchButton : Button {
    public Sprite generalState;
    public Sprite pressedState;

    private bool mState;

    void Awake() {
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
