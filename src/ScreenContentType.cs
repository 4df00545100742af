/// <summary>
/// Item kinds (Table_ItemContent.kind) the equipment window treats apart.
/// </summary>
public enum ScreenContentType
{
    MohexiangqianType = 6,  //魔核(镶嵌宝石)
}
