/*
 * Once at start, fades the attached CanvasGroup in over 0.2 s, holds it for 10 s, then fades it
 * out over 2 s.
 */
using DG.Tweening;
using UnityEngine;

public class InitText : MonoBehaviour
{
    CanvasGroup group;
    private void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(group.DOFade(1, .2f));
        sequence.AppendInterval(10);
        sequence.Append(group.DOFade(0, 2));

        sequence.Play();
    }
}
