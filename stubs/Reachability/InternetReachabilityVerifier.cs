// Stand-in for the Internet Reachability Verifier plug-in (InternetReachabilityVerifier, and SkeletonIRVExample's two static checks): reachable when the setting GAME_REMOTE_FILES names a folder (the stand-in for the game's file storage), else offline.
using System;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
    public enum Status { Offline, PendingVerification, Error, Mismatch, NetVerified }

    /// <summary>
    /// The verified state for the whole run: NetVerified when the environment variable
    /// GAME_REMOTE_FILES names a folder, else Offline. A host (or a test) may set it.
    /// </summary>
    public static Status StandInStatus = FromEnvironment();

    public Status status { get { return StandInStatus; } }

    private static Status FromEnvironment()
    {
        return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_REMOTE_FILES")) ? Status.Offline : Status.NetVerified;
    }
}

public class SkeletonIRVExample : MonoBehaviour
{
    public static bool HasInternet()
    {
        return InternetReachabilityVerifier.StandInStatus == InternetReachabilityVerifier.Status.NetVerified;
    }

    public static bool isNetVerified()
    {
        return InternetReachabilityVerifier.StandInStatus == InternetReachabilityVerifier.Status.NetVerified;
    }
}
