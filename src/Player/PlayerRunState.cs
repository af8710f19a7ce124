/*
 * Running state, built on the same per-physics-step scheme as walking: stair raycast,
 * camera-relative push, inertia damping, and drag above a speed cap. It is tuned by
 * moveRunAcceleration, maxRunVelocity and moveRunDrag. Releasing run returns to the move state,
 * zero direction goes to idle, and jump goes to the jump state. EnterState and ExitState toggle
 * playerSounds.isRunning around a footstep call.
 */
using UnityEngine;

namespace _Project.Scripts.Player
{
    public class PlayerRunState : PlayerState
    {
        public float debugVelocity;
        public float debugDrag;
        private Vector2 _currentDirection;
        public bool isStair;

        public override void UpdateState()
        {
        }

        public override void FixedUpdateState()
        {
            // Casts from one localScale.y above the pivot, down and forward along the flattened
            // camera forward. The forward part is weighted twice the downward part before Ray
            // normalizes it.
            var ray = new Ray(transform.position + new Vector3(0, transform.localScale.y, 0),
                Vector3.down + new Vector3(playerStateMachine.camera.transform.forward.x, 0,
                    playerStateMachine.camera.transform.forward.z) * 2);

            // A groundLayer hit within 1.5 times localScale.y marks stairs.
            isStair = Physics.Raycast(ray, transform.localScale.y * 1.5f, playerStateMachine.groundLayer);

            // Components of moveRunAcceleration: x scales strafing and y scales forward input.
            // Backward input uses z below.
            var addForce = playerStateMachine.camera.transform.forward * _currentDirection.y *
                          playerStateMachine.playerData.moveRunAcceleration.y +
                          playerStateMachine.camera.transform.right * _currentDirection.x *
                          playerStateMachine.playerData.moveRunAcceleration.x;

            if (_currentDirection.y < 0)
            {
                addForce = playerStateMachine.camera.transform.forward * _currentDirection.y *
                               playerStateMachine.playerData.moveRunAcceleration.z +
                           playerStateMachine.camera.transform.right * _currentDirection.x *
                           playerStateMachine.playerData.moveRunAcceleration.x;
            }

            // Zeroing y keeps the push horizontal. Stairs use the same stairSlow multiplier as
            // walking.
            addForce = new Vector3(addForce.x, 0, addForce.z) *
                       (isStair ? playerStateMachine.playerData.stairSlow : 1);

            // Damping uses the same moveInertia as walking; only the acceleration, cap and drag
            // differ. With fixedDeltaTime 0.02 the factor caps at 1.
            var inertia = playerStateMachine.playerData.moveInertia *
                          Mathf.Min((Time.fixedDeltaTime * 60), 1);
            playerStateMachine.rigidbody.velocity = new Vector3(playerStateMachine.rigidbody.velocity.x * inertia,
                playerStateMachine.rigidbody.velocity.y,
                inertia * playerStateMachine.rigidbody.velocity.z);

            playerStateMachine.rigidbody.AddForce(addForce);

            // The check sees velocity before this step's force is integrated. Example: moveRunDrag
            // 0.05 with a factor of 1 scales horizontal speed by 0.95 per step while above
            // maxRunVelocity.
            if (new Vector3(playerStateMachine.rigidbody.velocity.x, 0, playerStateMachine.rigidbody.velocity.z).magnitude >
                playerStateMachine.playerData.maxRunVelocity)
            {
                var drag = 1 - playerStateMachine.playerData.moveRunDrag * Mathf.Min((Time.fixedDeltaTime * 60), 1);
                playerStateMachine.rigidbody.velocity = new Vector3(playerStateMachine.rigidbody.velocity.x * drag,
                    playerStateMachine.rigidbody.velocity.y,
                    playerStateMachine.rigidbody.velocity.z * drag);
            }

            // Recomputed every step for the inspector, whether or not the cap was exceeded.
            debugDrag = 1 - playerStateMachine.playerData.moveRunDrag * Mathf.Min((Time.fixedDeltaTime * 60), 1);
            debugVelocity = playerStateMachine.rigidbody.velocity.magnitude;
        }

        public override bool TestValidState()
        {
            return true;
        }

        public override void EnterState()
        {
            // isRunning is set before the footstep call so that call sees the running state.
            playerStateMachine.playerSounds.isRunning = true;
            playerStateMachine.playerSounds.PlayFootStepSound();

        }

        public override void ExitState()
        {
            playerStateMachine.playerSounds.isRunning = false;
            playerStateMachine.playerSounds.PlayFootStepSound();
        }

        public override void DirectionInput(Vector2 direction)
        {
            // Kept for FixedUpdateState; a zero vector switches to idle immediately.
            _currentDirection = direction;

            if (_currentDirection == Vector2.zero)
            {
                playerStateMachine.ChangeState(playerStateMachine.playerIdleState);
            }
        }

        public override void JumpInput()
        {
            playerStateMachine.ChangeState(playerStateMachine.playerJumpState);
        }

        public override void RunInput(bool isActive)
        {
            // Only a release acts; a repeated press while running is ignored.
            if (!isActive)
            {
                playerStateMachine.ChangeState(playerStateMachine.playerMoveState);
            }
        }

        public override void TakeItem()
        {
        }

        public override void UseItem()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
