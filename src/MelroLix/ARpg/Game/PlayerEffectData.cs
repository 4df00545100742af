/*
 * Pairs an engine actor reference with an integer id and has no behavior.
 */
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class PlayerEffectData
    {
        public IEngineActor _actor;

        public int id;

        public PlayerEffectData()
        {
        }
    }
}
