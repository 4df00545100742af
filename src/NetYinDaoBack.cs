/*
 * Overrides nothing, so constructing it registers no message IDs.
 */
using UnityEngine;

//引导此类暂时没用
public class NetYinDaoBack : MelroLix.ARpg.Net.TNetBack {
	public NetYinDaoBack(){}	
}
