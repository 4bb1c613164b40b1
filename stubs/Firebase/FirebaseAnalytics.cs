// Stand-in for the Firebase Unity SDK's analytics: each logged event is printed as one line.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly string name;
		internal readonly string value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}
	}

	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Debug.Log("[Firebase] " + name + " " + string.Join(" ", parameters.Select(p => p.name + "=" + p.value)));
		}
	}
}
