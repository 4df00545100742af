/*
 * Window subclass holding a close button, an OK button and one text input.
 */
using UnityEngine;

public class CdkWindowData : Window
{
	public GameObject closeButton;
	public GameObject okButton;
	public UIInput cdkText;
}
