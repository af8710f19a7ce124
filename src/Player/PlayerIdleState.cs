/*
 * Idle state: on each physics step it bleeds off horizontal velocity and leaves vertical speed to
 * gravity. It hands control to the move, run or jump state as soon as matching input arrives. dir
 * is cleared on exit, and EnterState reads it to leave idle at once when a direction is already
 * set.
 */
using UnityEngine;

namespace _Project.Scripts.Player
{
    public class PlayerIdleState : PlayerState
    {
        [HideInInspector]
        public Vector2 dir;
        
        public override void UpdateState()
        {

        }

        public override void FixedUpdateState()
        {
            // Drag is scaled by fixedDeltaTime times 60, capped at 1. At a 0.02 s step that gives
            // 1.2, clamped to 1, so with moveDrag 0.1 the multiplier is 0.9.
            float dragMultiplier = 1 - playerStateMachine.playerData.moveDrag * Mathf.Min(Time.fixedDeltaTime * 60, 1);

            playerStateMachine.rigidbody.velocity = new Vector3(playerStateMachine.rigidbody.velocity.x * dragMultiplier, playerStateMachine.rigidbody.velocity.y, playerStateMachine.rigidbody.velocity.z * dragMultiplier);
        }

        public override bool TestValidState()
        {
            return true;
        }

        public override void EnterState()
        {
            // With no stored direction the player stays idle; otherwise it passes straight on to
            // running or moving, depending on isRunning.
            if (dir == Vector2.zero)
            {
                return;
            }

            if (playerStateMachine.isRunning)
            {
                playerStateMachine.ChangeState(playerStateMachine.playerRunState);
                return;
            }

            playerStateMachine.ChangeState(playerStateMachine.playerMoveState);

        }

        public override void ExitState()
        {
            dir = Vector2.zero;
        }

        public override void DirectionInput(Vector2 direction)
        {
            // A zero direction keeps the player idle; any other direction picks run or move by the
            // same rule as EnterState.
            if (direction == Vector2.zero)
            {
                return;
            }

            if (playerStateMachine.isRunning)
            {
                playerStateMachine.ChangeState(playerStateMachine.playerRunState);
                return;
            }

            playerStateMachine.ChangeState(playerStateMachine.playerMoveState);

        }

        public override void JumpInput()
        {
            // Idle does no ground check here; the jump state's TestValidState decides whether the
            // switch happens.
            playerStateMachine.ChangeState(playerStateMachine.playerJumpState);
        }

        public override void RunInput(bool isActive)
        {
            
        }

        public override void TakeItem()
        {
            
        }

        public override void UseItem()
        {
            
        }

        void Start()
        {
            
        }

        void Update()
        {
            
        }
    }
}
