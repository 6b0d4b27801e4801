/*
 * Detects a shake from the phone's accelerometer, shows its direction and size on screen, then
 * stops until Play is pressed again. Start prepares a low-pass filter. Each Update while working
 * subtracts that slow average from the raw reading, and a large enough jump along x or y picks a
 * direction label and raises OnHitted. OnEnable subscribes Stop to OnHitted, so the first detected
 * hit turns tracking off and brings the play button back. The detection math matches HitController
 * but carries no hit details.
 */
using Parse;
using SDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class BalanceController : MonoBehaviour {
	public Text dataText;
	public Text labelText;
	private Matrix4x4 mCalibrationMatrix;
	private Vector3 mNorm;

	private float lowPassFilterFactor;
	private Vector3 acceleration;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 deltaAcceleration;
	private bool isWorking;
	public BalanceController mShaker;
	public GameObject mPlayButton;

    private string right = "Right end";
    private string left = "Left end";
    private string up = "Upper end";
    private string down = "Down end";
	public float thresHold = 0.25f;
    
	/// <summary>
	/// Roughly one frame at 60 fps; divided by the one-second kernel width, it gives a Lerp factor
	/// of about 0.0167 per Update.
	/// </summary>
	private float accelerometerUpdateInterval = 1.0f / 60.0f;
	private float lowPassKernelWidthInSeconds = 1.0f;
	private float shakeDetectionThreshold = 2.0f;


	public event UnityAction OnHitted;

	private void Awake () {

    }

	private void Start () {
		calibrateAccelerometer();
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		shakeDetectionThreshold *= shakeDetectionThreshold;
		// Seeding the filter with the current reading keeps early deltas near zero. From a zero
		// baseline, the full gravity vector would cross the 0.25 threshold on the first frame.
		lowPassValue = Input.acceleration;
	}

	private void Update()
	{
		if (isWorking)
		{
			ShakeTrack();
		}
	}

	private void OnEnable()
	{
		OnHitted += Stop;
	}

	private void OnDisable()
	{
		OnHitted -= Stop;
	}

	public void OnBackToMenu()
	{
		SceneManager.LoadScene("Menu");
	}

	public void Play()
	{
		TurnOn();
		mPlayButton.SetActive(false);
	}

	private void Stop()
	{
		TurnOff();
		mPlayButton.SetActive(true);


	}

	public void TurnOn()
	{
		isWorking = true;
	}

	public void TurnOff()
	{
		isWorking = false;
	}
    
    /// <summary>
    /// Builds the rotation that carries -z onto the resting gravity reading and stores its inverse,
    /// so getAccelerometer maps a reading taken in the starting pose back to pointing along -z.
    /// </summary>
    private void calibrateAccelerometer() {
		Vector3 accelerationSnapshot = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		mCalibrationMatrix = matrix.inverse;
	}

	private Vector3 getAccelerometer(Vector3 accelerator) {
		return this.mCalibrationMatrix.MultiplyVector(accelerator);
	}

	private void ShowData()
	{
		dataText.text = getAccelerometer(Input.acceleration).ToString();
	}

	private void ShakeTrack()
	{
		acceleration = Input.acceleration;
		// Exponential moving average: each frame the baseline moves about 1.7% toward the raw
		// value, so slow tilts are absorbed and sudden jolts stay in deltaAcceleration. For
		// example, if x jumps from 0 to 0.4, the baseline becomes about 0.0067, the delta is about
		// 0.393, and that passes the 0.25 threshold.
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
		deltaAcceleration = acceleration - lowPassValue;
		mNorm = deltaAcceleration.normalized;
		// Only x and y are tested, so motion along z never counts as a hit.
		if (Mathf.Abs(deltaAcceleration.x) >= thresHold || Mathf.Abs(deltaAcceleration.y) >= thresHold)//Если Ускорение выше порога, то...
		{
            // The larger component picks the axis; an exact tie goes to the up/down branch.
            if (Mathf.Abs(mNorm.x) > Mathf.Abs(mNorm.y))//Если поворот в право/влево......то
            {
                // A scaled squared size for display: a delta of (0.3, 0.1, 0) gives 0.1 × 100,
                // shown as 10.
                dataText.text = (deltaAcceleration.sqrMagnitude * 100).ToString();
                if (deltaAcceleration.x >= thresHold)//Если ускорение вправо выше порога, то...
                {
                    labelText.text = right;
                    if (OnHitted != null)
                    {
                        OnHitted();
                    }
                }
				else
					if (deltaAcceleration.x <= -thresHold)//Если ускорение влево выше порога, то...
					{
                        labelText.text = left;
                        if (OnHitted != null)
						{
							OnHitted();
						}
					}
            }
            else
            {
                dataText.text = (deltaAcceleration.sqrMagnitude * 100).ToString();
                if (deltaAcceleration.y >= thresHold)//Если ускорение вверх выше порога, то...
                {
                    labelText.text = up;
                    if (OnHitted != null)
					{
						OnHitted();
					}
                }
				else
                    if (deltaAcceleration.y <= -thresHold)//Если ускорение вниз выше порога, то...
					{
                        labelText.text = down;
                        if (OnHitted != null)
						{
							OnHitted();
						}
					}
            }
        }
	}
}
