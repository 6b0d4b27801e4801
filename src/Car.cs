/*
 * Car that plays its audio and resets its meshes on Start or SetDefault.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public Vector3 dir; //dir
    private MeshReplacer mReplacer;
    private AudioSource mAudio;

    void Awake() {
        mReplacer = GetComponent<MeshReplacer>();
        mAudio = GetComponent<AudioSource>();
    }

    void Start() { 

        SetDefault();
    }   



    private void DeathHandler() {
        ScoreController.Instance.CarDeath();
    }

    public void SetDefault() {
        mReplacer.SetDefault();
        mAudio.Play();
    }
    /// <summary>
    /// Stops the audio and has MeshReplacer swap the mesh for the struck auto part, skipping
    /// whichever component is missing.
    /// </summary>
    public void TakeHit(HitInfo info) {
        if (mAudio != null) {
            mAudio.Stop();
        }
        if (mReplacer != null) {
            mReplacer.ReplaceMeshByType(info.autoPart);
        }
    }
}
