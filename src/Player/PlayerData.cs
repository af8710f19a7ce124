/*
 * Holds tunable movement, jump and camera values as a ScriptableObject asset that
 * PlayerStateMachine references through its playerData field. The idle state and the state machine
 * read these values while playing.
 */
using UnityEngine;

namespace _Project.Scripts.Player
{
    [CreateAssetMenu(fileName = "PlayerData", menuName = "ScriptableObjects/Datas/PlayerData", order = 1)]
    public class PlayerData : ScriptableObject
    {
        public Vector3 moveAcceleration;
        public Vector3 moveRunAcceleration;
        
        public float maxVelocity;
        public float maxRunVelocity;

        public float stairSlow;

        /// <summary>
        /// The idle state multiplies x and z velocity by 1 minus moveDrag on each physics step, so
        /// 0.1 keeps 90% of horizontal speed per step.
        /// </summary>
        public float moveDrag;
        public float moveRunDrag;
        public float moveInertia;
        
        public float jumpForce;
        public Vector2 jumpMoveAcceleration;
        public float maxJumpVelocity;
        public float jumpDrag;
        public float jumpPriorInertia;

        public float cameraSpeed;
    }
}
