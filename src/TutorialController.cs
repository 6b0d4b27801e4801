/*
 * Runs a tutorial countdown. Run starts CountDown, which shows counterValue down to 1 on the
 * label, then the localized tutorial text, then hides the label, shows the animated arrow and
 * fires OnEnded. While running, the first hit reported by HitController's OnHitted hides the
 * arrow. Each step waits _define.timeStep seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialController : MonoBehaviour 
{
	private static TutorialController _instance;

	public Action OnEnded;
	public Action OnSkipped;

	[SerializeField] private Animator arrow;
	[SerializeField] private LocalizedText counterLabel;
	[SerializeField] private int counterValue;

	private WaitForSeconds mWaitForSeconds;

	bool mRunning;

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}

		mWaitForSeconds = new WaitForSeconds(_define.timeStep);
	}

	public static TutorialController GetInstance()
	{
		return _instance;
	}

	public void Run()
	{
		StopAllCoroutines();
		StartCoroutine(CountDown());
		mRunning = true;
	}

	void OnEnable()
	{
		// Pairs with OnDisable so the handler isn't left attached. HitController's instance must
		// already exist when this object is enabled.
		HitController.GetInstance().OnHitted += DetectHit;
	}

	void OnDisable()
	{
		HitController.GetInstance().OnHitted -= DetectHit;
	}

	/// <summary>
	/// Only the first hit after Run hides the arrow; clearing mRunning ignores later hits.
	/// </summary>
	void DetectHit(HitInfo info)
	{
		if (mRunning)
		{
			mRunning = false;
			arrow.enabled = false;
			arrow.gameObject.SetActive(false);
		}
	}

	private void Stop()
	{
		counterLabel.gameObject.SetActive(false);
		arrow.gameObject.SetActive(true);
		arrow.enabled = true;

		if (OnEnded != null)
			OnEnded();
	}

	private IEnumerator CountDown()
	{
		counterLabel.gameObject.SetActive(true);
		int _count = counterValue;

		while (true)
		{
			// Example: with counterValue 3 the label shows 3, 2 and 1, then the tutorial text at
			// 0, and Stop runs at -1 after four waits.
			if (_count < 0)
			{
				Stop();
				break;
			}
			else if (_count > 0)
			{
				counterLabel.text = _count.ToString();
			}
			else
			{
				counterLabel.text = Localizator.GetTextValue(_define.tutorialText);
			}

			_count--;

			yield return mWaitForSeconds;
		}
	}
}
