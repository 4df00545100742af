/*
 * Groups a button object with its label and sprite references.
 */
using UnityEngine;

internal class everyDayButton
{
    public GameObject button;
    public UILabel buttonText;
    public UISprite buttonImg;
}
