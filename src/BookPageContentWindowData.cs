/*
 * Window subclass holding two buttons, a content label, a Transform and a background object.
 */
using UnityEngine;

public class BookPageContentWindowData : Window
{
	public GameObject finishReadingBtn;
	public UILabel contentLbl;
	public GameObject closeBtn;
	public Transform windowTrans;
	public GameObject background;
}
