using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The scene logic that actors are spawned into (TBaseClass.WorldPtr).
    /// </summary>
    public interface InterfaceWorld
    {
        Actor SpawnActor(System.Type iT, SpiritInfo Data, Vector3 actorPos, Quaternion actorRotation);
    }
}
