/*
 * Holds two price labels, a name label and a button, plus two plain int values.
 */
using UnityEngine;

public class BaiTanGouMaiMod : MonoBehaviour {
	
	public UILabel lJiaGe; 	 //晶砖
	public UILabel rJiaGe;	 //绑定晶砖
	public UILabel name;
	public UnityEngine.GameObject btn;
	public	int		roleID;		//角色Id
	public	int		rJiaGeNum;
}
