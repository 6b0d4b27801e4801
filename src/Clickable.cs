/*
 * When the Button on this same GameObject is clicked, plays the "click" sound and logs an
 * analytics event named after the GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Clickable : MonoBehaviour 
{	
	void Start ()
	{
		GetComponent<Button>().onClick.AddListener(HandleClick);
	}

	void HandleClick()
	{
		Sounder.Play("click");
		Analytics.LogEvent(this.gameObject.name, null);
	}
}
