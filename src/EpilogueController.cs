/*
 * Plays the ending: fades the panel out over 2 s, waits 10 real seconds, fades the end panel in
 * over 2 s, then loads build scene 0.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EpilogueController : MonoBehaviour
{
    [SerializeField] private Image panel;
    [SerializeField] private Image endPanel;

    private void Start()
    {
        panel.DOFade(0, 2).OnComplete(() =>
        {
            StartCoroutine(nameof(EndGame));
        });
    }

    private IEnumerator EndGame()
    {
        yield return new WaitForSecondsRealtime(10);

        endPanel.DOFade(1, 2).OnComplete(() => SceneManager.LoadScene(0));
    }
}
