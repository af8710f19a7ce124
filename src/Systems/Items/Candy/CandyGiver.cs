/*
 * Pickup that gives one candy to anything that enters with a CandyHolder on it or its children,
 * then destroys itself. It also destroys itself when the GameManager reports that the light phase
 * ended. Both paths unsubscribe first, so the event keeps no handler for a destroyed giver.
 */
using UnityEngine;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Items.Candy
{
    public class CandyGiver : MonoBehaviour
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
            if (!other.GetComponentInChildren<CandyHolder>()) return;

            other.GetComponentInChildren<CandyHolder>().AddCandy();

            Singleton<GameManager>.Instance.OnLightPhaseEnded -= OnLightPhaseEnded;
            Destroy(gameObject);
        }
    }
}
