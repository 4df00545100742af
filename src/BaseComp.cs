using UnityEngine;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// Base of the components on an actor's root object (head bar, fire): Data is the actor's data,
/// as the root component (GORootComp) of the object holds it.
/// </summary>
public class BaseComp : MonoBehaviour
{
    protected SpiritInfo Data
    {
        get
        {
            GORootComp root = GetComponent<GORootComp>();
            return root != null ? root.Data : null;
        }
    }
}
