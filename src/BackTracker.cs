/*
 * Releasing Escape raises the static OnBackClick event, then sends an OnBackClick message to this
 * GameObject's scripts.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackTracker : MonoBehaviour 
{	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (OnBackClick != null)
				OnBackClick();

			SendMessage("OnBackClick");
		}
	}

	public static event UnityAction OnBackClick;
}
