using UnityEngine;

/// <summary>
/// A block that a tomato destroys.
/// </summary>
public class BreakableBlock : MonoBehaviour, IBreakable
{
    public void Break()
    {
        Destroy(gameObject);
    }
}
