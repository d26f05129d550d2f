/*
 * Drives a rigidbody player from input actions: move input is turned into a camera-relative
 * direction that FixedUpdate applies and Update uses to turn the body. Update also refreshes the
 * grounded flag from a short downward raycast. Jump and Ascend are called from outside. Input,
 * physics and the collider are switched off while Ascend tweens the body along its path, and the
 * tween's completion switches them back on. After a jump, input is switched back on once the body
 * is grounded again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Rigidbody), typeof(InteractSystem))]
public class PlayerController : MonoBehaviour
{
  [SerializeField] private float movementSpeed;
  [SerializeField] private Animator animator;
  [SerializeField] private Transform groundChecker;
  [SerializeField] private LayerMask groundMask;

  private PlayerInputActions _input;
  private InteractSystem _interactSystem;
  
  private Vector3 _inputMovement;
  private Rigidbody _rb;
  private Collider _collider;

  private bool _grounded;
  private bool _hasJump;
  /// <summary>
  /// Set 0.2 s after a jump so that landing is only detected after the body has had time to leave
  /// the ground.
  /// </summary>
  private bool _checkGroundAgain;
  private bool _onSlope;

  private void OnEnable()
  {
    _input.Enable();
    _input.Player.Interact.started += OnInteractPerformed;
    _input.Player.Reset.started += OnResetPerformed;
    _input.Player.Move.performed += OnMovePerformed;
    _input.Player.Move.canceled += OnMoveCancelled;
  }
  
  private void OnDisable()
  {
    _input.Disable();
    _input.Player.Interact.started -= OnInteractPerformed;
    _input.Player.Reset.started -= OnResetPerformed;
    _input.Player.Move.performed -= OnMovePerformed;
    _input.Player.Move.canceled -= OnMoveCancelled;
  }

  private void Awake()
  {
    _input = new PlayerInputActions();
    _rb = GetComponent<Rigidbody>();
    _collider = GetComponent<Collider>();
    _interactSystem = GetComponent<InteractSystem>();
    _interactSystem.SetPlayer(this);
  }

  private void Update()
  {
    _grounded = CheckFloor();
    Debug.Log(_grounded);

    if (_grounded)
    {
      animator.SetFloat("Speed", _inputMovement.magnitude);
    }
    
    // Without the _checkGroundAgain gate, the grounded flag would still be true in the frames
    // right after Jump, and this block would end the jump at once.
    if (_hasJump && _checkGroundAgain && _grounded)
    {
      _input.Enable();
      _hasJump = false;
      _checkGroundAgain = false;
    }
    
    FaceDirection();
  }

  private void FaceDirection()
  {
    if (_inputMovement != Vector3.zero)
    {
      transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_inputMovement.normalized), Time.deltaTime * 15f).normalized;
    }
  }
  
  private void FixedUpdate()
  {
    var newPos = _rb.position;

    if (_grounded)
    {
      // The offset is per physics step and is not scaled by time. With movementSpeed 0.1 and full
      // input, the body moves 0.1 units per step on the ground and 0.025 in the air.
      newPos += _inputMovement * movementSpeed;
    }
    else
    {
      newPos += _inputMovement * (movementSpeed * 0.25f);
    }

    _rb.MovePosition(newPos);
  }

  private bool CheckFloor()
  {
    Debug.DrawRay(groundChecker.position, -transform.up * 0.25f, Color.green);
    // The ray reaches 0.25 units below groundChecker and only hits colliders on groundMask layers.
    return Physics.Raycast(groundChecker.position, -transform.up, 0.25f, groundMask);
  }

  private void OnMovePerformed(InputAction.CallbackContext ctx)
  {
    var input = ctx.ReadValue<Vector2>();

    var mainCamera = Camera.main.transform;
    var forward = mainCamera.forward;
    var right = mainCamera.right;
    
    // The camera axes are flattened onto the horizontal plane and renormalised, so a tilted camera
    // neither slows movement nor pushes the player up or down.
    forward.y = 0;
    right.y = 0;
    forward.Normalize();
    right.Normalize();
    
    var forwardRelativeVertical = input.y * forward;
    var forwardRelativeHorizontal = input.x * right;

    var cameraRelativeMovement = forwardRelativeVertical + forwardRelativeHorizontal;
    
    _inputMovement = cameraRelativeMovement;
  }
  
  private void OnMoveCancelled(InputAction.CallbackContext ctx)
  {
    _inputMovement = Vector3.zero;
  }

  private void OnInteractPerformed(InputAction.CallbackContext ctx)
  {
    _interactSystem.Perform();
  }
  
  private void OnResetPerformed(InputAction.CallbackContext ctx)
  {
    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }

  public void Jump(float jumpForce, float fwdToUp)
  {
    // fwdToUp blends the two directions. For example, 0.25 gives 0.75 forward plus 0.25 up, and
    // the sum is scaled by jumpForce.
    var forward = transform.forward * (1f - fwdToUp);
    var up = transform.up * fwdToUp;
    var force = (forward + up) * jumpForce;

    // The velocity is cleared first so that the impulse alone decides the jump, whatever the
    // earlier motion was.
    _rb.velocity = Vector3.zero;
    _rb.AddForce(force, ForceMode.Impulse);
    animator.SetTrigger("Jump");
    _hasJump = true;
    
    StartCoroutine("RestartGroundCheckCoroutine");
  }

  public bool Ascend(float ceilDistance, float duration, GameObject ceilParticles)
  {
    var origin = transform.position;
    var direction = transform.up * ceilDistance;
    const float radius = 1f;

    // A capsule with radius 1 runs from the player up to ceilDistance along its up axis. The first
    // overlapping collider that has an IAscendable component is taken as the ceiling.
    var colliders = Physics.OverlapCapsule(origin, origin + direction, radius);

    var idx = -1;
    for (var i = 0; i < colliders.Length; i++)
    {
      if (colliders[i].GetComponent<IAscendable>() == null) continue;
      idx = i;
      break;
    }

    if (idx < 0) return false;
    
    var pathPositions = new Vector3[2];
    pathPositions[0] = origin;
    var ceiling = colliders[idx];
    // The target lies above the ceiling's position by twice its local Y scale along its up axis. A
    // scale of 0.5 puts it 1 unit up.
    pathPositions[1] = ceiling.transform.position + ceiling.transform.up * ceiling.transform.localScale.y * 2;

    Disable();
    var particlePos = ceiling.transform.position + ceiling.transform.up * 0.5f;
    Instantiate(ceilParticles, particlePos, Quaternion.identity);
    // The tween moves the body in a straight line from the start to the target. Enable runs only
    // when the tween completes, and that restores input, physics and the collider.
    transform.DOPath(pathPositions, duration, PathType.Linear, PathMode.Full3D, 10).OnComplete(Enable);

    return true;
  }

  public void Disable()
  {
    _input.Disable();
    _rb.isKinematic = true;
    _collider.enabled = false;
  }

  private void Enable()
  {
    _input.Enable();
    _rb.isKinematic = false;
    _collider.enabled = true;
  }

  /// <summary>
  /// This uses real time, so the 0.2 s delay ignores Time.timeScale.
  /// </summary>
  private IEnumerator RestartGroundCheckCoroutine()
  {
    yield return new WaitForSecondsRealtime(0.2f);
    _checkGroundAgain = true;
  }
}
