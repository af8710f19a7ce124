/*
 * Base class for every player state component. The state machine sets playerStateMachine and calls
 * the update hooks on the current state. It asks TestValidState before a switch, then calls
 * ExitState on the old state and EnterState on the new one. Input methods let each state react or
 * ignore input.
 */
using UnityEngine;

namespace _Project.Scripts.Player
{
    public abstract class PlayerState : MonoBehaviour
    {
        [HideInInspector]
        public PlayerStateMachine playerStateMachine;

        public abstract void UpdateState();
        public abstract void FixedUpdateState();
        public abstract bool TestValidState();
        public abstract void EnterState();
        public abstract void ExitState();

        public abstract void DirectionInput(Vector2 direction);
        public abstract void JumpInput();
        public abstract void RunInput(bool isActive);
        public abstract void UseItem();
        public abstract void TakeItem();
    }
}
