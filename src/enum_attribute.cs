/// <summary>
/// Attribute keys of the wing (DouYi) attribute lists, in the order the wing window shows them.
/// </summary>
public enum enum_attribute
{
    MaxHp = 1,          //生命值
    MaxMp = 2,          //魔法值
    Attack = 3,         //攻击力
    Defend = 4,         //防御力
    Hit = 5,            //命中专精
    Dodge = 6,          //闪避专精
    Critical = 7,       //暴击专精
    CriticalVal = 8,    //暴击伤害
    CriDef = 9,         //暴击抗性
    CriDefNeg = 10,     //暴击减免
}
