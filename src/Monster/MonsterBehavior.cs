/*
 * Drives a monster that chases the player with a NavMeshAgent and speeds up over time. After
 * InitMonster, a self-restarting coroutine re-targets the player, and Update turns the model
 * toward the player and ramps agent speed along an ease-in-out curve. _currentTime is the ramp
 * clock: Update advances it and SlowPermanent winds it back. GoAway ends the chase by sending the
 * agent to an EnemySpawnPoint in pulses of movement.
 */
using System.Collections;
using System.Collections.Generic;
using _Project.Scripts.Systems.SpawnPoints;
using FMODUnity;
using UnityEngine;
using UnityEngine.AI;

namespace _Project.Scripts.Monster
{
    public class MonsterBehavior : MonoBehaviour
    {
        public MonsterData monsterData;

        public GameObject monsterModel;

        /// <summary>
        /// When set, Start calls InitMonster; otherwise a caller must call it before Update reads
        /// player and the agent.
        /// </summary>
        [SerializeField] private bool _autoInit;

        [HideInInspector] public Rigidbody rigidbody;
        /// <summary>
        /// Seconds into the speed ramp, held between 0 and timeToGetMaxSpeed.
        /// </summary>
        public float _currentTime;

        public float currentSpeed;

        [SerializeField] private float dist;

        private NavMeshAgent _navMeshAgent;
        [SerializeField] private Transform player;

        private bool _goesAway;

        private void Start()
        {
            if (_autoInit)
            {
                InitMonster();
            }
        }

        public void InitMonster()
        {
            _navMeshAgent = GetComponent<NavMeshAgent>();

            // Needs an object tagged Player in the scene when this runs.
            player = GameObject.FindGameObjectWithTag("Player").transform;
            RuntimeManager.PlayOneShotAttached("event:/Monster/MonsterLayer", gameObject);

            StartCoroutine(PathLoop());

            _navMeshAgent.speed = monsterData.initialMoveSpeed;
            currentSpeed = monsterData.initialMoveSpeed;
            rigidbody = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            var playerDir = player.position - transform.position;
            monsterModel.transform.rotation = Quaternion.LookRotation(playerDir, Vector3.up);
            // Keeps only the yaw of the look rotation and pins the model's local X angle at -90.
            monsterModel.transform.localEulerAngles = new Vector3(-90, monsterModel.transform.localEulerAngles.y,
                monsterModel.transform.localEulerAngles.z);


            // After GoAway, the distance audio and the ramp clock stop, and speed follows
            // _isDraging: initialMoveSpeed while true, 0 while false.
            if (_goesAway)
            {
                _navMeshAgent.speed = 0;

                if (_isDraging)
                {
                    _navMeshAgent.speed = monsterData.initialMoveSpeed;
                }

                return;
            }

            // Example: with hearingDistance 20, a player 5 away gives 0.25, and anything beyond 20
            // gives 1.
            dist = Mathf.Clamp(Vector3.Distance(player.position, transform.position) / monsterData.hearingDistance,
                0, 1);
            RuntimeManager.StudioSystem.setParameterByName("Distance", dist);

            // Example with timeToGetMaxSpeed 10: at 2.5 s the curve gives 0.125, at 7.5 s 0.875,
            // and at 10 s it gives 1, so full finalMoveSpeed.
            _navMeshAgent.speed = Mathf.Lerp(monsterData.initialMoveSpeed, monsterData.finalMoveSpeed,
                easeInOutQuad(_currentTime / monsterData.timeToGetMaxSpeed));

            currentSpeed = Mathf.Lerp(monsterData.initialMoveSpeed, monsterData.finalMoveSpeed,
                easeInOutQuad(_currentTime / monsterData.timeToGetMaxSpeed));

            _currentTime += Time.deltaTime;
            _currentTime = Mathf.Min(_currentTime, monsterData.timeToGetMaxSpeed);
        }

        private float easeInOutQuad(float x)
        {
            // Quadratic ease on 0..1: it accelerates to 0.5 at the midpoint, then decelerates to
            // 1.
            return x < 0.5 ? 2 * x * x : 1 - Mathf.Pow(-2 * x + 2, 2) / 2;
        }

        /// <summary>
        /// Every 0.3 real seconds, which timeScale does not affect, it moves the destination to the
        /// player and starts a fresh copy of itself. The chain ends once _goesAway is set.
        /// </summary>
        private IEnumerator PathLoop()
        {
            yield return new WaitForSecondsRealtime(0.3f);
            if (!_goesAway)
            {
                _navMeshAgent.destination = player.position;
                StartCoroutine(PathLoop());
            }
        }

        IEnumerator WaitForLaugh()
        {
            yield return new WaitForSecondsRealtime(1.5f);

            RuntimeManager.PlayOneShotAttached("event:/Monster/MonsterLaugh", gameObject);

        }

        /// <summary>
        /// Takes slow seconds off the ramp clock, floored at 0, so speed drops along the same curve
        /// and climbs again. A laugh plays 1.5 real seconds later.
        /// </summary>
        public void SlowPermanent(float slow)
        {
            StartCoroutine(WaitForLaugh());
            _currentTime -= slow;
            _currentTime = Mathf.Max(_currentTime, 0);
        }


        public void GoAway()
        {
            _goesAway = true;
            // Targets whichever EnemySpawnPoint FindFirstObjectByType returns.
            _navMeshAgent.destination = FindFirstObjectByType<EnemySpawnPoint>().transform.position;
            StartCoroutine(DragAway());
        }

        /// <summary>
        /// Starts true, so the agent moves during the first 2 seconds after GoAway.
        /// </summary>
        bool _isDraging = true;

        /// <summary>
        /// Flips _isDraging every 2 real seconds for as long as the object lives, giving
        /// alternating move and stop phases.
        /// </summary>
        IEnumerator DragAway()
        {
            yield return new WaitForSecondsRealtime(2f);

            _isDraging = !_isDraging;

            StartCoroutine(DragAway());
        }
    }
}
