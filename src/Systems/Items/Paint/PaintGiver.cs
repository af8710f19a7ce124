/*
 * Pickup that calls AddPaint on any PaintHolder found on or under a collider entering its trigger,
 * then destroys itself. It also destroys itself when the game manager raises its light-phase-ended
 * event.
 */
using _Project.Scripts.Shared;
using UnityEngine;

namespace _Project.Scripts.Systems.Items.Paint
{
    [DisallowMultipleComponent]
    [SelectionBase]
    public class PaintGiver : MonoBehaviour
    {
        private void Start()
        {
            Singleton<GameManager>.Instance.OnLightPhaseEnded += OnLightPhaseEnded;
        }

        private void OnLightPhaseEnded()
        {
            Singleton<GameManager>.Instance.OnLightPhaseEnded -= OnLightPhaseEnded;
            Destroy(gameObject);
        }

        private void OnTriggerEnter(Collider other)
        {
            var paintHolder = other.GetComponentInChildren<PaintHolder>();
            if (paintHolder == null) return;

            paintHolder.AddPaint();
            // Unsubscribe before destroying so the manager's event keeps no handler pointing at a
            // destroyed object.
            Singleton<GameManager>.Instance.OnLightPhaseEnded -= OnLightPhaseEnded;
            Destroy(gameObject);
        }
    }
}
