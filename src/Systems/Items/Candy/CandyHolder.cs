/*
 * Counts the candies the player carries. AddCandy and ConsumeCandy change the count by one, play
 * an FMOD one-shot and send the new count to the HUD. Consuming also fires the Candy animator
 * trigger. The state machine's Joke checks that the count is above zero before consuming.
 */
using FMODUnity;
using UnityEngine;
using _Project.Scripts.Shared;
using _Project.Scripts.UI;

namespace _Project.Scripts.Systems.Items.Candy
{
    [DisallowMultipleComponent]
    public class CandyHolder : MonoBehaviour
    {
        /// <summary>
        /// The trigger name is hashed once, so SetTrigger doesn't look up the string on every call.
        /// </summary>
        private static readonly int Candy = Animator.StringToHash("Candy");
        public int CandyCount;
        
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private EventReference _candyAddSound;
        [SerializeField]
        private EventReference _candySound;

        private void Awake()
        {
            // Starts at zero each time the component wakes, whatever value the inspector holds.
            CandyCount = 0;
        }
        public void AddCandy()
        {
            CandyCount++;

            RuntimeManager.PlayOneShot(_candyAddSound);

            Singleton<UICanvasHUDManager>.Instance.OnCandyAdded(CandyCount);

            Debug.Log("[CandyHolder] Added candy. Current candy count : " + CandyCount);
        }
        public void ConsumeCandy()
        {
            // The count is lowered before the HUD call, so the HUD gets the value after use, e.g.
            // 2 becomes 1.
            CandyCount--;
            _animator.SetTrigger(Candy);

            Singleton<UICanvasHUDManager>.Instance.OnCandyRemoved(CandyCount);

            RuntimeManager.PlayOneShot(_candySound);

            Debug.Log("[CandyHolder] Consumed candy. Current candy count : " + CandyCount);
        }
    }
}
