using UnityEngine;

/// <summary>
/// Starts the looping in-game music as soon as this object enters a scene.
/// </summary>
public class Music : MonoBehaviour
{
        // Start is called before the first frame update
    void Start()
    {
        SoundManager.PlayMusicGame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
