/*
 * Marks one part of a character and raises OnHitted when it first collides with a saloon- or
 * car-tagged object while the result scene is playing.
 */
using UnityEngine;
using UnityEngine.Events;

public class BodyPart : MonoBehaviour
{
    public PartType type;

    public event UnityAction<BodyPart> OnHitted;

    private bool isInjured;


    void Start() {
        isInjured = false;
    }

    void Update() {

    }

    public void SetDefault() {
        isInjured = false;
    }


    void OnCollisionEnter(Collision coll) {
        if( !isInjured && GameController.GetInstance().IsResultScenePlaying()) {
            if (coll.gameObject.tag == _define.saloonTag || coll.gameObject.tag == _define.carTag) {
                if (OnHitted != null) {
                    OnHitted(this);
                }
                // The latch stops further contacts from raising the event again until SetDefault
                // clears it.
                isInjured = true;
            }
        }
    }
}
