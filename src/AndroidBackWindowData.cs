/*
 * Window subclass holding three button references and a background BoxCollider.
 */
using UnityEngine;

public class AndroidBackWindowData : Window
{
	public GameObject 	closeButton;
	public GameObject	confirmButton;//退出
	public GameObject 	cancelButton;//返回游戏
	public BoxCollider  bgBC;
}
