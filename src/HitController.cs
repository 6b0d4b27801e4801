/*
 * Turns phone shakes into crash events for the game round. While GameController has it switched
 * on, each Update compares the raw accelerometer reading with a slow moving average. A jump of at
 * least thresHold along x or y becomes a HitInfo, sent through OnHitted, with the direction,
 * strength, the road's current crash speed and the side of the car that was hit. GameController,
 * the car and each passenger subscribe, and GameController switches detection off in its handler,
 * so one shake yields one crash.
 */
using UnityEngine;
using UnityEngine.Events;

public class HitController : MonoBehaviour
{
    private Matrix4x4 mCalibrationMatrix;

    private Vector3 mNorm;
    private static HitController _instance;
    private float lowPassFilterFactor;
    private Vector3 acceleration;
    private Vector3 lowPassValue = Vector3.zero;
    private Vector3 deltaAcceleration;
    private bool isWorking;

    /// <summary>
    /// Divided by the one-second kernel width, this gives a per-frame filter factor of about
    /// 0.0167.
    /// </summary>
    private float accelerometerUpdateInterval = 1.0f / 60.0f;
    private float lowPassKernelWidthInSeconds = 1.0f;
    private float shakeDetectionThreshold = 2.0f;
    
    public float thresHold = 0.25f;

    public void TurnOn()
    {
        isWorking = true;
    }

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

    public static HitController GetInstance()
    {
        return _instance;
    }

    private void Start()
    {
        calibrateAccelerometer();
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        shakeDetectionThreshold *= shakeDetectionThreshold;
        // Seeding the baseline with the current reading stops gravity alone from registering as a
        // hit on the first frames.
        lowPassValue = Input.acceleration;
    }

    private void Update()
    {
        if (isWorking)
        {
            ShakeTrack();
        }
    }

    public void TurnOff()
    {
        isWorking = false;
    }
    public event UnityAction<HitInfo> OnHitted;

    /// <summary>
    /// Stores the inverse of the rotation that carries -z onto the starting reading;
    /// getAccelerometer applies it to map readings back to that pose.
    /// </summary>
    private void calibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
        mCalibrationMatrix = matrix.inverse;
    }

    private Vector3 getAccelerometer(Vector3 accelerator)
    {
        return this.mCalibrationMatrix.MultiplyVector(accelerator);
    }
    
    private void ShakeTrack()
    {
        HitInfo info = new HitInfo();
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;
        mNorm = deltaAcceleration.normalized;
        if (Mathf.Abs(deltaAcceleration.x) >= thresHold || Mathf.Abs(deltaAcceleration.y) >= thresHold)//Если Ускорение выше порога, то...
        {
            // Squared size scaled by 100: a delta of (0.3, 0.1, 0.05) gives 0.1025, so the
            // strength is 10.25.
            float strength = deltaAcceleration.sqrMagnitude * 100;
            // The raw, unnormalized delta, including its z part.
            info.dir = deltaAcceleration;
            info.strength = strength;
            // Read before any handler runs, so it is the speed from before Crash stops the road.
            info.speed = RoadController.GetInstance().GetCrashSpeed();
            // The dominant axis picks the side: x gives RIGHT or LEFT, positive y gives FRONT and
            // negative y gives BACK. An exact tie goes to front/back.
            if (Mathf.Abs(mNorm.x) > Mathf.Abs(mNorm.y))//Если поворот в право/влево......то
            {
                if (deltaAcceleration.x >= thresHold)//Если ускорение вправо выше порога, то...
                {
                    if (OnHitted != null)
                    {
                        info.autoPart = AutoPartType.RIGHT;
                        OnHitted(info);
                    }
                }
                else
                    if (deltaAcceleration.x <= -thresHold)//Если ускорение влево выше порога, то...
                {
                    if (OnHitted != null)
                    {
                        info.autoPart = AutoPartType.LEFT;
                        OnHitted(info);
                    }
                }
            }
            else
            {
                if (deltaAcceleration.y >= thresHold)//Если ускорение вверх выше порога, то...
                {
                    if (OnHitted != null)
                    {
                        info.autoPart = AutoPartType.FRONT;
                        OnHitted(info);
                    }
                }
                else
                    if (deltaAcceleration.y <= -thresHold)//Если ускорение вниз выше порога, то...
                {
                    if (OnHitted != null)
                    {
                        info.autoPart = AutoPartType.BACK;
                        OnHitted(info);
                    }
                }
            }
        }
    }

}
