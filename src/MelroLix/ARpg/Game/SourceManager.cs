/*
 * Subclasses InterfaceSourceManager in the MelroLix.ARpg.Game namespace without adding any
 * members.
 */
using UnityEngine;



namespace MelroLix.ARpg.Game {
	public class SourceManager : InterfaceSourceManager {
	}
}
