/*
 * Lets a Unity component broadcast a named event with an optional payload to all subscribers of
 * its one event.
 */
using UnityEngine;

public class XEventArgs: System.EventArgs
{
		public string name;
		public object	data;
	
		public XEventArgs (string p_name, object p_data)
		{
				data = p_data;
				name	= p_name;
		}
}

public class EventDispatcherMonoBehaviour : MonoBehaviour
{

		public delegate void OnXEventDelegate (object sender, XEventArgs data);
		public event OnXEventDelegate eventListener;

		public void dispatchEvent (string eventName, object data = null)
		{
				// With no subscribers the call does nothing and no argument object is created.
				if (eventListener != null) {
						eventListener (this, new XEventArgs (eventName, data));
				}
		}
}
