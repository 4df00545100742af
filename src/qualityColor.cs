/// <summary>
/// Item quality as the item table holds it (ColorManager.getColorByQuality colours the same
/// numbers); the tarot cards pick their gem sprite from it.
/// </summary>
public enum qualityColor
{
    green = 1,
    blue = 2,
    orange = 4,
    purple = 5,
}
