/*
 * Sets the mixer's MusicVol in decibels; a slider value of 0.1 gives -20.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundSlider : MonoBehaviour
{
  public AudioMixer mixer;

  public void SetLevel(float sliderValue)
  {
    mixer.SetFloat("MusicVol", Mathf.Log10(sliderValue) * 20);
  }
}
