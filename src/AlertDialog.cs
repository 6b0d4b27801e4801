/*
 * Dialog with a localized message and two optional actions, which the OK and cancel click handlers
 * run only when assigned.
 */
using UnityEngine;
using System;

public class AlertDialog : Dialog {
    [SerializeField]
    private LocalizedText selfText;

    public Action OkAction;
    public Action CancelAction;

    public void SetText(string text) {
        selfText.text = text;
    }

    public void OnOkClick() {
        if (OkAction != null) {
            OkAction();
        }
    }

    public void OnCancelClick() {
        if (CancelAction != null) {
            CancelAction();
        }
    }
}
