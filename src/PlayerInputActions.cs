using UnityEngine.InputSystem;

/// <summary>
/// The player's actions, as Unity generates them from the project's input asset: Move (W/A/S/D),
/// Interact (E), Reset (R) and CameraMovement (left and right arrows).
/// </summary>
public class PlayerInputActions
{
    public PlayerActions Player { get; } = new PlayerActions();

    public void Enable()
    {
        foreach (var action in Player.All)
        {
            action.Enable();
        }
    }

    public void Disable()
    {
        foreach (var action in Player.All)
        {
            action.Disable();
        }
    }

    public class PlayerActions
    {
        public PlayerActions()
        {
            Move.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
            CameraMovement.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/leftArrow")
                .With("Positive", "<Keyboard>/rightArrow");
        }

        public InputAction Move { get; } = new InputAction("Move", InputActionType.Value);
        public InputAction Interact { get; } = new InputAction("Interact", InputActionType.Button, "<Keyboard>/e");
        public InputAction Reset { get; } = new InputAction("Reset", InputActionType.Button, "<Keyboard>/r");
        public InputAction CameraMovement { get; } = new InputAction("CameraMovement", InputActionType.Value);

        internal InputAction[] All => new[] { Move, Interact, Reset, CameraMovement };
    }
}
