/*
 * Forwards player input to whatever state is current in the player state machine. The movement
 * vector is polled every frame, while run, jump and use arrive as Input System callbacks
 * subscribed in Start. Use first lets the current state handle the item, then asks the interactor
 * on the same object to try an interaction.
 */
using UnityEngine.InputSystem;
using UnityEngine;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Player
{
    public class PlayerInput : MonoBehaviour
    {
        private PlayerInputAction _inputAction;
        public PlayerStateMachine playerStateMachine;
        private PlayerInteractor _playerInteractor;

        void Start()
        {
            _playerInteractor = GetComponent<PlayerInteractor>();
            _inputAction = new PlayerInputAction();
            _inputAction.Enable();
            _inputAction.InGame.Run.performed += RunInput;
            _inputAction.InGame.Jump.performed += JumpInput;
            _inputAction.InGame.Use.performed += UseInput;
        }

        void OnDestroy()
        {
            _inputAction.Disable();
        }

       
        void Update()
        {
            // Direction is read every frame rather than through a callback, so the current state
            // also receives a zero vector when no direction is held.
            DirectionInput(_inputAction.InGame.Direction.ReadValue<Vector2>());
        }

        void DirectionInput(Vector2 dir)
        {
            playerStateMachine.currentState.DirectionInput(dir);
        }

        void RunInput(InputAction.CallbackContext callbackContext)
        {
            playerStateMachine.currentState.RunInput(callbackContext.ReadValueAsButton());
            // The button reading goes to the current state first and is then kept in isRunning on
            // the state machine.
            playerStateMachine.isRunning = callbackContext.ReadValueAsButton();
        }

        void UseInput(InputAction.CallbackContext callbackContext)
        {
            playerStateMachine.currentState.UseItem();
            // Joke runs only while doNeedSave is set, after the state's UseItem and before the
            // interaction attempt.
            if (playerStateMachine.doNeedSave)
            {
                playerStateMachine.Joke();
            }
            _playerInteractor.TryInteract();
        }

        void JumpInput(InputAction.CallbackContext callbackContext)
        {
            playerStateMachine.currentState.JumpInput();
        }
    }
}
