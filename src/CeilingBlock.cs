/*
 * Marks an object as ascendable; its Ascend does nothing.
 */
using UnityEngine;

public class CeilingBlock : MonoBehaviour, IAscendable
{
    public void Ascend()
    {
    }
}
