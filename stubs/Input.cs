// Stand-in for the Unity engine, not Unity's code: keys, mouse, cursor and player input, as set by
// whoever drives the frames (Engine.Step).
namespace UnityEngine
{
    public enum KeyCode { E, N, Escape, Mouse0 }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Input
    {
        /// <summary>True in the frame in which the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Cursor
    {
        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
    }
}

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        private readonly KeyCode key;
        public ButtonControl(KeyCode key) => this.key = key;
        public bool wasPressedThisFrame => Input.GetKeyDown(key);
    }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public readonly ButtonControl eKey = new ButtonControl(KeyCode.E), nKey = new ButtonControl(KeyCode.N);
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public readonly ButtonControl leftButton = new ButtonControl(KeyCode.Mouse0);
        /// <summary>Pixels from the bottom left of the screen.</summary>
        public readonly Vector2Control position = new Vector2Control();
    }

    public class PlayerInput : Behaviour
    {
        public bool inputIsActive { get; private set; } = true;
        public void ActivateInput() => inputIsActive = true;
        public void DeactivateInput() => inputIsActive = false;
    }
}
