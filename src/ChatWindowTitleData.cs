using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// A channel tab of the chat window and the channel it shows.
/// </summary>
public class ChatWindowTitleData : MonoBehaviour
{
    public ChatChannelType windowType;
}
