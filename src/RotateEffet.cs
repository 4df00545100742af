/*
 * Spins its object 5 degrees about z per frame, so 300°/s at 60 fps and 150°/s at 30 fps.
 */
using UnityEngine;

public class RotateEffet : MonoBehaviour
{
 
    private Vector3 tempAng = Vector3.zero;

    
    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            tempAng += Vector3.forward*5;
            // The whole local rotation is rebuilt from tempAng, so any x or y rotation becomes
            // zero.
            gameObject.transform.localRotation = Quaternion.Euler(tempAng);
        }
    }

}
