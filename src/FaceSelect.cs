/*
 * Static helpers that cast a ray straight down from a fixed height and return the height of the
 * first collider hit. The second overload also returns the Transform that was hit.
 */
using UnityEngine;

public class FACESELECT
{
	public static int m_x;
	public static int m_z;
	public static float GetAbsoluteTerrHei(float x, float z, LayerMask _mask)
	{
		Ray ray = new Ray();
		ray.origin = new Vector3(x, 1000f, z);
		ray.direction = new Vector3(0f, -1f, 0f);

		RaycastHit hitInfo;
		
		// The _mask value is used as a layer number: a value of 9 becomes the bitmask 1 << 9 =
		// 512, so only layer 9 is hit.
		LayerMask tempMask = (LayerMask)(1 << (int)_mask);
		
		if (Physics.Raycast(ray, out hitInfo, 1500f, tempMask))
		{
			// The ray starts at y = 1000 and reaches 1500 units down, so hits lie between 1000 and
			// -500. A hit 970 away gives 1000 - 970 = 30, and a miss returns 0.
			float y = 1000f - hitInfo.distance;
			return y;	
		}

		return 0f;
	}
	
	public static float GetAbsoluteTerrHei(float x, float z, LayerMask _mask, out Transform ts)
	{
		Ray ray = new Ray();
		ray.origin = new Vector3(x, 1000f, z);
		ray.direction = new Vector3(0f, -1f, 0f);

		RaycastHit hitInfo;
		
		LayerMask tempMask = (LayerMask)(1 << (int)_mask);
		
		if (Physics.Raycast(ray, out hitInfo, 1500f, tempMask))
		{
			float y = 1000f - hitInfo.distance;
			ts = hitInfo.transform;
			return y;	
		}
		
		ts = null;
		return 0f;
	}
	
}
