/*
 * Plays the death sequence. On entry it frees the rigidbody's rotation, tethers the player to the
 * monster with a spring joint and sends the monster away. After 1.5 real seconds it freezes
 * rotation again, and after 3 real seconds it reports the death to the GameManager. Every input
 * and update hook is empty, so input can't move the player out of this state.
 */
using System.Collections;
using UnityEngine;
using _Project.Scripts.Monster;
using _Project.Scripts.Shared;
using _Project.Scripts.Systems;

namespace _Project.Scripts.Player
{
    public class PlayerDeathState : PlayerState
    {
        [HideInInspector]
        public Vector2 dir;
        private SpringJoint _springJoint;

        public override void UpdateState()
        {
 
        }

        public override void FixedUpdateState()
        {
            
        }

        public override bool TestValidState()
        {
            // Always valid, so ChangeState never refuses a switch to death.
            return true;
        }

        public override void EnterState()
        {
            MonsterBehavior monster = FindFirstObjectByType<MonsterBehavior>();
            // Clearing every constraint lets the body tumble while the joint pulls it, and
            // angularDrag 1 damps that spin.
            playerStateMachine.rigidbody.constraints = RigidbodyConstraints.None;
            playerStateMachine.rigidbody.angularDrag = 1f;
            
            // A new joint is added on each entry and connected to the monster's rigidbody, so the
            // player is dragged along as the monster leaves.
            _springJoint = this.gameObject.AddComponent<SpringJoint>();
            _springJoint.connectedBody = monster.rigidbody;
            _springJoint.enableCollision = true;
            _springJoint.spring = 50f;
            
            monster.GoAway();
            // Both coroutines wait in real time, so changing Time.timeScale doesn't delay them.
            StartCoroutine(Freeze());
            StartCoroutine(RetryAfterDelay());
        }

        private IEnumerator RetryAfterDelay()
        {
            yield return new WaitForSecondsRealtime(3f);
            
            Singleton<GameManager>.Instance.OnPlayerDeath();
        }
        
        private IEnumerator Freeze()
        {
            yield return new WaitForSecondsRealtime(1.5f);
            playerStateMachine.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        }

        public override void ExitState()
        {
            dir = Vector2.zero;
        }

        public override void DirectionInput(Vector2 direction)
        {
            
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

        void Start()
        {
            // Takes any SpringJoint already present at startup; EnterState later overwrites this
            // reference with the joint it adds.
            _springJoint = GetComponent<SpringJoint>();
        }


        void Update()
        {
            
        }
    }
}
