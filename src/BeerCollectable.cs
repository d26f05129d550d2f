/*
 * Acts as the level's end pickup: it fades the scene in on start, hands itself to any
 * InteractSystem that enters its trigger, and when FinishLevel is called runs a timed sequence
 * that freezes the player, plays effects and fades out into the next scene.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BeerCollectable : MonoBehaviour
{ 
    [SerializeField] private Image fadePanel;
    [SerializeField] private float fadeDuration;
    [SerializeField] private GameObject tpParticles;
    [SerializeField] private GameObject endParticles;
    // Start is called before the first frame update
    void Start()
    {
        fadePanel.DOFade(0, fadeDuration);
    }

    void OnTriggerEnter(Collider other)
    {
        var interactSystem = other.GetComponent<InteractSystem>();
        if (interactSystem == null)
        {
            return;
        }
        
        // The entering object must also carry BillboardFX, or the call below throws.
        interactSystem.BeerCollectable = this;
        other.GetComponent<BillboardFX>().Enable(true);
    }
    
    void OnTriggerExit(Collider other)
    {
        var interactSystem = other.GetComponent<InteractSystem>();
        if (interactSystem == null)
        {
            return;
        }

        interactSystem.BeerCollectable = null;
        other.GetComponent<BillboardFX>().Enable(false);
    }

    public void FinishLevel(PlayerController playerController)
    {
        // The coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("FinishLevelCoroutine", playerController);
    }

    IEnumerator FinishLevelCoroutine(PlayerController playerController)
    {
        // Both tweens aim at the player position read at this moment and run for 2 s, overlapping
        // the waits below.
        transform.DOMove(playerController.transform.position, 2);
        transform.DOScale(Vector3.zero, 2);
        
        playerController.Disable();
        SoundManager.PlayGokuSound();

        // Realtime waits ignore Time.timeScale, so the steps land at 0.75 s, 2.05 s and 3.05 s,
        // and the fade follows.
        yield return new WaitForSecondsRealtime(0.75f);
        
        Instantiate(tpParticles, playerController.transform.position, Quaternion.identity);
        Instantiate(endParticles, new Vector3(0, 0, 0), Quaternion.identity);

        yield return new WaitForSecondsRealtime(1.3f);
        playerController.transform.GetChild(0).gameObject.SetActive(false);
        
        // The player needs at least one child; with exactly one, the same child is hidden twice.
        int lastChildIndex =  playerController.transform.childCount - 1;
        playerController.transform.GetChild(lastChildIndex).gameObject.SetActive(false);
        
        yield return new WaitForSecondsRealtime(1);

        fadePanel.DOFade(1, fadeDuration).OnComplete(() =>
        {
            // A scene must follow this one in the build list.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        });
    }
}
