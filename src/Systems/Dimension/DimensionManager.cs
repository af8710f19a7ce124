/*
 * Central switch between the Light and Dark dimensions. SwitchDimension stores the new value and
 * raises the OnDimensionSwitched delegate. It then finds every active MonoBehaviour that
 * implements IDimension and calls it, so such objects need no registration.
 */
using System;
using System.Linq;
using UnityEngine;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Dimension
{
    public class DimensionManager : Singleton<DimensionManager>
    {
        public DimensionType CurrentDimension { get; private set; }
        public Action<DimensionType> OnDimensionSwitched;

        private void Update()
        {
        }

        public void SwitchDimension(DimensionType dimensionType)
        {
            CurrentDimension = dimensionType;
            OnDimensionSwitched?.Invoke(dimensionType);

            // The scene is searched on every switch, so the cost grows with the number of
            // behaviours in the scene.
            foreach (IDimension dimension in FindObjectsByType<MonoBehaviour>(FindObjectsSortMode.None).OfType<IDimension>()) dimension.OnDimensionSwitched(dimensionType);

            Debug.Log("[DimensionManager] Switched to dimension : " + dimensionType);
        }

        public void SwitchToLightDimension()
        {
            SwitchDimension(DimensionType.Light);
        }

        public void SwitchToDarkDimension()
        {
            SwitchDimension(DimensionType.Dark);
        }

        public void ToggleDimension()
        {
            // CurrentDimension starts at the enum's default value; any value other than Light or
            // Dark throws here.
            switch (CurrentDimension)
            {
                case DimensionType.Light:
                    SwitchToDarkDimension();
                    break;
                case DimensionType.Dark:
                    SwitchToLightDimension();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
