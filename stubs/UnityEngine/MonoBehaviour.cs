// Stands in for the Unity engine: UnityEngine.MonoBehaviour, the base of scripts.
// The frame loop (Awake, OnEnable, Start, Update, ...) and the coroutines run in StandIn/Runtime.cs.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Call(this, methodName, value, true);
			return Runtime.StartCoroutine(this, result as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Runtime.StopCoroutines(this, methodName, null);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Runtime.StopCoroutines(this, null, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			Runtime.StopCoroutines(this, null, null);
		}

		public void Invoke(string methodName, float time)
		{
			Runtime.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Runtime.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Runtime.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Runtime.CancelInvoke(this, methodName);
		}

		public bool IsInvoking()
		{
			return Runtime.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Runtime.IsInvoking(this, methodName);
		}
	}
}
