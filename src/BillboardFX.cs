/*
 * Keeps a canvas turned with the camera every frame and lets callers show or hide it.
 */
using System;
using UnityEngine;

public class BillboardFX : MonoBehaviour
{
    [SerializeField] private Transform camTransform;
    [SerializeField] private Canvas canvas;

    private Quaternion _originalRotation;

    void Start()
    {
        _originalRotation = canvas.transform.rotation;
    }

    void Update()
    {
        // Applying the camera rotation on top of the starting rotation keeps the canvas's initial
        // offset.
        canvas.transform.rotation = camTransform.rotation * _originalRotation;
    }

    public void Enable(Boolean value)
    {
        canvas.gameObject.SetActive(value);
    }
}
