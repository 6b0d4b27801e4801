/*
 * Passenger whose body parts turn collisions into health damage and score. TakeHit disables the
 * Animator and pushes the hips bone. Each BodyPart then reports its first qualifying collision,
 * which is converted into capped damage. Subscriptions last from OnEnable to OnDisable; SetDefault
 * and Resume both rearm the parts, but only SetDefault restores health.
 */
using UnityEngine;

public class Passenger : MonoBehaviour {
    public Rigidbody hipsBone;
    public BodyPart[] bodyParts;
    public GameObject blood;
    private Animator mAnimator;
    private Healther mHealther;


    void Awake() {
        mAnimator = GetComponent<Animator>();
        mHealther = GetComponent<Healther>();
    }

    void Start() {
        mHealther.SetDefault();
    }

    void Update() {

    }


    void OnEnable() {
        mHealther.OnDeath += DeathHandler;
        for (int i = 0; i < bodyParts.Length; i++) {
            bodyParts[i].OnHitted += BodyPartInjured;
        }
    }

    void OnDisable() {
        mHealther.OnDeath -= DeathHandler;
        for (int i = 0; i < bodyParts.Length; i++) {
            bodyParts[i].OnHitted -= BodyPartInjured;
        }
    }


    public void SetDefault() {
        mHealther.SetDefault();
        mAnimator.enabled = true;
        blood.SetActive(false);
        for (int i = 0; i < bodyParts.Length; i++) {
            bodyParts[i].SetDefault();
        }
    }

    public void Resume() {
        mAnimator.enabled = true;
        blood.SetActive(false);
        for (int i = 0; i < bodyParts.Length; i++) {
            bodyParts[i].SetDefault();
        }
    }

    /// <summary>
    /// Only deactivation is handled, hiding the object and the health display; passing true does
    /// nothing.
    /// </summary>
    public void SetActive(bool isActive) {
        if (!isActive) {
            gameObject.SetActive(isActive);
            mHealther.HideHP();
        }
    }
    public void TakeHit(HitInfo info) {
        mAnimator.enabled = false;
        hipsBone.AddForce(info.dir * info.strength);
    }

    public BodyPart[] GetBodyParts() {
        return bodyParts;
    }

    private void BodyPartInjured(BodyPart part) {
        if (mHealther.IsAlive()) {
            // A quarter of the last hit's strength, times the crash speed's share of the car's
            // maximum speed, truncated to int: strength 200 at full speed gives 50.
            int dmg = (int)(GameController.GetInstance().GetLastHitInfo().strength / 4 * (RoadController.GetInstance().GetCrashSpeed() / _define.carMaxSpeed));
            // Per-part caps from StaticData.BodyPartDamg keep 50 on the head but cut it to 25 on
            // an arm; the score grows by the capped amount.
            int dmgAtPart = Mathf.Clamp(dmg, 0, StaticData.BodyPartDamg[part.type]);

            mHealther.TakeDamage(dmgAtPart);
            ScoreController.Instance.zombieScores += dmgAtPart;
            blood.SetActive(true);
            PlayCrashSound();
        }

    }

    private void DeathHandler() {
        ScoreController.Instance.PassengerDeath();
    }


    private void PlayCrashSound() {
        string name = _define.zombieInjuredSoundsName[Random.Range(0, _define.zombieInjuredSoundsName.Length)];
        Sounder.Play(name);
    }
}
