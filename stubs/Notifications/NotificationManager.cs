// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): NotificationManager.SendCustom/CancelAll, NotificationParams, NotificationIcon; there is no device, so calls are logged.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }

    public static class NotificationManager
    {
        /// <summary>
        /// Only logs; nothing is scheduled, unlike the library, which posts an Android notification
        /// after Delay.
        /// </summary>
        public static void SendCustom(NotificationParams notificationParams)
        {
            Debug.Log("[Notifications] SendCustom id=" + notificationParams.Id + " in " + notificationParams.Delay
                + ": " + notificationParams.Title + " / " + notificationParams.Message);
        }

        public static void CancelAll()
        {
            Debug.Log("[Notifications] CancelAll");
        }
    }
}
