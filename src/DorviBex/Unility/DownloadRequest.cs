using System;

namespace DorviBex.Unility
{
	/// <summary>
	/// One download for the Downloader: the URL, what to call when it is done, and the caller's own data.
	/// </summary>
	public class DownloadRequest
	{
		public string url;

		public Action<DownloadRequest> onFinished;

		public object[] CustomData;

		/// <summary>
		/// What was downloaded; set before onFinished is called.
		/// </summary>
		public DownloadResult DownloadResult;
	}
}
