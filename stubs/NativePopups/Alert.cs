// Stand-in for PaperPlaneTools native alert dialogs (PaperPlaneTools.Alert, AlertAndroidOptions): a dialog stand-in; Show logs the dialog, no button is ever pressed, and the dismiss handler (if any) runs.
using System;
using UnityEngine;

namespace PaperPlaneTools
{
    public class AlertAndroidOptions
    {
        public bool Cancelable = true;
    }

    public class Alert
    {
        private readonly string title;
        private readonly string message;
        private string positiveLabel, negativeLabel;
        private Action onDismiss;
        private AlertAndroidOptions androidOptions;

        public Alert(string title, string message)
        {
            this.title = title;
            this.message = message;
        }

        public Alert SetPositiveButton(string label, Action handler = null)
        {
            positiveLabel = label;
            return this;
        }

        public Alert SetNegativeButton(string label, Action handler = null)
        {
            negativeLabel = label;
            return this;
        }

        public Alert SetOnDismiss(Action handler)
        {
            onDismiss = handler;
            return this;
        }

        public Alert AddOptions(AlertAndroidOptions options)
        {
            androidOptions = options;
            return this;
        }

        /// <summary>Nobody is there to press a button: the dialog is logged and dismissed without a choice.</summary>
        public void Show()
        {
            Debug.Log("[Alert] \"" + title + "\": " + message + " [" + positiveLabel + "] [" + negativeLabel + "]"
                + (androidOptions != null && !androidOptions.Cancelable ? " (not cancelable)" : string.Empty) + " -> dismissed, no button pressed");
            if (onDismiss != null) onDismiss();
        }
    }
}
