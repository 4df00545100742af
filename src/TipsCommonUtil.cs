using MelroLix.ARpg.Game;

/// <summary>
/// What the item and equipment tips show alike: the quality frame and the sale price.
/// </summary>
public static class TipsCommonUtil
{
    /// <summary>
    /// Shows the quality frame of a grade, or hides it when the grade has none.
    /// </summary>
    public static void SetGrade(int grade, UISprite gradeSprite)
    {
        if (gradeSprite == null)
        {
            return;
        }
        int iconId = grade >= 0 && grade < itemSprite.GSLevelID.Length ? itemSprite.GSLevelID[grade] : 0;
        if (iconId == 0)
        {
            gradeSprite.gameObject.SetActive(false);
        }
        else
        {
            gradeSprite.gameObject.SetActive(true);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, gradeSprite, iconId);
        }
    }

    /// <summary>
    /// Shows the price row (the label's grandparent) with the sale price when the item can be
    /// sold, and hides it otherwise.
    /// </summary>
    public static void SetPriceData(int isSale, UILabel priceLabel, int salePrice)
    {
        if (priceLabel == null || priceLabel.transform.parent == null || priceLabel.transform.parent.parent == null)
        {
            return;
        }
        UnityEngine.GameObject priceRow = priceLabel.transform.parent.parent.gameObject;
        if (isSale > 0)
        {
            priceLabel.text = salePrice.ToString();
            priceRow.SetActive(true);
        }
        else
        {
            priceRow.SetActive(false);
        }
    }
}
