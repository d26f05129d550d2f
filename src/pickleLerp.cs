using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides this object to endPosition seven seconds after it starts.
/// </summary>
public class pickleLerp : MonoBehaviour
{
    public Vector3 endPosition;
    private Vector3 startPosition; 
    private float elapsedTime; 
    [SerializeField] private AnimationCurve curve; 
    private float desiredDuration = 1.5f; 

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Wait());
    }
    
    // Update is called once per frame
    void Update()
    { }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(7);

        // Local space, so endPosition is relative to the parent; InExpo starts slowly and speeds
        // up sharply.
        transform.DOLocalMove(endPosition, desiredDuration, false).SetEase(Ease.InExpo);
    }
}
