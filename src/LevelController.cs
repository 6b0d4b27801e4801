/*
 * Decides whether a game mode can be entered, and if it can't, asks the menu UI to show a dialog.
 * It unlocks a mode by spending its star cost, saving and notifying OnLevelUnlocked. Unlock state
 * lives in StaticData.availableModes, indexed by the mode's integer value.
 */
using System;
using UnityEngine;

public static class LevelController
{
	public static Action OnLevelUnlocked;

	public static bool CheckIsModeAvailable(GameMode mode)
	{
		if (StaticData.availableModes[(int)mode])
			return true;

		// With too few stars the player gets a plain alert; otherwise they get an offer to buy the
		// mode. Either way false is returned, and any unlock happens later from that dialog.
		if (StaticData.playerData.starsCount < StaticData.GameModeCost[mode])
		{
			MenuUIController.GetInstance().ShowAlertDialog(_define.noStarsText);
		}
		else if (!StaticData.availableModes[(int)mode])
		{
			MenuUIController.GetInstance().ShowLevelAvailableDialog(_define.noAvailableLevelText, mode);
		}

		return false;
	}

	public static bool IsModeAvailable(GameMode mode)
	{
		return StaticData.availableModes[(int)mode];
	}

	public static void UnlockMode(GameMode mode)
	{
		// The cost is deducted before the flag is set and saved. The star check itself lives in
		// CheckIsModeAvailable.
		StaticData.playerData.starsCount = StaticData.playerData.starsCount - StaticData.GameModeCost[mode];
		StaticData.availableModes[(int)mode] = true;
		StaticData.SaveInfo();

		if (OnLevelUnlocked != null)
			OnLevelUnlocked();
	}
}
