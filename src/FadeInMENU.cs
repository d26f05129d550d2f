/*
 * Runs a timed reveal on a CanvasGroup. After waitTime it can show the menu object and start the
 * music or the Dorralio clip, then fades the group in. Unless isMenu is set, it fades the group
 * out again after a second wait. FadeIn and FadeOut share one tween slot, and the group becomes
 * clickable only when a fade-in completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FadeInMENU : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup;
    private Tween fadeTween;
    public float waitTime;
    public float fadeInTime;
    public float fadeOutTime;
    public bool isMenu;
    public GameObject menu;
    public bool pickle;
    public float secondWaitTime;
    public bool startMusic;
    public bool DORRALIO;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(TestFade());
    }

    // Update is called once per frame
    void Update()
    {
            
    }

    public void FadeIn(float duration)
    {
        fade(1, duration, () =>
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        });
    }

    public void FadeOut(float duration)
    {
        fade(0, duration, () =>
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        });
    }

    private void fade(float endValue, float duration, TweenCallback onEnd)
    {
        if (fadeTween != null)
        {
            // Kill(false) stops the running fade without completing it, so that fade's callback
            // never runs and the interactable flags keep their earlier state.
            fadeTween.Kill(false);
        }

        fadeTween = canvasGroup.DOFade(endValue, duration);
        fadeTween.onComplete += onEnd;
    }
    
    IEnumerator TestFade()
    {
        yield return new WaitForSeconds(waitTime);

        if (isMenu)
        {
            menu.SetActive(true);
        }

        if (startMusic)
        {
            SoundManager.PlayMusic();
        }
        
        if (DORRALIO)
        {
            SoundManager.PlayDorralio();
        }
        
        FadeIn(fadeInTime);

        if (!isMenu)
        {
            if (pickle)
            {
                yield return new WaitForSeconds(secondWaitTime);
                FadeOut(fadeOutTime);
            }
            else
            {
                // The fade-in is not awaited. With waitTime 2 and fadeInTime 3, the fade-in runs
                // from 2 s to 5 s, but this fade-out starts at 4 s and kills it.
                yield return new WaitForSeconds(waitTime);
                FadeOut(fadeOutTime);
            } 
        }


    }
}
