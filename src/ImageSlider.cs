/*
 * Bar whose fill width scales linearly with a value, where full width matches the value given to
 * SetDefaultValue.
 */
using UnityEngine;

public class ImageSlider : MonoBehaviour {
    public RectTransform backGround;
    public RectTransform fillImage;

    private float mDefaultValue;
    private float mDefaultWidth;


    void Awake() {
        mDefaultWidth = fillImage.sizeDelta.x;
    }

    void Update() {

    }

    public void SetDefaultValue(float value) {
        mDefaultValue = value;
        fillImage.sizeDelta = new Vector2(mDefaultWidth, fillImage.sizeDelta.y);
    }

    public void SetValue(float value) {
        // SetDefaultValue must run first because it sets the divisor: with a full width of 200 and
        // a default of 100, SetValue(25) gives a width of 50.
        float newWidth = value * mDefaultWidth / mDefaultValue;
        fillImage.sizeDelta = new Vector2(newWidth, fillImage.sizeDelta.y);
    }
}
