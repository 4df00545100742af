// Stands in for the Unity engine: UnityEngine.Behaviour, a component that can be enabled and disabled.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool isEnabled = true;

		internal void SetEnabledSilently(bool value)
		{
			isEnabled = value;
		}

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Runtime.EnabledChanged(this);
			}
		}
	}
}
