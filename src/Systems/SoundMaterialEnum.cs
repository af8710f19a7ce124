/*
 * Lists five surface material kinds: concrete and wood, each with a rug variant, plus stairs.
 */
namespace _Project.Scripts.Systems
{
    public enum SoundMaterialEnum
    {
        Concrete,
        ConcreteRug,
        Wood,
        WoodRug,
        Stairs
    }
}
