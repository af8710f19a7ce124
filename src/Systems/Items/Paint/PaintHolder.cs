/*
 * Counts the paint the player carries. Adding or consuming changes the count by one, plays an FMOD
 * one-shot and updates the HUD, and consuming also fires the Paint animator trigger.
 */
using FMODUnity;
using UnityEngine;
using _Project.Scripts.Shared;
using _Project.Scripts.UI;

namespace _Project.Scripts.Systems.Items.Paint
{
    public class PaintHolder : MonoBehaviour
    {
        /// <summary>
        /// The trigger name is hashed once and reused on every consume.
        /// </summary>
        private static readonly int Paint = Animator.StringToHash("Paint");
        
        public int PaintCount;

        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private EventReference _paintAddSound;
        [SerializeField]
        private EventReference _paintSound;

        private void Awake()
        {
            // Starts at zero when the component wakes, whatever the inspector holds.
            PaintCount = 0;
        }

        public void AddPaint()
        {
            PaintCount++;

            RuntimeManager.PlayOneShot(_paintAddSound);

            Singleton<UICanvasHUDManager>.Instance.OnPaintAdded(PaintCount);

            Debug.Log("[PaintHolder] Added paint. Current paint count : " + PaintCount);
        }
        public void ConsumePaint()
        {
            // The count drops before the HUD call, so the HUD shows the value after use, e.g. 3
            // becomes 2.
            PaintCount--;
            _animator.SetTrigger(Paint);

            Singleton<UICanvasHUDManager>.Instance.OnPaintRemoved(PaintCount);

            RuntimeManager.PlayOneShot(_paintSound);

            Debug.Log("[PaintHolder] Consumed paint. Current paint count : " + PaintCount);
        }
    }
}
