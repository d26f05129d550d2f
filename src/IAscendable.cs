/// <summary>
/// Something the carrot can lift the player onto; PlayerController looks for it above the player.
/// </summary>
public interface IAscendable
{
    void Ascend();
}
