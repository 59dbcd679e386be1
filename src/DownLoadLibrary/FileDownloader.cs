using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Networking;

namespace DownLoadLibrary
{
	/// <summary>
	/// Wraps a single WebClient. Entry 0 of downloadQueue is always the file being fetched.
	/// OnDownloadComplete removes it and then starts the next entry, so files download one at a
	/// time.
	/// </summary>
	public class FileDownloader
	{
		#region Private members

		private WebClient webClient = null;
		/// <summary>
		/// One event object is reused and changed for every notification. A handler that keeps data
		/// must copy the fields rather than store the reference.
		/// </summary>
		private DownloadEvent evt;

		/// <summary>
		/// This is a struct, so List.Add stores a copy. Reusing the single pair field for each new
		/// entry therefore leaves earlier queue entries unchanged.
		/// </summary>
		private struct FileAndSaveURL {
			public string fileURL;
			public string savePath;
		}

		private FileAndSaveURL pair = new FileAndSaveURL();
		private object obj = new object();
		private List<FileAndSaveURL> downloadQueue;

		#endregion Private members

		/// <summary>
		/// Subscribers are static, so they receive events from every FileDownloader instance.
		/// </summary>
		public static event OnComplete onComplete
		{
			// Synchronized on a static accessor locks on the type, which serialises adds and
			// removes across threads.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				AddHandler_onComplete(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				RemoveHandler_onComplete(value);
			}
		}

		public static event OnProgress onProgress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				AddHandler_onProgress(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				RemoveHandler_onProgress(value);
			}
		}

		#region Public members

		public FileDownloader()
		{
			Init();
		}

		/// <summary>
		/// Check if downloader is busy with other download.
		/// </summary>
		public bool IsBusy
		{
			get
			{   
				// This returns false after Dispose, when webClient is null.
				return (webClient != null && webClient.IsBusy) ? true : false;
			}
		}

		/// <summary>
		/// Total items in queue.
		/// </summary>
		public int ItemsInQueue
		{
			get
			{
				if (downloadQueue != null)
				{
					return downloadQueue.Count;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Searches downloadQueue for a match against fileURL.
		/// </summary>
		/// <param name="fileURL">File URL or defined file name in URL.</param>
		/// <returns>
		/// True if matching fileURL (meaning it's in the queue), 
		/// false if does not exist in the queue.
		/// </returns>
		public bool IsInQueue(string fileURL)
		{
			if (downloadQueue == null)
			{
				return false;
			}

			foreach (FileAndSaveURL pair in downloadQueue)
			{
				// Both sides are trimmed, so stray whitespace still matches. A null fileURL throws
				// here.
				if (fileURL.Trim() == pair.fileURL.Trim())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Download asset (using original filename in URL path AbsoluteUri).
		/// </summary>
		/// <param name="fileURL">File URL.</param>
		public void Download(string fileURL)
		{
			string fileName = Path.GetFileName(fileURL);
			string path = Path.Combine (Application.persistentDataPath, fileName);
			Download(fileURL, path);
		}

		public void DownloadInQueue(string fileURL)
		{
			string fileName = Path.GetFileName(fileURL);
			string path = Path.Combine (Application.persistentDataPath, fileName);
			DownloadInQueue(fileURL, path);
		}

		/// <summary>
		/// Download file asset from URL and saves in path.
		/// </summary>
		/// <param name="fileURL">File URL.</param>
		/// <param name="savePath">Save path in local device.</param>
		public void Download(string fileURL, string savePath)
		{
			if (webClient == null)
			{
				return;
			}

			// When idle, the entry is queued and the queue head is started. When busy, nothing is
			// queued.
			if (!IsBusy)
			{
				lock (obj)
				{
					new Uri(Uri.UnescapeDataString(fileURL));
					pair.fileURL = fileURL;
					pair.savePath = savePath;
					downloadQueue.Add(pair);

					evt.fileURL = fileURL;
					evt.savePath = savePath;
					evt.downloadedBytes = 0;
					evt.error = null;
					evt.progress = 0;
					evt.totalBytes = 0;

					// The URL is unescaped before it is parsed. For example, "a%20b.mp3" is
					// requested as "a b.mp3".
					Uri uri = new Uri(Uri.UnescapeDataString(downloadQueue[0].fileURL));
					webClient.DownloadFileAsync(uri, downloadQueue[0].savePath);
				}
			}
			else
			{
				// A busy downloader reports FAILED through the completion event instead of
				// waiting.
				if (onCompleteInvoker != null)
				{
					DownloadEvent busyEvt = new DownloadEvent();
					busyEvt.fileURL = fileURL;
					busyEvt.savePath = savePath;
					busyEvt.error = "Downloader is busy, wait or use DownloadInQueue.";
					busyEvt.status = DownloadStatus.FAILED;
					onCompleteInvoker(busyEvt);
				}
			}
		}

		/// <summary>
		/// Downloads file asset from URL and saves in path.
		/// Queued files are downloaded one after another in the background.
		/// </summary>
		/// <param name="fileURL">File URL.</param>
		/// <param name="savePath">Save path in local device.</param>
		public void DownloadInQueue(string fileURL, string savePath)
		{
			if (webClient == null)
			{
				return;
			}

			lock (obj)
			{
				new Uri(Uri.UnescapeDataString(fileURL));
				pair.fileURL = fileURL;
				pair.savePath = savePath;
				downloadQueue.Add(pair);

				// When busy, the entry only waits in the queue. OnDownloadComplete starts it after
				// the current file finishes.
				if (!IsBusy)
				{
					evt.fileURL = fileURL;
					evt.savePath = savePath;
					evt.error = null;
					evt.downloadedBytes = 0;
					evt.progress = 0;
					evt.totalBytes = 0;

					Uri uri = new Uri(Uri.UnescapeDataString(downloadQueue[0].fileURL));
					webClient.DownloadFileAsync(uri, downloadQueue[0].savePath);
				}
			}
		}

		/// <summary>
		/// Cancels the download in progress, or removes the first queued item
		/// if no download is in progress.
		/// </summary>
		public void Cancel()
		{
			if (webClient == null)
			{
				return;
			}

			// An in-flight download is not removed here. The completion handler reports CANCELLED
			// and then removes it from the queue.
			if (webClient.IsBusy)
			{
				webClient.CancelAsync();
			}
			else
			{
				lock (obj)
				{
					if (downloadQueue.Count > 0)
					{
						downloadQueue.RemoveAt(0);
						downloadQueue.TrimExcess();
					}
				}
			}
		}

		/// <summary>
		/// Cancels a download of specified file.
		/// Uses URLs stored in downloadQueue to locate matched URL.
		/// </summary>
		/// <param name="fileURL">File URL or defined file name in URL.</param>
		public void CancelInQueue(string fileURL)
		{
			if (webClient == null)
			{
				return;
			}

			int matchedIndex = -1;

			for (int i = 0; i < downloadQueue.Count; i++)
			{
				// This is an exact comparison, unlike IsInQueue, so URLs that differ only in
				// whitespace will not match.
				if (downloadQueue[i].fileURL == fileURL)
				{
					matchedIndex = i;
					break;
				}
			}

			// Index 0 is the file being downloaded, so it is cancelled rather than removed. No
			// match (-1) does nothing.
			if (matchedIndex == 0)
			{
				//Download in progress
				if (webClient.IsBusy)
				{
					//just cancel download list will update on complete event.
					webClient.CancelAsync();
				}
			}
			else if (matchedIndex > 0)
			{
				//On complete event will handle other files to download.
				lock (obj)
				{
					//Remove non-inprogress file.
					downloadQueue.RemoveAt(matchedIndex);
					downloadQueue.TrimExcess();
				}
			}
		}

		/// <summary>
		/// Cancels all downloads. 
		/// Clears queue and stop async download if downloader has download in progress.
		/// </summary>
		public void CancelAll()
		{
			if (webClient == null)
			{
				return;
			}

			//Clear all downloading in queue.
			downloadQueue.Clear();
			downloadQueue.TrimExcess();

			if (webClient.IsBusy)
			{
				//cancel in progress download.
				webClient.CancelAsync();
			}
		}
		#endregion Public members
		#region Private members

		public void Init()
		{
			evt = new DownloadEvent();
			lock (obj)
			{
				downloadQueue = new List<FileAndSaveURL>();
			}

			webClient = new WebClient();
			webClient.DownloadFileCompleted += OnDownloadComplete;
			webClient.DownloadProgressChanged += OnDownloadProgress;

			// This sets a process-wide callback that applies to every HTTPS request in the app
			// domain, not just this downloader.
			ServicePointManager.ServerCertificateValidationCallback = TrustCertificate;
		}

		private static bool TrustCertificate(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
		{
			// only certificates without policy errors are accepted
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		public void Dispose()
		{
			if (webClient == null)
			{
				return;
			}

			// After this, webClient is null, so every public method returns early until Init is
			// called again.
			lock (obj)
			{
				downloadQueue.Clear();
				downloadQueue = null;

				webClient.Dispose();
				webClient = null;
			}
		}

		private void OnDownloadComplete(object sender, AsyncCompletedEventArgs e)
		{
			// An empty queue means Dispose or CancelAll ran, so no event is raised and nothing
			// restarts.
			if (downloadQueue != null && downloadQueue.Count > 0)
			{
				if (e.Cancelled)
				{
					evt.error = "Cancelled";
					evt.status = DownloadStatus.CANCELLED;
					if (onCompleteInvoker != null)
					{
						onCompleteInvoker(evt);
					}
				}
				else if (e.Error != null)
				{
					evt.error = e.Error.Message;
					evt.status = DownloadStatus.FAILED;
					if (onCompleteInvoker != null)
					{
						onCompleteInvoker(evt);
					}
				}
				else
				{
					evt.error = null;
					evt.status = DownloadStatus.COMPLETED;
					if (onCompleteInvoker != null)
					{
						onCompleteInvoker(evt);
					}
				}

				// The finished entry is removed only after handlers have run, so they still see
				// its URL and path in evt.
				lock (obj)
				{
					downloadQueue.RemoveAt(0);
					downloadQueue.TrimExcess();

					//Continue download items in queue?
					if (downloadQueue.Count > 0)
					{
						evt.fileURL = downloadQueue[0].fileURL;
						evt.savePath = downloadQueue[0].savePath;
						evt.error = null;
						evt.downloadedBytes = 0;
						evt.progress = 0;
						evt.totalBytes = 0;

						Uri uri = new Uri(Uri.UnescapeDataString(downloadQueue[0].fileURL));
						webClient.DownloadFileAsync(uri, downloadQueue[0].savePath);
						//Continue download list will update on next complete event if one fails or succeeds.
					}
				}
			}
		}

		private void OnDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			// TotalBytesToReceive is -1 when the server sends no length, and progress then stays
			// unreliable.
			evt.downloadedBytes = e.BytesReceived;
			evt.totalBytes = e.TotalBytesToReceive;
			evt.progress = e.ProgressPercentage;
			evt.status = DownloadStatus.PROGRESS;

			if (onProgressInvoker != null)
			{
				onProgressInvoker(evt);
			}
		}

		#endregion Private members

		/// <summary>
		/// Hook delegate to get download completion status.
		/// </summary>
		public delegate void OnComplete(DownloadEvent evt);
		public static OnComplete onCompleteInvoker;

		/// <summary>
		/// Hook delegate to get download progress status.
		/// </summary>
		public delegate void OnProgress(DownloadEvent evt);
		public static OnProgress onProgressInvoker;

		// Methods - add/remove ////////////////////////////////////////////////////////////////////

		private static void AddHandler_onComplete(OnComplete value)
		{
			onCompleteInvoker += value;
		}

		private static void RemoveHandler_onComplete(OnComplete value)
		{
			onCompleteInvoker -= value;
		}

		private static void AddHandler_onProgress(OnProgress value)
		{
			onProgressInvoker += value;
		}

		private static void RemoveHandler_onProgress(OnProgress value)
		{
			onProgressInvoker -= value;
		}

	}

}
