/*
 * Identifies the two scenes, main menu and main scene, by enum value.
 */
namespace _Project.Scripts.Shared
{
    public enum SceneType
    {
        MainMenu,
        MainScene
    }
}
