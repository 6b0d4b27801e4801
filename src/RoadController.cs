/*
 * Moves a two-segment road toward negative Z to give the look of driving. A segment that passes
 * deathPoint is moved back to spawnPoint. Run resets the segments and starts RoadMotion, which
 * speeds up or holds maxRoadSpeed. Stop swaps in RoadStop, which slows down to about minRoadSpeed
 * and then ends. Both coroutines step once per physics tick and share mCurrentRoadSpeed, which
 * GetCrashSpeed scales into a car speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoadController : MonoBehaviour
{
	private static RoadController _instance;

	public Vector3 spawnPoint;
	public Vector3 deathPoint;
	/// <summary>
	/// Only the first two entries are moved by the coroutines; SetDefault resets every entry.
	/// </summary>
	public Transform[] roadParts;
	public float minRoadSpeed;
	public float maxRoadSpeed;
	public float accelerRatio;
	public float skeedRatio;
	public bool isAccelerable;

	/// <summary>
	/// Kept across Run and Stop. Run resets positions but not speed, so acceleration starts from
	/// the last speed, clamped to at least minRoadSpeed.
	/// </summary>
	private float mCurrentRoadSpeed;
	private WaitForFixedUpdate mFixedUpdate;

	private Transform mActiveRoadPart;
	private Transform mNextRoadPart;
	private Vector3[] mRoadDefaultPos;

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

		// Records each segment's starting local position so SetDefault can restore the layout.
		mRoadDefaultPos = new Vector3[roadParts.Length];
		for (int i = 0; i < roadParts.Length; ++i)
		{
			mRoadDefaultPos[i] = roadParts[i].localPosition;
		}
	}

	void Start()
	{
		// One WaitForFixedUpdate instance is reused for every yield.
		mFixedUpdate = new WaitForFixedUpdate();
	}

	void Update()
	{
	}

	void SetDefault()
	{
		for (int i = 0; i < roadParts.Length; ++i)
		{
			roadParts[i].localPosition = mRoadDefaultPos[i];
		}
	}

	public static RoadController GetInstance()
	{
		return _instance;
	}

	IEnumerator RoadMotion()
	{
		mActiveRoadPart = roadParts[0];
		mNextRoadPart = roadParts[1];

		mNextRoadPart.localPosition = spawnPoint;

		while (true)
		{
			// Compares the active segment's world z with deathPoint.z, while spawnPoint is applied
			// as a local position. The swap keeps the moving pair in rotation.
			if (mActiveRoadPart.position.z < deathPoint.z)
			{
				Transform tmp = mActiveRoadPart;
				mActiveRoadPart = mNextRoadPart;
				mNextRoadPart = tmp;

				mNextRoadPart.localPosition = spawnPoint;
			}

			// Inside a fixed-update coroutine, deltaTime is the fixed step. Example: accelerRatio
			// 2 and a step of 0.02 add 0.04 per tick until maxRoadSpeed is reached.
			if (isAccelerable)
				mCurrentRoadSpeed = Mathf.Clamp(mCurrentRoadSpeed + Time.deltaTime * accelerRatio, minRoadSpeed, maxRoadSpeed);
			else
				mCurrentRoadSpeed = maxRoadSpeed;

			// Speed is subtracted once per physics tick, not multiplied by time, so the distance
			// covered per second depends on the fixed timestep.
			mActiveRoadPart.localPosition -= new Vector3(0f, 0f, mCurrentRoadSpeed);
			mNextRoadPart.localPosition -= new Vector3(0f, 0f, mCurrentRoadSpeed);

			yield return mFixedUpdate;
		}
	}

	IEnumerator RoadStop()
	{
		while (true)
		{
			if (mActiveRoadPart.position.z < deathPoint.z)
			{
				Transform tmp = mActiveRoadPart;
				mActiveRoadPart = mNextRoadPart;
				mNextRoadPart = tmp;

				mNextRoadPart.localPosition = spawnPoint;
			}

			mCurrentRoadSpeed = Mathf.Clamp(mCurrentRoadSpeed - Time.deltaTime * skeedRatio, minRoadSpeed, maxRoadSpeed);

			// Ends once speed is within one deltaTime of minRoadSpeed. Example: with a min of 0.1
			// and deltaTime 0.02, it stops when speed is 0.12 or less, and the segments stay where
			// they are.
			if (mCurrentRoadSpeed <= minRoadSpeed + Time.deltaTime)
				break;			

			mActiveRoadPart.localPosition -= new Vector3(0f, 0f, mCurrentRoadSpeed);
			mNextRoadPart.localPosition -= new Vector3(0f, 0f, mCurrentRoadSpeed);

			yield return mFixedUpdate;
		}
	}

	public void Run()
	{
		// Stopping coroutines first keeps RoadMotion and RoadStop from moving the road at the same
		// time.
		StopAllCoroutines();
		SetDefault();
		StartCoroutine(RoadMotion());
	}

	public void Stop()
	{
		StopAllCoroutines();
		StartCoroutine(RoadStop());
	}

	public float GetCrashSpeed()
	{
		// Takes speed as a fraction of maxRoadSpeed and scales it to the car: a speed of 0.5 with
		// a max of 1 gives half of _define.carMaxSpeed.
		return mCurrentRoadSpeed / maxRoadSpeed * _define.carMaxSpeed;
	}
}
