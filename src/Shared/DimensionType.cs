/*
 * Enumerates the two dimension values, Light and Dark, passed to IDimension.
 */
namespace _Project.Scripts.Shared
{
    public enum DimensionType
    {
        Light,
        Dark
    }
}
