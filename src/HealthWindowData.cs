/*
 * Window exposing only an array of HealthType objects.
 */
using UnityEngine;
public class HealthWindowData : Window
{
	public GameObject[] HealthType;
}
