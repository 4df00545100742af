/*
 * A Window subclass that adds no fields or behaviour for the movie play window.
 */
using UnityEngine;

public class MoviePlayWindowData : Window
{

}
