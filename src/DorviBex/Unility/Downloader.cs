using System.Collections;
using UnityEngine;

namespace DorviBex.Unility
{
	/// <summary>
	/// Downloads URLs, each in its own coroutine, and hands the bytes to the request's onFinished.
	/// A failed download is logged and not handed on.
	/// </summary>
	public class Downloader : MonoBehaviour
	{
		private static Downloader instance;

		/// <summary>
		/// The downloader of the scene, made on first use.
		/// </summary>
		public static Downloader Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("Downloader").AddComponent<Downloader>();
				}
				return instance;
			}
		}

		public void Download(DownloadRequest request)
		{
			StartCoroutine(DownloadRoutine(request));
		}

		private IEnumerator DownloadRoutine(DownloadRequest request)
		{
			WWW www = new WWW(request.url);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("Download of " + request.url + " failed: " + www.error);
				yield break;
			}
			request.DownloadResult = new DownloadResult { bytes = www.bytes };
			request.onFinished(request);
		}
	}
}
