// Stand-in for the boot scene's file transfer plug-in (UploadAndDownload): downloads go through WWW; uploads are stored in the file storage stand-in, the folder that the setting GAME_REMOTE_FILES names (else they fail as offline).
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// File transfers of the boot scene: Download fetches a URL (or, fromDisk, a local file) and can
/// save it under downloadDirectory; UploadBytes / UploadFile store a file in the file storage
/// stand-in (the GAME_REMOTE_FILES folder, under the file's name; nothing goes to the network).
/// Progress, completion and errors are raised through the static events, on the main thread.
/// One download and one upload at a time.
/// </summary>
public class UploadAndDownload : MonoBehaviour
{
    /// <summary>A finished download.</summary>
    public class Data
    {
        public byte[] bytes;
    }

    public static event Action<Data> onDownloadComplete;
    /// <summary>The saved file's full path.</summary>
    public static event Action<string> onSaved;
    /// <summary>Download progress, 0..1.</summary>
    public static event Action<float> onProgress;
    /// <summary>The storage's answer (the stored file's path).</summary>
    public static event Action<string> onUploadComplete;
    /// <summary>Upload progress, 0..1.</summary>
    public static event Action<float> onUploadProgress;
    public static event Action<string> onError;

    /// <summary>Folder that downloads are saved in (persistentDataPath when empty).</summary>
    public string downloadDirectory;

    public bool IsDownloading { get; private set; }
    public bool IsUploading { get; private set; }

    IEnumerator downloadRoutine;
    IEnumerator uploadRoutine;
    WWW currentDownload;

    /// <summary>
    /// Fetches url (a local file path when fromDisk); with saveToDisk the bytes are written to
    /// downloadDirectory/fileName and onSaved reports the path before onDownloadComplete.
    /// </summary>
    public void Download(string url, bool saveToDisk, bool fromDisk, string fileName)
    {
        if (IsDownloading)
        {
            RaiseError("A download is already running: " + url);
            return;
        }
        string source = url;
        if (fromDisk && !url.StartsWith("file://"))
        {
            source = "file://" + url;
        }
        downloadRoutine = OnDownload(url, source, saveToDisk, fileName);
        StartCoroutine(downloadRoutine);
    }

    IEnumerator OnDownload(string url, string source, bool saveToDisk, string fileName)
    {
        IsDownloading = true;
        currentDownload = new WWW(source);
        while (!currentDownload.isDone)
        {
            if (onProgress != null)
            {
                onProgress(currentDownload.progress);
            }
            yield return null;
        }
        WWW www = currentDownload;
        currentDownload = null;
        IsDownloading = false;
        downloadRoutine = null;
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            RaiseError("Download of " + url + " failed: " + www.error);
            yield break;
        }
        Data data = new Data();
        data.bytes = www.bytes;
        www.Dispose();
        if (onProgress != null)
        {
            onProgress(1f);
        }
        if (saveToDisk)
        {
            string folder = string.IsNullOrEmpty(downloadDirectory) ? Application.persistentDataPath : downloadDirectory;
            string path = Path.Combine(folder, string.IsNullOrEmpty(fileName) ? Path.GetFileName(new Uri(url).LocalPath) : fileName);
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(path, data.bytes);
            }
            catch (Exception e)
            {
                RaiseError("Saving " + path + " failed: " + e.Message);
                yield break;
            }
            if (onSaved != null)
            {
                onSaved(path);
            }
        }
        if (onDownloadComplete != null)
        {
            onDownloadComplete(data);
        }
    }

    /// <summary>Stores bytes as fileName in the file storage stand-in (phpUrl and folder name the upload script and its folder).</summary>
    public void UploadBytes(string phpUrl, string folder, string fileName, byte[] bytes)
    {
        if (IsUploading)
        {
            RaiseError("An upload is already running: " + fileName);
            return;
        }
        uploadRoutine = OnUpload(phpUrl, folder, fileName, bytes);
        StartCoroutine(uploadRoutine);
    }

    /// <summary>Stores the file at filePath in the file storage stand-in, under its name.</summary>
    public void UploadFile(string phpUrl, string folder, string filePath)
    {
        byte[] bytes;
        try
        {
            bytes = File.ReadAllBytes(filePath);
        }
        catch (Exception e)
        {
            RaiseError("Reading " + filePath + " failed: " + e.Message);
            return;
        }
        UploadBytes(phpUrl, folder, Path.GetFileName(filePath), bytes);
    }

    IEnumerator OnUpload(string phpUrl, string folder, string fileName, byte[] bytes)
    {
        IsUploading = true;
        if (onUploadProgress != null)
        {
            onUploadProgress(0f);
        }
        yield return null;
        IsUploading = false;
        uploadRoutine = null;
        string storage = Environment.GetEnvironmentVariable("GAME_REMOTE_FILES");
        if (string.IsNullOrEmpty(storage))
        {
            RaiseError("Upload of " + fileName + " to " + phpUrl + " failed: Cannot resolve destination host");
            yield break;
        }
        string path = Path.Combine(storage, Path.GetFileName(fileName));
        try
        {
            File.WriteAllBytes(path, bytes ?? new byte[0]);
        }
        catch (Exception e)
        {
            RaiseError("Upload of " + fileName + " failed: " + e.Message);
            yield break;
        }
        if (onUploadProgress != null)
        {
            onUploadProgress(1f);
        }
        if (onUploadComplete != null)
        {
            onUploadComplete("Stored " + path);
        }
    }

    /// <summary>Abandons the running download and upload (no event is raised for them).</summary>
    public void Stop()
    {
        if (downloadRoutine != null)
        {
            StopCoroutine(downloadRoutine);
            downloadRoutine = null;
        }
        if (currentDownload != null)
        {
            currentDownload.Dispose();
            currentDownload = null;
        }
        if (uploadRoutine != null)
        {
            StopCoroutine(uploadRoutine);
            uploadRoutine = null;
        }
        IsDownloading = false;
        IsUploading = false;
    }

    static void RaiseError(string message)
    {
        Debug.LogWarning("UploadAndDownload: " + message);
        if (onError != null)
        {
            onError(message);
        }
    }
}
