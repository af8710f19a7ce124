/*
 * Drives the player. On Start it finds its sibling state components, links each one back to itself
 * and makes idle current. It then forwards Update and FixedUpdate to the current state. States
 * switch through ChangeState, which asks the target whether it may be entered, exits the old state
 * and enters the new one. Trigger colliders named TriggerDeath and TriggerSave start the death
 * state or show a candy prompt, and Joke spends a candy to slow the monster.
 */
using _Project.Scripts.Systems.Items.Candy;
using UnityEngine;
using Cinemachine;
using _Project.Scripts.Shared;
using _Project.Scripts.UI;
using _Project.Scripts.Monster;

namespace _Project.Scripts.Player
{
    public class PlayerStateMachine : MonoBehaviour
    {
        public PlayerData playerData;
        public PlayerState currentState;
        [HideInInspector]
        public Rigidbody rigidbody;
        public Camera camera;
        public CinemachineVirtualCamera virtualCamera;
        [HideInInspector]
        public CinemachinePOV PovCam;
        public LayerMask groundLayer;
        [HideInInspector]
        public bool isRunning;
        [HideInInspector]
        public bool doNeedSave;
        [HideInInspector]
        public PlayerSounds playerSounds;

        [HideInInspector]
        public PlayerMoveState playerMoveState;
        [HideInInspector]
        public PlayerIdleState playerIdleState;
        [HideInInspector]
        public PlayerJumpState playerJumpState;
        [HideInInspector]
        public PlayerRunState playerRunState;
        [HideInInspector]
        public PlayerDeathState playerDeathState;

        void Start()
        {
            // Locks the cursor for mouse look.
            Cursor.lockState = CursorLockMode.Locked;
            PovCam = virtualCamera.GetCinemachineComponent<CinemachinePOV>();
            playerSounds = GetComponent<PlayerSounds>();

            rigidbody = GetComponent<Rigidbody>();
            playerRunState = GetComponent<PlayerRunState>();
            playerIdleState = GetComponent<PlayerIdleState>();
            playerJumpState = GetComponent<PlayerJumpState>();
            playerMoveState = GetComponent<PlayerMoveState>();
            playerDeathState = GetComponent<PlayerDeathState>();

            // Each state reaches the rigidbody, the data and the other states through this back
            // reference, so it must be set before any state method runs.
            playerRunState.playerStateMachine = this;
            playerIdleState.playerStateMachine = this;
            playerJumpState.playerStateMachine = this;
            playerMoveState.playerStateMachine = this;
            playerDeathState.playerStateMachine = this;

            // Idle is current from the start without EnterState being called.
            currentState = playerIdleState;
        }

        void Update()
        {
            // Camera speed is copied from the asset every frame, so editing the asset during play
            // takes effect at once.
            PovCam.m_VerticalAxis.m_MaxSpeed = playerData.cameraSpeed;
            PovCam.m_HorizontalAxis.m_MaxSpeed = playerData.cameraSpeed;
            currentState.UpdateState();
        }

        void FixedUpdate()
        {
            // Draws a red line for 0.1 s from the top of the object one unit down and along the
            // camera's flattened forward.
            Debug.DrawLine(transform.position + new Vector3(0, transform.localScale.y, 0), transform.position + new Vector3(0, transform.localScale.y, 0) + Vector3.down + new Vector3(camera.transform.forward.x, 0, camera.transform.forward.z), Color.red, 0.1f);
            currentState.FixedUpdateState();
        }

        /// <summary>
        /// Returns 1 and keeps the current state when the target refuses, and returns 0 after
        /// switching. Targeting the current state runs its ExitState and then EnterState again.
        /// </summary>
        public int ChangeState(PlayerState newState)
        {
            if (!newState.TestValidState())
            {
                return 1;
            }

            // ExitState runs before the field changes. So when a state's EnterState calls
            // ChangeState again, as idle does, it is already current and is exited properly.
            currentState.ExitState();
            currentState = newState;
            currentState.EnterState();
            return 0;
        }

        public void Joke()
        {
            CandyHolder candyHolder = FindFirstObjectByType<CandyHolder>();
            // Does nothing with no candy; otherwise it uses one and applies the monster's jokeSlow
            // as a permanent slow.
            if (candyHolder.CandyCount > 0)
            {
                candyHolder.ConsumeCandy(); 
                MonsterBehavior monsterBehavior = FindFirstObjectByType<MonsterBehavior>();
                monsterBehavior.SlowPermanent(monsterBehavior.monsterData.jokeSlow);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // Triggers are matched by object name, so a renamed trigger in the scene no longer
            // causes death or the save prompt.
            if (other.gameObject.name == "TriggerDeath")
            {
                ChangeState(playerDeathState);
            }

            if (other.gameObject.name == "TriggerSave")
            {
                // The prompt appears only while the player carries at least one candy, and
                // doNeedSave records that the player stands inside the save trigger.
                if (FindFirstObjectByType<CandyHolder>().CandyCount > 0)
                {
                    Singleton<UICanvasHUDManager>.Instance.ShowCandyInteraction();
                    doNeedSave = true;
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            // Leaving hides the prompt and clears the flag even if the prompt was never shown.
            if (other.gameObject.name == "TriggerSave")
            {
                Singleton<UICanvasHUDManager>.Instance.HideCandyInteraction();
                doNeedSave = false;
            }
        }
    }
}
