using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 引擎摄像机接口：取得场景主摄像机，由 TCameraModule 实现。
    /// </summary>
    public interface IEngineCamera : IEngineActor
    {
        Camera VGetCamera();
    }
}
