/*
 * Contract for objects the player focuses via OnEnter/OnExit and triggers via Interact.
 */
namespace _Project.Scripts.Systems
{
    public interface IInteractable
    {
        void OnEnter();
        void OnExit();
        void Interact();
    }
}
