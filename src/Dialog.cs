/*
 * Base dialog that toggles its GameObject and then raises OnShowed or OnHide; subclasses may
 * override both methods.
 */
using UnityEngine;
using UnityEngine.Events;

public class Dialog : MonoBehaviour {
    public event UnityAction OnShowed;
    public event UnityAction OnHide;

    public virtual void Show() {
        gameObject.SetActive(true);
        if (OnShowed != null) {
            OnShowed();
        }
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
        if (OnHide != null) {
            OnHide();
        }
    }
}
