/*
 * Shows either a light or a dark object depending on the current dimension. The manager calls
 * OnDimensionSwitched on each switch. OnValidate runs the same logic in the editor so the objects
 * match the manager's current dimension while editing.
 */
using UnityEngine;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Dimension
{
    public class DimensionObject : MonoBehaviour, IDimension
    {
        [SerializeField] private GameObject _lightGameObject;
        [SerializeField] private GameObject _darkObjectGameObject;

        public void OnDimensionSwitched(DimensionType dimensionType)
        {
            switch (dimensionType)
            {
                case DimensionType.Light:
                    // Either reference may be empty and is then skipped, so an object can exist in
                    // one dimension only.
                    if (_lightGameObject) _lightGameObject.SetActive(true);
                    if (_darkObjectGameObject) _darkObjectGameObject.SetActive(false);
                    break;
                case DimensionType.Dark:
                    if (_lightGameObject) _lightGameObject.SetActive(false);
                    if (_darkObjectGameObject) _darkObjectGameObject.SetActive(true);
                    break;
                default:
                    Debug.LogError("[DimensionObject] Unknown dimension type: " + dimensionType);
                    break;
            }
        }

        private void OnValidate()
        {
            // Reading Instance can create a manager object if the scene has none, as the singleton
            // getter does.
            switch (Singleton<DimensionManager>.Instance.CurrentDimension)
            {
                case DimensionType.Light:
                    OnDimensionSwitched(DimensionType.Light);
                    break;
                case DimensionType.Dark:
                    OnDimensionSwitched(DimensionType.Dark);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
