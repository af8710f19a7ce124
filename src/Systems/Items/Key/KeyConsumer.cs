/*
 * Door lock trigger. When something enters carrying a KeyHolder with at least one key, it takes
 * one key, raises OnKeyConsumed for reactions wired in the scene and tells the GameManager that a
 * door opened. Its box is drawn as a magenta gizmo.
 */
using UnityEngine;
using UnityEngine.Events;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Items.Key
{
    [RequireComponent(typeof(BoxCollider))]
    public class KeyConsumer : MonoBehaviour
    {
        public UnityEvent OnKeyConsumed = new UnityEvent();
        private BoxCollider _boxCollider;

        private void OnValidate()
        {
            // The collider reference is set only here, in the editor, and only the gizmo uses it.
            _boxCollider = GetComponent<BoxCollider>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!other.GetComponentInChildren<KeyHolder>()) return;

            // With zero keys nothing happens, so the door stays shut until the player returns with
            // a key.
            if (other.GetComponentInChildren<KeyHolder>().KeyCount <= 0) return;

            other.GetComponentInChildren<KeyHolder>().ConsumeKey();

            OnKeyConsumed?.Invoke();
            Singleton<GameManager>.Instance.OnDoorOpened();
        }

        private void OnDrawGizmos()
        {
            if (_boxCollider == null) return;

            Gizmos.color = Color.magenta;
            Gizmos.DrawWireCube(_boxCollider.bounds.center, _boxCollider.bounds.size);
        }
    }
}
