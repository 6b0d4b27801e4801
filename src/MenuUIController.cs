using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single-instance menu UI. It toggles the main, choose and tint panels and keeps the mode buttons,
/// star label and ad-purchase button in step with StaticData. Picking a mode goes through
/// LevelController.CheckIsModeAvailable, which may call back here to show a dialog. Confirming the
/// buy dialog unlocks the mode, and LevelController.OnLevelUnlocked then refreshes the UI through
/// UpdateUIInfo.
/// </summary>
public class MenuUIController : MonoBehaviour 
{
	private static MenuUIController _instance;

	[Header("Panels")]
	[SerializeField] private GameObject menuPanel;
	[SerializeField] private GameObject choosePanel;
	[SerializeField] private GameObject tint;

	[Header("UI Elements")]
	[SerializeField] private List<SwitchButton> modeButtons;
	[SerializeField] private GameObject adPurchaseButton;
	[SerializeField] private Dialog simpleAlertDialog;
	[SerializeField] private Dialog chooseAlertDialog;
	[SerializeField] private Text playerStarsLabel;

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
	}

	void Start()
	{
		// Plain assignment replaces any earlier subscriber, so only this instance's UpdateUIInfo
		// runs on unlock.
		LevelController.OnLevelUnlocked = UpdateUIInfo;
	}

	/// <summary>
	/// OnEnable runs before Start, so the first refresh happens before the unlock callback is
	/// hooked up.
	/// </summary>
	void OnEnable()
	{
		UpdateUIInfo();
	}

	public static MenuUIController GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// For a locked mode nothing changes here, because CheckIsModeAvailable has already shown its
	/// dialog. Otherwise every button is switched off, the chosen one is switched on, and its mode
	/// becomes currentLevel.
	/// </summary>
	public void SwitchModeButtonClick(ModeButton selectedBtn)
	{
		if (LevelController.CheckIsModeAvailable(selectedBtn.mode))
		{
			for (int i = 0; i < modeButtons.Count; i++)
			{
				modeButtons[i].SwitchState(false);
			}

			selectedBtn.GetComponent<SwitchButton>().SwitchState(true);
			StaticData.playerData.currentLevel = selectedBtn.mode;
		}
	}

	public void UpdateUIInfo()
	{
		playerStarsLabel.text = StaticData.playerData.starsCount.ToString();

		for (int i = 0; i < modeButtons.Count; i++)
		{
			modeButtons[i].GetComponent<ModeButton>().UpdateState();
		}

		adPurchaseButton.SetActive(StaticData.availableAd);
	}

	/// <summary>
	/// On a first run the mode choice is skipped and the Game scene loads directly.
	/// </summary>
	public void OnPlayButttonClick()
	{
		if (StaticData.firstRun)
		{
			MenuController.GetInstance().OnPlayGame();
		}
		else
		{
			SetChoosePanelVisibility(true);
		}
	}

	public void SetMainPanelVisibility(bool visible)
	{
		menuPanel.SetActive(visible);
	}

	/// <summary>
	/// Showing the panel requests an interstitial ad. Both showing and hiding re-select the first
	/// mode button, so the availability check, and any dialog it shows, runs each time.
	/// </summary>
	public void SetChoosePanelVisibility(bool visible)
	{
		if(visible)
			Advertise.AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);
		
		choosePanel.SetActive(visible);
		SwitchModeButtonClick(modeButtons[0].GetComponent<ModeButton>());
	}

	public void SetTintPanelVisibility(bool visible)
	{
		tint.SetActive(visible);
	}

	/// <summary>
	/// text is a localisation key, not the display text itself.
	/// </summary>
	public void ShowAlertDialog(string text)
	{
		(simpleAlertDialog as AlertDialog).SetText(Localizator.GetTextValue(text));

		ShowDialog(simpleAlertDialog);
	}

	/// <summary>
	/// OkAction is overwritten on every call; the shared chooseAlertDialog runs whichever action
	/// was set last.
	/// </summary>
	public void ShowLevelAvailableDialog(string text, GameMode mode)
	{
		(chooseAlertDialog as AlertDialog).SetText(Localizator.GetTextValue(text));
		(chooseAlertDialog as AlertDialog).OkAction = ()=>
			{
				LevelController.UnlockMode(mode);
				Analytics.LogEvent("Buy level " + mode.ToString(), null);
			};

		ShowDialog(chooseAlertDialog);
	}

	/// <summary>
	/// Reuses chooseAlertDialog, replacing any unlock action with the ad-removal purchase.
	/// </summary>
	public void ShowAdPurchaseDialog()
	{
		(chooseAlertDialog as AlertDialog).SetText(Localizator.GetTextValue(_define.adPurchaseText) + " ?");
		(chooseAlertDialog as AlertDialog).OkAction = ()=>
		{
			ShopController.GetInstance().TurnOffAdvertisement();
			Analytics.LogEvent("Buy advertisement", null);
		};
		ShowDialog(chooseAlertDialog);
	}

	private void ShowDialog(Dialog dialog)
	{
		SetTintPanelVisibility(true);
		dialog.Show();
	}
}
