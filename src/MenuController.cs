/*
 * Controller for the main-menu scene, kept as a single instance. In Awake it shows or hides the
 * balance button according to isDebuggable and requests a bottom banner ad. In Start it goes
 * straight to the mode-choice panel if the player has played before. Its public methods load the
 * Game or Test scene or open an external store page. OnBackClick, the message name that
 * BackTracker sends, quits the app.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour 
{
	/// <summary>
	/// Filled by the first instance to wake; GetInstance returns it.
	/// </summary>
	private static MenuController _instance;

	public bool isDebuggable;
	public GameObject BalanceButton;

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

		CheckDebugState();
		Advertise.AdCernel.GetInstance().ShowBanner(AdType.BANNER_BOTTOM);
	}

	void Start()
	{
		if (StaticData.playerData.isGamePlayed)
		{
			MenuUIController.GetInstance().SetMainPanelVisibility(false);
			MenuUIController.GetInstance().SetChoosePanelVisibility(true);
		}
	}

	public static MenuController GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// BalanceButton must be assigned, since it is set active or inactive in both branches.
	/// </summary>
	private void CheckDebugState()
	{
		if (isDebuggable)
		{
			BalanceButton.SetActive(true);
		}
		else
		{
			BalanceButton.SetActive(false);
		}
	}

	public void OnPlayGame()
	{
		SceneManager.LoadScene("Game");
	}

	public void OnMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Selrarel");
	}

	public void OnBalanceGame()
	{
		SceneManager.LoadScene("Test");
	}

	void OnBackClick()
	{
		Application.Quit();
	}
}
