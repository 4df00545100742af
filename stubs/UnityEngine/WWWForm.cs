// Stands in for the Unity engine: UnityEngine.WWWForm, fields posted as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		internal HttpContent Content()
		{
			return new FormUrlEncodedContent(fields);
		}
	}
}
