/*
 * Returns the object to 1.5 units above the last floor it saw once it drops below -negativeHeight.
 * The floor is sampled once _timeToCheck has passed since the last hit, then every frame until a
 * new hit.
 */
using UnityEngine;

public class RespawnSystem : MonoBehaviour
{
  [SerializeField] private LayerMask groundMask;
  [SerializeField] private float _timeToCheck;
  [SerializeField] private float negativeHeight;
  
  private float _lastTime;
  private Transform _floorTransform;

  private void Start()
  {
    _lastTime = Time.time;
  }

  private void Update()
  {
    // Ensure we wait the required amount of time before checking
    if (Time.time < _lastTime + _timeToCheck) return;
    
    // The floor and timer update only when the 1-unit ray hits groundMask.
    Physics.Raycast(transform.position, -transform.up, out var hit, 1f, groundMask);
    if (hit.collider != null)
    {
      _floorTransform = hit.transform;
      _lastTime = Time.time;
    }
    
    if (transform.position.y >= -negativeHeight) return;
    
    var respawnPosition = _floorTransform.position;
    respawnPosition.y += 1.5f;
    SoundManager.PlayDeath();
    transform.position = respawnPosition;
  }
}
