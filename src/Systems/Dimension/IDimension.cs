/*
 * Contract for objects that react when the active DimensionType is switched.
 */
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems.Dimension
{
    public interface IDimension
    {
        void OnDimensionSwitched(DimensionType dimensionType);
    }
}
