/*
 * Swaps this object's Volume profile between a light and a dark profile according to the dimension
 * passed to OnDimensionSwitched. Awake caches the Volume. OnValidate also caches it and applies
 * the DimensionManager singleton's current dimension, so the profile matches that dimension
 * whenever the component is validated in the editor.
 */
using UnityEngine;
using UnityEngine.Rendering;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Dimension
{
    [RequireComponent(typeof(Volume))]
    public class DimensionVolumeProfile : MonoBehaviour, IDimension
    {
        [SerializeField] private VolumeProfile _lightVolumeProfile;
        [SerializeField] private VolumeProfile _darkVolumeProfile;

        private Volume _volume;
        
        public void OnDimensionSwitched(DimensionType dimensionType)
        {
            switch (dimensionType)
            {
                case DimensionType.Light:
                    _volume.profile = _lightVolumeProfile;
                    break;
                case DimensionType.Dark:
                    _volume.profile = _darkVolumeProfile;
                    break;
                default:
                    // Any other dimension value leaves the current profile in place and only logs
                    // an error.
                    Debug.LogError("[DimensionVolumeProfile] Unknown dimension type: " + dimensionType);
                    break;
            }
        }

        private void Awake()
        {
            _volume = GetComponent<Volume>();
        }

        private void OnValidate()
        {
            // Fetched again here because OnValidate can run in the editor before Awake has cached
            // the Volume.
            _volume = GetComponent<Volume>();
            
            switch (Singleton<DimensionManager>.Instance.CurrentDimension)
            {
                case DimensionType.Light:
                    OnDimensionSwitched(DimensionType.Light);
                    break;
                case DimensionType.Dark:
                    OnDimensionSwitched(DimensionType.Dark);
                    break;
                default:
                    // Unlike OnDimensionSwitched, an unknown current dimension here throws instead
                    // of logging.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
