/*
 * Plain data holder for one mechanism: id, name, body and hurt numbers, plus its state in several
 * enum-typed categories.
 */
using UnityEngine;

public class MechanismModel {
	public int id{ get; set; }

	public string name{ get; set; }

	public int body{ get; set; }

	public MECHANISM_STATE state{ get; set; }
	
	public int hurt{ get; set; }

	public FLUSH_STATE flush{get;set;}

	public COLLISION_TYPE collision{get;set;}

	public DEFINITE_STATE definite{get;set;}

	public ACTION_STATE action{get;set;}

	public CONTROL_STATE control{get;set;}

}
