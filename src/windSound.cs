using UnityEngine;

/// <summary>
/// Starts the looping wind in Awake, before any Start on the same scene load.
/// </summary>
public class windSound : MonoBehaviour
{
    void Awake()
    {
        SoundManager.PlayWind();
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
