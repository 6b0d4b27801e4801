/*
 * Manages the game scene's dialogs and sets their button actions each time a dialog opens, so the
 * actions always reach the current GameController. ShowDialog hides the open dialog and the
 * achievement view before showing the new one, so only one dialog is tracked at a time. The result
 * window's two buttons share a counter that shows an interstitial on the first exit and then on
 * every _define.adsPeriod-th exit.
 */
using UnityEngine;
using UnityEngine.UI;
using Advertise;

public class GameUIController : MonoBehaviour
{

    private static GameUIController _instance;
    [SerializeField]
    private Dialog achiveView;
    [SerializeField]
    private Dialog advertDialog;
    [SerializeField]
    private Dialog resultDialog;
    [SerializeField]
    private Dialog alertDialog;
    /// <summary>
    /// Holds the last dialog shown; HideActiveDialog hides it again even if it is already hidden.
    /// </summary>
    private Dialog mActiveDialog;
    /// <summary>
    /// Starts at 0 and is tested before it increments. With an adsPeriod of 3, the values 0, 3 and
    /// 6 pass, so the 1st, 4th and 7th exits show an ad.
    /// </summary>
    private int mAdvertiseCounter;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

    }

    public static GameUIController GetInstance()
    {
        return _instance;
    }


    private void ShowDialog(Dialog window)
    {
        HideAll();
        mActiveDialog = window;
        mActiveDialog.Show();
    }

    public void HideActiveDialog()
    {
        if (mActiveDialog != null)
        {
            mActiveDialog.Hide();
        }
    }

    public void HideAll()
    {
        HideActiveDialog();
        achiveView.Hide();
    }

    public void ShowResultWindow()
    {
        (resultDialog as AlertDialog).OkAction = () =>
        {
            GameController.GetInstance().Replay();
			if (mAdvertiseCounter++ % _define.adsPeriod == 0)
				{
					AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);
				}
        };
        (resultDialog as AlertDialog).CancelAction = () =>
        {
            // LoadScene takes effect later, so the ad check below still runs in this scene.
            GameController.GetInstance().OnBackToMenu();
			if (mAdvertiseCounter++ % _define.adsPeriod == 0)
				{
					AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);
				}
        };
        (resultDialog as ResultDialog).ShareAction = () =>
        {
            GeneralSharing.GetInstance().OnShareTextWithImage(Localizator.GetTextValue(_define.shareText));

        };
        ShowDialog(resultDialog);
    }

    public void ShowAdvertWindow()
    {
        (advertDialog as AlertDialog).OkAction = () =>
        {
            // Hides the offer first, so it is not left on screen behind the video.
            HideActiveDialog();
            GameController.GetInstance().AgreeShowAd();
        };
        (advertDialog as AlertDialog).CancelAction = () =>
        {
            GameController.GetInstance().Stop();
        };
        ShowDialog(advertDialog);
    }

    public void ShowNoInternetWindow()
    {
        (alertDialog as AlertDialog).SetText(Localizator.GetTextValue(_define.noConnection));
        (alertDialog as AlertDialog).OkAction = () =>
        {
            GameController.GetInstance().Stop();
        };
        ShowDialog(alertDialog);
    }

    public void ShowAchiveWindow()
    {
        achiveView.Show();
    }

    public void UpdateInfo()
    {
        HealthUIController.GetInstance().UpdateInfo();
    }


}
