/*
 * Declares lifecycle hooks: init, per-frame tick with delta time, pause, level-loaded and release.
 */
namespace MelroLix.ARpg.Game
{
    public interface InterfaceMoudle
    {
        void VInit();

        void VTick(float deltaTime);

        void VOnApplicationPause();

        void VOnLevelLoaded();

        void VRelease();
    }
}
