/// <summary>
/// Something a thrown tomato breaks when it hits it.
/// </summary>
public interface IBreakable
{
    void Break();
}
