/*
 * Keeps a reference to a particle object and, on Play, plays the AudioSource found at Start if
 * there is one.
 */
using UnityEngine;

public class BrokenItem : MonoBehaviour {

    public GameObject mDisAppearPar;
    private AudioSource mAudioSource;
    void Start()
    {
        mAudioSource = GetComponent<AudioSource>();
    }
    public void Play()
    {
        if (mAudioSource != null)
        {
            mAudioSource.Play();
        }
    }
    void Update () {
	
	}
}
