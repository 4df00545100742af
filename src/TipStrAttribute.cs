using System;

/// <summary>
/// Marks a TipMessage id with the client's default text for it: [TipStr("...")].
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TipStrAttribute : Attribute
{
    public string str;

    public TipStrAttribute(string str)
    {
        this.str = str;
    }
}
