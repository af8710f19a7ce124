/*
 * Key pickup that gives one key to anything that enters with a KeyHolder on it or its children,
 * then removes itself. It also removes itself when the GameManager ends the light phase,
 * unsubscribing first in both cases. SelectionBase makes a click on a child select this object.
 */
using UnityEngine;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Items.Key
{
    [DisallowMultipleComponent]
    [SelectionBase]
    public class KeyGiver : MonoBehaviour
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
            if (!other.GetComponentInChildren<KeyHolder>()) return;

            other.GetComponentInChildren<KeyHolder>().AddKey();

            Singleton<GameManager>.Instance.OnLightPhaseEnded -= OnLightPhaseEnded;
            Destroy(gameObject);
        }
    }
}
