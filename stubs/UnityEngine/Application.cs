// Stand-in for Unity's Application: no browser opens here, so OpenURL prints the URL.
namespace UnityEngine
{
	public static class Application
	{
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}
}
