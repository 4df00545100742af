/// <summary>
/// Bottom panel the chat window shows under its input: none, voice, expressions, items or the
/// speak channel list.
/// </summary>
public enum Chat_Bottom_Type
{
    Default = 0,
    Audio = 1,          //语音
    Expression = 2,     //表情
    Item = 3,           //物品
    SpeakChannel = 4,   //发言频道
}
