/*
 * Window subclass holding only an array of Transforms set in the Inspector.
 */
using UnityEngine;

public class BeHurtWindowData : Window
{
	public Transform[] hurtObjsPos;
}
