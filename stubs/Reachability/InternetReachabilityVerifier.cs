// Stand-in for the Internet Reachability Verifier plug-in (InternetReachabilityVerifier, and SkeletonIRVExample's two static checks): offline unless the setting GAME_INTERNET says otherwise.
using System;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
    public enum Status { Offline, PendingVerification, Error, Mismatch, NetVerified }

    /// <summary>
    /// The verified state for the whole run: NetVerified when the environment variable
    /// GAME_INTERNET is "1", "true" or "online", else Offline. A host (or a test) may set it.
    /// </summary>
    public static Status StandInStatus = FromEnvironment();

    public Status status { get { return StandInStatus; } }

    private static Status FromEnvironment()
    {
        string v = (Environment.GetEnvironmentVariable("GAME_INTERNET") ?? string.Empty).Trim().ToLowerInvariant();
        return v == "1" || v == "true" || v == "online" ? Status.NetVerified : Status.Offline;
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
