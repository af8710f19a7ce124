/*
 * Runs one round of the game. On Start it bakes the navmesh, places the player on a random spawn
 * point, fades the HUD in and, when enabled, starts a timed light phase that chains into a dark
 * phase. Each phase ticks once per second, raising OnPhaseTimerChanged, and stops early once
 * CanResetGame turns true. Surviving the dark phase sets the win state, while a death reported
 * through OnPlayerDeath sets the defeat state. Either way CanResetGame unlocks the reset input,
 * which fades out, stops FMOD audio and reloads the main scene.
 */
using System;
using System.Collections;
using FMOD;
using FMODUnity;
using Unity.AI.Navigation;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using _Project.Scripts.Monster;
using _Project.Scripts.Player;
using _Project.Scripts.Shared;
using _Project.Scripts.Systems.Dimension;
using _Project.Scripts.Systems.SpawnPoints;
using _Project.Scripts.UI;
using Debug = UnityEngine.Debug;
using SceneType = _Project.Scripts.Shared.SceneType;
using Random = UnityEngine.Random;

namespace _Project.Scripts.Systems
{
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// When false, Start skips StartGame, and the phases begin only if StartGame is called from
        /// elsewhere.
        /// </summary>
        [SerializeField] private bool _startGameOnAwake = true;
        [FormerlySerializedAs("_gameManagerData")] public GameManagerData GameManagerData;
        
        
        /// <summary>
        /// Subscribed in Start only after GameManagerData passes its null check. The handler
        /// ignores presses until CanResetGame is true.
        /// </summary>
        [SerializeField] private InputAction _resetGameInputAction;
        
        /// <summary>
        /// Set true either by OnPlayerDeath or by finishing the dark phase. Both phase loops check
        /// it after each one-second wait and stop early, and the reset handler requires it.
        /// </summary>
        public bool CanResetGame = false;
        /// <summary>
        /// Holds the elapsed seconds of the current phase. Each phase loop writes 1, 2, 3 and so
        /// on, starting over from 1 when the dark phase begins.
        /// </summary>
        public int CurrentTimeInSeconds;
        [SerializeField] private FMODUnity.EventReference _defeatSound;
        [SerializeField] private FMODUnity.EventReference _victorySound;
        /// <summary>
        /// Receives the previous and new elapsed seconds, for example (0, 1) and then (1, 2) for
        /// the first two ticks of a phase.
        /// </summary>
        public Action<int, int> OnPhaseTimerChanged;
        public Action OnLightPhaseStarted;
        public Action OnLightPhaseEnded;
        public Action OnDarkPhaseStarted;
        public Action OnDarkPhaseEnded;

        private NavMeshSurface _navMeshSurface;
        /// <summary>
        /// Set when the dark phase completes, so a later OnPlayerDeath returns at once and the
        /// defeat screen cannot replace the victory screen.
        /// </summary>
        private bool _hasWin = false;

        // Tout commence, bonne chance à vous héros.
        private void Start()
        {
            // Baked at startup so navigation matches the loaded scene. OnDoorOpened rebakes this
            // same surface.
            _navMeshSurface = FindFirstObjectByType<NavMeshSurface>();
            _navMeshSurface.BuildNavMesh();
            Debug.Log("[GameManager] NavMeshSurface built.");

            TeleportPlayerAtRandomPosition();

            Singleton<UICanvasHUDManager>.Instance.FadeIn();
            
            // Returning here also skips enabling the reset input, so without data the game can
            // neither start nor be reset.
            if (GameManagerData == null)
            {
                Debug.LogError("[GameManager] GameManagerData is null.", this);
                return;
            }

            if (_startGameOnAwake)
            {
                Debug.Log("[GameManager] Starting game on awake.");
                StartGame();
            }
            
            _resetGameInputAction.Enable();
            _resetGameInputAction.performed += ResetGameInputActionOnPerformed;
        }

        private void OnDisable()
        {
            _resetGameInputAction.Disable();
            // Pairs with the subscription in Start so the handler is detached when this component
            // is disabled.
            _resetGameInputAction.performed -= ResetGameInputActionOnPerformed;
        }

        public void StartGame()
        {
            Debug.Log("[GameManager] Game started.");
            StartCoroutine(LightPhaseCoroutine());
        }

        private void ResetGameInputActionOnPerformed(InputAction.CallbackContext context)
        {
            if (!CanResetGame)
            {
                Debug.Log("[GameManager] Can't reset game yet.");
                return;
            }

            Debug.Log("[GameManager] Reset game input action performed.");
            StartCoroutine(ResetGameCoroutine());
        }
        
        
        
        private IEnumerator ResetGameCoroutine()
        {
            Debug.Log("[GameManager] Game reset.");
            
            Singleton<UICanvasHUDManager>.Instance.FadeOut();
            // Waiting for the HUD's own fade duration lets the fade finish before the scene is
            // replaced.
            yield return new WaitForSeconds(Singleton<UICanvasHUDManager>.Instance.GetFadeOutDuration());
            
            // Stopping the master channel group halts the sounds still playing, such as the
            // current music, before the main scene reloads.
            RuntimeManager.CoreSystem.getMasterChannelGroup(out var channelGroup);
            channelGroup.stop();
            
            // The scene is loaded by the enum member's name, so that name must match the scene's
            // name.
            SceneManager.LoadScene(SceneType.MainScene.ToString());
        }
        
        private IEnumerator LightPhaseCoroutine()
        {
            Debug.Log("[GameManager] Light phase started.");
            Singleton<MusicManager>.Instance.OnLightPhaseStarted();
            OnLightPhaseStarted?.Invoke();

            // The wait comes before the update, so the first tick arrives one second in. A
            // duration of 3 gives ticks (0,1), (1,2), (2,3). A duration of 0 or less skips the
            // loop and ends the phase at once.
            for (var i = 1; i <= GameManagerData.LightPhaseDurationInSeconds; i++)
            {
                yield return new WaitForSeconds(1);
                
                
                // A death during the phase breaks the loop here, and the check below then skips
                // the dimension switch and the dark phase.
                if (CanResetGame)
                    break;
                
                CurrentTimeInSeconds = i;
                OnPhaseTimerChanged?.Invoke(CurrentTimeInSeconds - 1, CurrentTimeInSeconds);
            }

            if (!CanResetGame)
            {
                Debug.Log("[GameManager] Light phase ended.");
                OnLightPhaseEnded?.Invoke();
                // The dimension switches before the dark phase coroutine starts, so the monster is
                // placed and the horror music begins after the switch.
                Singleton<DimensionManager>.Instance.SwitchToDarkDimension();

                StartCoroutine(DarkPhaseCoroutine());
            }
        }

        private IEnumerator DarkPhaseCoroutine()
        {
            Debug.Log("[GameManager] Dark phase started.");

            // The farthest spawn point is measured from the player's position at this moment.
            TeleportAndActivateMonsterAtFarthestPosition();

            Singleton<MusicManager>.Instance.OnDarkPhaseStarted();
            OnDarkPhaseStarted?.Invoke();

            for (var i = 1; i <= GameManagerData.DarkPhaseDurationInSeconds; i++)
            {
                yield return new WaitForSeconds(1);
                
                if (CanResetGame)
                    break;
                
                CurrentTimeInSeconds = i; 
                OnPhaseTimerChanged?.Invoke(CurrentTimeInSeconds - 1, CurrentTimeInSeconds);
            }

            // Reaching here with CanResetGame still false means the player lasted the whole dark
            // phase, which counts as a victory.
            if (!CanResetGame)
            {
                Debug.Log("[GameManager] Dark phase ended.");
                OnDarkPhaseEnded?.Invoke();
                CanResetGame = true;
                _hasWin = true;
                
                Singleton<UICanvasHUDManager>.Instance.ShowRestartInteraction();
                Singleton<UICanvasHUDManager>.Instance.ShowVictory();
                
                RuntimeManager.PlayOneShot(_victorySound);
                
                // Désactiver juste le monstre.
                var monster = FindFirstObjectByType<MonsterBehavior>();
                // FindFirstObjectByType looks only at active objects, and the monster was
                // activated when the dark phase began. Hiding it removes it from play after the
                // win.
                GameObject monsterGameObject = monster.gameObject;
                if (monsterGameObject != null)
                    monsterGameObject.SetActive(false);
            }
        }
        

        /// <summary>
        /// Setting CanResetGame also makes a running phase loop break at its next tick, so no
        /// further phase-end events fire after a death.
        /// </summary>
        public void OnPlayerDeath()
        {
            if (_hasWin)
                return;
        
            CanResetGame = true;
            Singleton<UICanvasHUDManager>.Instance.ShowRestartInteraction();
            Singleton<UICanvasHUDManager>.Instance.ShowDefeat();
            
            RuntimeManager.PlayOneShot(_defeatSound);
        }
        
        
        
        
        private void OnDestroy()
        {
            // Stops any phase or reset coroutine still running on this object.
            StopAllCoroutines();
        }

        
        
        


        private void TeleportPlayerAtRandomPosition()
        {
            StartCoroutine(TeleportPlayerAtRandomPositionCoroutine());
        }
        
        /// <summary>
        /// Runs as a coroutine only so it can yield one frame after moving the player. Start
        /// continues without waiting for it.
        /// </summary>
        private IEnumerator TeleportPlayerAtRandomPositionCoroutine()
        {
            var player = FindFirstObjectByType<PlayerStateMachine>().gameObject;
            if (player == null)
            {
                Debug.LogError("[GameManager] No player found.", this);
                yield break;
            }
            
            var spawnPoints = FindObjectsByType<PlayerSpawnPoint>(FindObjectsSortMode.None);
            if (spawnPoints.Length == 0)
            {
                Debug.LogError("[GameManager] No player spawn points found.", this);
                yield break;
            }
            
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Length - 1.
            var randomSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
            player.transform.position = randomSpawnPoint.transform.position;
            
            // Wait one frame to make sure the player is placed.
            yield return null;
        }

        private void TeleportAndActivateMonsterAtFarthestPosition()
        {
            var player = FindFirstObjectByType<PlayerStateMachine>().gameObject;
            if (player == null)
            {
                Debug.LogError("[GameManager] No player found.", this);
                return;
            }
            
            // Inactive objects are included because the monster is only switched on further down,
            // when the dark phase starts.
            var monster = FindAnyObjectByType<MonsterBehavior>(FindObjectsInactive.Include);
            if (monster == null)
            {
                Debug.LogError("[GameManager] No monster found.", this);
                return;
            }
            
            var spawnPoints = FindObjectsByType<EnemySpawnPoint>(FindObjectsSortMode.None);
            if (spawnPoints.Length == 0)
            {
                Debug.LogError("[GameManager] No monster spawn points found.", this);
                return;
            }
            
            // Trie le tableau en fonction de la distance
            Array.Sort(spawnPoints, (spawnPointA, spawnPointB) =>
            {
                // Each comparison recomputes both distances from the player's current position,
                // and CompareTo yields ascending order.
                float distanceA = Vector3.Distance(player.transform.position, spawnPointA.transform.position);
                float distanceB = Vector3.Distance(player.transform.position, spawnPointB.transform.position);
                return distanceA.CompareTo(distanceB);
            });
            
            // Récupérer le point d'apparition du monstre le plus éloigné du joueur
            var farthestSpawnPoint = spawnPoints[spawnPoints.Length - 1];
            // After the ascending sort the last element is the farthest. Distances 5, 20 and 12
            // sort to 5, 12, 20, so the point at 20 is used.
            monster.transform.position = farthestSpawnPoint.transform.position;
            // The position is set before activation and InitMonster, so the monster starts from
            // the chosen spawn point.
            monster.gameObject.SetActive(true);
            monster.InitMonster();
        }

        public void OnDoorOpened()
        {
            // Rebaking makes the navigation data reflect the scene after the door change.
            _navMeshSurface.BuildNavMesh();
            Debug.Log("[GameManager] NavMeshSurface built.");
        }
    }
}
