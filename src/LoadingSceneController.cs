/*
 * Bootstraps the game in the first scene. It can wipe PlayerPrefs, then initialises StaticData,
 * picks Russian or English from the system language, keeps the screen awake and survives scene
 * loads. After that it loads the next scene and saves StaticData on quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneController : MonoBehaviour 
{	
	[SerializeField] private bool clearSettings;

	void Awake()
	{
		if (clearSettings)
		{
			ClearSettings();
		}

		StaticData.Init();
		Localizator.activeLanguage = Application.systemLanguage == SystemLanguage.Russian ? Language.RUS : Language.ENG;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		DontDestroyOnLoad(this.gameObject);
	}

	void Start () 
	{
		// Loads whichever scene follows this one in the build order.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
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
