/*
 * Declares a parameterless factory delegate that yields a BaseController.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public delegate BaseController ControllerCreater();
}
