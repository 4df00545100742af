// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Keeps the listeners of the SDK's notifications. No voice service is reachable, so no
// notification ever arrives and the listeners are only kept.
using System;
using System.Collections.Generic;

namespace YunvaIM
{
	public static class EventListenerManager
	{
		private static readonly Dictionary<ProtocolEnum, List<Action<object>>> listeners = new Dictionary<ProtocolEnum, List<Action<object>>>();

		public static void AddListener(ProtocolEnum protocol, Action<object> callback)
		{
			List<Action<object>> list;
			if (!listeners.TryGetValue(protocol, out list))
			{
				list = new List<Action<object>>();
				listeners[protocol] = list;
			}
			list.Add(callback);
		}
	}
}
