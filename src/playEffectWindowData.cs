/*
 * Switches the overlay effects on and off by play type. GetEffectObjs maps each type to its
 * objects: one object for types 1 to 4 and 9, a holder plus its effect for 7 and 8, and nothing
 * for any other number. Every show and hide goes through that mapping, and the word effect lies
 * outside it.
 */
using UnityEngine;

/// <summary>
/// The overlay effects and their holders, by play type: 1 success, 2 failure, 3 task accepted,
/// 4 task completed, 7 and 8 the 3V3 win and loss, 9 level up.
/// </summary>
public class playEffectWindowData : Window
{
    public GameObject SucceObj;
    public GameObject FailureObj;
    public GameObject AcceptObj;
    public GameObject CompleteObj;
    public GameObject success3v3BgObj;
    public GameObject effect3V3SuccesObj;
    public GameObject failed3v3BgObj;
    public GameObject effect3V3FailedObj;
    public GameObject levelUpEffObj;
    public GameObject wenziEffcet;

    /// <summary>
    /// Shows the effect of type alone, fully opaque.
    /// </summary>
    public void OpenEffect(int type)
    {
        // Hiding every type first leaves only the requested effect showing; the word effect stays
        // as it was.
        CloseAllEffcet();
        GameObject[] objs = GetEffectObjs(type);
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i] != null)
            {
                objs[i].SetActive(true);
                // Only active UITextures under the object are found, and each has its alpha set
                // back to 1, so a texture left faded shows fully again.
                UITexture[] textures = objs[i].GetComponentsInChildren<UITexture>();
                for (int j = 0; j < textures.Length; j++)
                {
                    textures[j].alpha = 1f;
                }
            }
        }
    }

    public void CloaseEffect(int type)
    {
        // An unknown type gets an empty array and changes nothing; unset slots are skipped.
        GameObject[] objs = GetEffectObjs(type);
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i] != null)
            {
                objs[i].SetActive(false);
            }
        }
    }

    public void CloseAllEffcet()
    {
        // These are exactly the types GetEffectObjs maps; a new type needs adding in both places.
        int[] types = { 1, 2, 3, 4, 7, 8, 9 };
        for (int i = 0; i < types.Length; i++)
        {
            CloaseEffect(types[i]);
        }
    }

    /// <summary>
    /// Hides every effect and holder, the word effect included.
    /// </summary>
    public void CloseActionAll()
    {
        CloseAllEffcet();
        if (wenziEffcet != null)
        {
            wenziEffcet.SetActive(false);
        }
    }

    private GameObject[] GetEffectObjs(int type)
    {
        switch (type)
        {
            case 1:
                return new GameObject[] { SucceObj };
            case 2:
                return new GameObject[] { FailureObj };
            case 3:
                return new GameObject[] { AcceptObj };
            case 4:
                return new GameObject[] { CompleteObj };
            case 7:
                // The holder and its effect switch together for the 3V3 results.
                return new GameObject[] { success3v3BgObj, effect3V3SuccesObj };
            case 8:
                return new GameObject[] { failed3v3BgObj, effect3V3FailedObj };
            case 9:
                return new GameObject[] { levelUpEffObj };
            default:
                // Returning an empty array rather than null keeps the callers' loops free of a
                // null check.
                return new GameObject[0];
        }
    }
}
