using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneController : MonoBehaviour 
{	
	[SerializeField] private bool clearSettings;

	void Awake()
	{
		// Wipes all PlayerPrefs before StaticData.Init reads them, so the run starts from a fresh
		// profile.
		if (clearSettings)
		{
			ClearSettings();
		}

		StaticData.Init();
		Localizator.activeLanguage = Application.systemLanguage == SystemLanguage.Russian ? Language.RUS : Language.ENG;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Kept alive so OnApplicationQuit still saves data after the next scene replaces this one.
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () 
	{
		// Loads the scene after this one in build order.
		int _nextScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(_nextScene + 1);
	}

	void ClearSettings()
	{
		PlayerPrefs.DeleteAll();
	}

	void OnApplicationQuit()
	{
		StaticData.SaveInfo();
	}
}
