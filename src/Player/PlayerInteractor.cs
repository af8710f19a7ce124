/*
 * Each frame, sphere-casts forward from an origin transform and keeps the first hit's
 * IInteractable as the current target, calling OnEnter when a new target is picked up and OnExit
 * when it is lost or replaced. TryInteract forwards to that tracked target, so interaction only
 * reaches whatever the most recent Update detected.
 */
using _Project.Scripts.Systems;
using UnityEngine;

namespace _Project.Scripts.Player
{
    public class PlayerInteractor : MonoBehaviour
    {
        [SerializeField] private Transform _raycastOrigin;
        [SerializeField] private LayerMask _layerMask;
        [SerializeField] private float _raycastDistance = 1f;
        [SerializeField] private float _raycastRadius = .5f;

        private IInteractable _currentInteractable;

        private void Update()
        {
            HandleInteractableDetection();
        }

        private void HandleInteractableDetection()
        {
            // A miss and a hit whose collider lacks an IInteractable both clear the target, so
            // OnExit fires once when the player looks away.
            if (!Physics.SphereCast(_raycastOrigin.position, _raycastRadius, _raycastOrigin.forward, out var hit,
                    _raycastDistance, _layerMask))
            {
                ResetCurrentInteractable();
                return;
            }

            var interactable = hit.collider.GetComponent<IInteractable>();
            if (interactable == null)
            {
                ResetCurrentInteractable();
                return;
            }

            // The same target as last frame does nothing; on a switch, the old target's OnExit
            // runs before the new one's OnEnter.
            if (_currentInteractable != interactable)
            {
                _currentInteractable?.OnExit();

                _currentInteractable = interactable;
                _currentInteractable.OnEnter();
            }
        }

        private void ResetCurrentInteractable()
        {
            if (_currentInteractable != null)
            {
                _currentInteractable.OnExit();
                _currentInteractable = null;
            }
        }

        public void TryInteract()
        {
            if (_currentInteractable == null)
            {
                return;
            }

            _currentInteractable.Interact();
        }

        /// <summary>
        /// Draws the cast's start sphere, path and end sphere in the editor.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (_raycastOrigin == null)
            {
                return;
            }

            Gizmos.color = Color.blue;

            Gizmos.DrawWireSphere(_raycastOrigin.position, _raycastRadius);
            Gizmos.DrawLine(_raycastOrigin.position, _raycastOrigin.position + _raycastOrigin.forward * _raycastDistance);
            Gizmos.DrawWireSphere(_raycastOrigin.position + _raycastOrigin.forward * _raycastDistance,
                _raycastRadius);
        }
    }
}
