/*
 * Slides its object along local x from currPos by a 0 to 1 fraction of tagetPos.x; with tagetPos.x
 * 200 and barValue 0.25, the object sits at currPos.x + 50.
 */
using UnityEngine;

public class MountScrollBar : MonoBehaviour
{
	public Vector3 tagetPos;
	public Vector3 currPos;
	
	private float bitValue;
	
	public float barValue{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			
			if (mValue != val)
			{
				mValue = val;
				// Captures the span when a set arrives before Start. A span of 0 leaves the bar
				// stuck at currPos.
				if(bitValue == 0.0f)
				{
					bitValue = tagetPos.x;
				}
			
				UpdateBarPos();
			}
		}
	}
	
	[HideInInspector][SerializeField] protected float mValue = 1f;
	
	// Use this for initialization
	void Start ()
	{
		bitValue = tagetPos.x;
	}
	
	/// <summary>
	/// 伸展位置
	/// </summary>
	public void UpdateBarPos()
	{
		float pos = bitValue * mValue;
		//bitValue 就是方向上进度间最大的相差值
		Vector3 temppos = currPos ;
		//当前的坐标
		temppos.x += pos;
		//delta为方向上当前的方向值
		
		transform.localPosition = temppos;
	}
	
}
