/*
 * Exposes a tips window's references twice: once as top-level fields and once grouped in the
 * serializable FireParamData held by fireTipsData. Each property pairs a UITable with a parent
 * GameObject, and FireTipsWindow is a separate root object.
 */
using System;
using UnityEngine;
public class FireTipsWindowData : Window
{
	[Serializable]
	public class FireParamData
	{
		public UILabel fireName;
		public UITable vitality;
		public GameObject vitalityParObj;
		public UITable temperature;
		public GameObject temperatureParObj;
		public UITable intelligence;
		public GameObject intelligenceParObj;
		public UITable energy;
		public GameObject energyParObj;
		public UITable propParObj;
		public UILabel desc;
		public UILabel wayToGet;
		public UISprite backGround;
	}
	public UILabel fireName;
	public UITable vitality;
	public GameObject vitalityParObj;
	public UITable temperature;
	public GameObject temperatureParObj;
	public UITable intelligence;
	public GameObject intelligenceParObj;
	public UITable energy;
	public GameObject energyParObj;
	public UITable propParObj;
	public UILabel desc;
	public UILabel wayToGet;
	public UISprite backGround;
	/// <summary>
	/// The grouped copy, whose fields are assigned independently of the top-level fields of the
	/// same names.
	/// </summary>
	public FireTipsWindowData.FireParamData fireTipsData;
	public GameObject FireTipsWindow;
}
