/*
 * Player state used during a jump. Entering applies an upward impulse and records the pre-jump
 * velocity. Each physics step steers horizontally from camera-relative input, damps speed above a
 * cap and checks for ground below. Landing returns to the idle state, hands over the current
 * direction and plays a land sound. It can only land after a half-second realtime delay, so the
 * starting ground contact does not end the jump at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace _Project.Scripts.Player
{
    public class PlayerJumpState : PlayerState
    {
        public Vector3 debugVelocity;
        public float debugDrag;
        private Vector2 _currentDirection;
        private bool _canLand;
        private Vector3 _initialVelocity;

        /// <summary>
        /// Uses realtime seconds, so the 0.5 s delay ignores Time.timeScale.
        /// </summary>
        private IEnumerator WaitForLeavingFloor()
        {
            yield return new WaitForSecondsRealtime(0.5f);
            _canLand = true;
        }

        public override void UpdateState()
        {
        }

        public override void FixedUpdateState()
        {
            // Input y pushes along camera forward and x along camera right, each scaled by its own
            // component of jumpMoveAcceleration; the vertical part is then zeroed so steering
            // never adds lift.
            var addForce = playerStateMachine.camera.transform.forward * _currentDirection.y *
                          playerStateMachine.playerData.jumpMoveAcceleration.y +
                          playerStateMachine.camera.transform.right * _currentDirection.x *
                          playerStateMachine.playerData.jumpMoveAcceleration.x;
            addForce = new Vector3(addForce.x, 0, addForce.z);
            playerStateMachine.rigidbody.AddForce(addForce);

            if (playerStateMachine.rigidbody.velocity.magnitude > playerStateMachine.playerData.maxJumpVelocity)
            {
                // Drag scales with fixedDeltaTime*60, capped at 1: jumpDrag 0.1 at a 0.02 s step
                // gives 0.9, and at 0.01 s gives 1 - 0.1*0.6 = 0.94. Only x and z are damped, then
                // a share of the pre-jump velocity is added back.
                var drag = 1 - playerStateMachine.playerData.jumpDrag * Mathf.Min((Time.fixedDeltaTime * 60), 1);
                playerStateMachine.rigidbody.velocity = new Vector3(playerStateMachine.rigidbody.velocity.x * drag,
                                                            playerStateMachine.rigidbody.velocity.y,
                                                            playerStateMachine.rigidbody.velocity.z * drag) +
                                                        _initialVelocity *
                                                        playerStateMachine.playerData.jumpPriorInertia *
                                                        Time.fixedDeltaTime * 10.0f;
                // The re-added pre-jump velocity shrinks by 5% on each over-cap step.
                _initialVelocity *= 0.95f;
            }

            debugDrag = 1 - playerStateMachine.playerData.jumpDrag * Mathf.Min((Time.fixedDeltaTime * 60), 1);
            debugVelocity = playerStateMachine.rigidbody.velocity;

            var results = new RaycastHit[1];
            // The box half-extents are half the local scale, so the box matches the player's
            // scale; it is cast 0.05 units down on the ground layer, keeping one hit.
            Physics.BoxCastNonAlloc(transform.position,
                new Vector3(transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z / 2),
                Vector3.down, results, Quaternion.identity, 0.05f, playerStateMachine.groundLayer);

            if (results[0].collider != null && _canLand)
            {
                playerStateMachine.playerIdleState.dir = _currentDirection;
                playerStateMachine.ChangeState(playerStateMachine.playerIdleState);
                playerStateMachine.playerSounds.PlayLandSound();
            }
        }

        /// <summary>
        /// Uses the full local scale as half-extents, a box twice the landing check's size, and
        /// reports valid only when ground is found.
        /// </summary>
        public override bool TestValidState()
        {
            var results = new RaycastHit[1];
            Physics.BoxCastNonAlloc(transform.position,
                new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z), Vector3.down,
                results, Quaternion.identity, 0.05f, playerStateMachine.groundLayer);

            if (results[0].collider != null)
            {
                return true;
            }

            return false;
        }

        public override void EnterState()
        {
            _initialVelocity = playerStateMachine.rigidbody.velocity;
            playerStateMachine.rigidbody.AddForce(Vector3.up * playerStateMachine.playerData.jumpForce, ForceMode.Impulse);
            _canLand = false;
            StartCoroutine(WaitForLeavingFloor());
        }

        public override void ExitState()
        {
        }

        public override void DirectionInput(Vector2 direction)
        {
            _currentDirection = direction;
        }

        public override void JumpInput()
        {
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

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
