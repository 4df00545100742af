/*
 * Window with welcome text, two contact labels, a greeting input and a button.
 */
using UnityEngine;

public class JiaZuWelcomeWindowData : Window
{
	public UILabel welcomeWordLbl;
	public UILabel jiaZuQQLbl;
	public UILabel jiaZuYYLbl;
	public UIInput greetingWordInput;
	public GameObject welcomeBtnObj;
}
