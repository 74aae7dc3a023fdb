namespace easytrades.Droid
{
	/// <summary>
	/// State shared by the app's JavaScript callbacks: whether a PDF link has been handed on, and
	/// whether the storage permission was granted.
	/// </summary>
	public static class DownloadState
	{
		public static bool IsDataSended { get; set; }

		public static bool IsPermissionGranted { get; set; }
	}
}
