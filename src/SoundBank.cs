/*
 * Holds the clip list and mixer group that SoundManager reads through i, and on Start initialises
 * SoundManager and starts the background noise.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

public class SoundBank : MonoBehaviour
{
    private static SoundBank instance;

    public static SoundBank i
    {
        get
        {
            if (instance == null)
            {
                // Built on first use from the Resources prefab named SoundBank. That prefab must
                // carry this component.
                instance = (Instantiate(Resources.Load("SoundBank")) as GameObject).GetComponent<SoundBank>();
            }

            return instance;
        }
    }

    public AudioClip[] Sfx;
    public AudioMixerGroup sfxMixer;

    public void Start()
    {
        SoundManager.Init();

        SoundManager.PlayBackgroundNoise();
    }
}
