/*
 * Alert dialog with a countdown: Show starts the timer, whose timeout runs CancelAction, and Hide
 * stops it.
 */
using UnityEngine;
public class AdDialog : AlertDialog {
    [SerializeField]
    private ImageTimer timer;

    public override void Show() {
        gameObject.SetActive(true);
        timer.TimeOut = CancelAction;
        timer.Run();
    }
    public override void Hide() {
        timer.Stop();
        gameObject.SetActive(false);
    }
}
