/*
 * Tags a scene object with the chat channel type it belongs to.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class ChatObjPropertys : MonoBehaviour
{
    public ChatChannelType chatType;
}
