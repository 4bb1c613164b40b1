namespace DorviBex.Unility
{
	/// <summary>
	/// The bytes of a finished download.
	/// </summary>
	public class DownloadResult
	{
		public byte[] bytes;
	}
}
