/*
 * Window subclass holding one background sprite and one UIMix reference.
 */
using UnityEngine;

public class ChatUpWindowData:Window
{
	public UISprite background;
	public UIMix mix;
}
