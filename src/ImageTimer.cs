/*
 * Countdown coroutine that ticks every _define.timeStep seconds, showing the remaining count as
 * text and as an image fill, and then calls TimeOut. Run restarts from the full time; Stop cancels
 * without calling TimeOut.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ImageTimer : MonoBehaviour {
    [SerializeField]
    private Image timerImage;
    [SerializeField]
    private Text timerText;
    [SerializeField]
    private int time;

    public Action TimeOut;
    private bool isWorking;

    private WaitForSeconds mWaitForSeconds;

    public void Run() {
        isWorking = true;
        mWaitForSeconds = new WaitForSeconds(_define.timeStep);
        StopAllCoroutines();
        StartCoroutine(Process());
    }

    public void Stop() {
        isWorking = false;
        StopAllCoroutines();
    }

    void OutOfTime() {
        isWorking = false;
        if (TimeOut != null) {
            TimeOut();
        }
    }

    IEnumerator Process() {
        int _count = time;
        while (true) {
            if (_count == 0) {
                OutOfTime();
                break;
            }

            // The decrement comes before display: with time 5 it shows 4 down to 0, with fills
            // from 0.8 to 0, and times out after five waits; time 0 times out at once.
            timerText.text = (--_count).ToString();
            timerImage.fillAmount = (float)_count / time;

            yield return mWaitForSeconds;
        }
    }
}
