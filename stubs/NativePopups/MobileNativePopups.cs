// Stand-in for TheNextFlow native popups (TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog): a dialog stand-in; the dialog is logged and closed with its cancel button, so the cancel callback runs.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
        {
            Debug.Log("[Popup] \"" + title + "\": " + message + " [" + cancel + "] -> " + cancel);
            if (onCancel != null) onCancel();
        }

        public static void OpenAlertDialog(string title, string message, string ok, string cancel, Action onOk, Action onCancel)
        {
            Debug.Log("[Popup] \"" + title + "\": " + message + " [" + ok + "] [" + cancel + "] -> " + cancel);
            if (onCancel != null) onCancel();
        }
    }
}
