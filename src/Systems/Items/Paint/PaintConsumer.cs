/*
 * Turns a surface into a one-time paint target. While it is unpainted and the player holds paint,
 * entering shows a prompt. Interacting spends one paint from the scene's PaintHolder, gives each
 * listed Image a random sprite, enables triggerCollider and marks the surface painted. Once it is
 * painted, an object named TriggerDeath entering the trigger permanently slows the monster and
 * raises OnTriggered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using _Project.Scripts.Monster;
using _Project.Scripts.Shared;
using _Project.Scripts.UI;
using Random = UnityEngine.Random;

namespace _Project.Scripts.Systems.Items.Paint
{
    public class PaintConsumer : MonoBehaviour, IInteractable
    {
        public bool IsPainted;
        private PaintHolder _paintHolder;
        public List<Image> image = new List<Image>();
        public List<Sprite> images = new List<Sprite>();

        public UnityEvent OnPainted = new UnityEvent();
        public UnityEvent OnTriggered = new UnityEvent();

        public Collider triggerCollider;

        private void Start()
        {
            // Looked up once here, after which OnEnter and Interact read its PaintCount.
            _paintHolder = FindAnyObjectByType<PaintHolder>();
        }

        public void OnEnter()
        {
            if (IsPainted) return;
            if (_paintHolder.PaintCount <= 0) return;

            Singleton<UICanvasHUDManager>.Instance.ShowPaintInteraction();
        }

        public void OnExit()
        {
            // Hidden unconditionally, even if OnEnter never showed the prompt.
            Singleton<UICanvasHUDManager>.Instance.HidePaintInteraction();
        }

        public void Interact()
        {
            if (IsPainted) return;
            if (_paintHolder.PaintCount <= 0) return;

            Debug.Log("[PaintConsumer] Interacted with paint.");

            foreach (var t in image)
            {
                // Each Image gets its own pick, with an index from 0 to images.Count - 1, so two
                // images can show the same sprite.
                t.sprite = images[Random.Range(0, images.Count)];
            }

            // Enabling the collider arms OnTriggerEnter, whose check ignores entries until the
            // surface is painted.
            triggerCollider.enabled = true;
            _paintHolder.ConsumePaint();
            
            Singleton<UICanvasHUDManager>.Instance.HidePaintInteraction();
            // Once this is set, later OnEnter and Interact calls return at once, so a surface
            // spends at most one paint.
            IsPainted = true;
            OnPainted?.Invoke();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.name == "TriggerDeath")
            {
                if (triggerCollider.enabled)
                {
                    var monsterBehavior = FindFirstObjectByType<MonsterBehavior>();
                    // The slow amount comes from the monster's own data field tagSlow.
                    monsterBehavior.SlowPermanent(monsterBehavior.monsterData.tagSlow);
                    OnTriggered?.Invoke();
                }
            }
        }
    }
}
