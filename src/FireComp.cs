/*
 * Holds one shared, writable static offset vector, (0.8, -0.3, -0.9).
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
/// <summary>
/// 点火效果
/// </summary>
public class FireComp:BaseComp
{
	public static Vector3 FireOffsetPosi = new Vector3(0.8f, -0.3f, -0.9f);
}
