/*
 * Turns this object about its vertical axis from a one-axis input reading. The input callbacks
 * store the latest value, and each frame applies it as a turn rate.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    PlayerInputActions _input;
    /// <summary>
    /// Latest camera-movement reading. Its sign sets the turn direction, and zero holds the camera
    /// still.
    /// </summary>
    float _moveCamera;

    void Awake()
    {
        _input = new PlayerInputActions();

        _moveCamera = 0;
    }

    void OnEnable()
    {
        _input.Enable();
        // The same handler is hooked to the started, performed and canceled phases, so every phase
        // overwrites the stored reading.
        _input.Player.CameraMovement.started += OnCameraMovStarted;
        _input.Player.CameraMovement.performed += OnCameraMovStarted;
        _input.Player.CameraMovement.canceled += OnCameraMovStarted;
    }

    void OnDisable()
    {
        _input.Disable();
        // Unhooks the handlers hooked in OnEnable.
        _input.Player.CameraMovement.started -= OnCameraMovStarted;
        _input.Player.CameraMovement.performed -= OnCameraMovStarted;
        _input.Player.CameraMovement.canceled -= OnCameraMovStarted;
    }

    private void OnCameraMovStarted(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
    {
        _moveCamera = ctx.ReadValue<float>();
    }

    private void OnCameraMovCanceled(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
    {
        _moveCamera = 0;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns at reading × 100 degrees per second, scaled by frame time; e.g. a reading of 1 at
        // 0.02 s per frame adds 2 degrees of yaw. X and Z angles are kept.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + _moveCamera * Time.deltaTime * 100, transform.rotation.eulerAngles.z);
    }
}
