using UnityEngine;

/// <summary>
/// Lines up the active children in a row, spacing apart, centred on this object; hidden children
/// leave no gap. Run does it again after children were shown or hidden.
/// </summary>
public class UIAlignment : MonoBehaviour
{
    public float spacing = 100f;

    public void Run()
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }
        float x = -(count - 1) * spacing / 2f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(x, child.localPosition.y, child.localPosition.z);
                x += spacing;
            }
        }
    }
}
