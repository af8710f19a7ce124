/*
 * Builds the four in-game input actions, each bound to one control path, and enables or disables
 * all of them together.
 */
using UnityEngine.InputSystem;

namespace _Project.Scripts.Shared
{
    // The player's input actions, as generated from the project's input actions asset.
    public class PlayerInputAction
    {
        public readonly InGameActions InGame = new InGameActions();

        public void Enable()
        {
            InGame.Direction.Enable();
            InGame.Run.Enable();
            InGame.Jump.Enable();
            InGame.Use.Enable();
        }

        public void Disable()
        {
            InGame.Direction.Disable();
            InGame.Run.Disable();
            InGame.Jump.Disable();
            InGame.Use.Disable();
        }

        public class InGameActions
        {
            /// <summary>
            /// Direction is a Value, read by polling; Run is PassThrough, so it performs on each
            /// change, press and release; Jump and Use are Buttons that perform once per press.
            /// </summary>
            public readonly InputAction Direction = new InputAction("Direction", InputActionType.Value, "<Gamepad>/leftStick");
            public readonly InputAction Run = new InputAction("Run", InputActionType.PassThrough, "<Keyboard>/leftShift");
            public readonly InputAction Jump = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");
            public readonly InputAction Use = new InputAction("Use", InputActionType.Button, "<Keyboard>/e");
        }
    }
}
