/*
 * Spins this object about its local Z axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateZAxis : MonoBehaviour
{
    [SerializeField] private int speed = 5;
    
    private void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
