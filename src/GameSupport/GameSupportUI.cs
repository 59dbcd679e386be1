using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameSupport
{
    /// <summary>
    /// Shared popup timings and scales and small UI helpers. A popup opens by scaling its panel
    /// from zero to startScale in timeStart (OutBack), then settles to realScale in timeStart2,
    /// while its black overlay fades to fadeAmount in timeFade; it closes by scaling to endScale
    /// in timeClose.
    /// </summary>
    public static class GameSupportUI
    {
        public static float timeStart = 0.3f;
        public static float timeStart2 = 0.1f;
        public static float timeClose = 0.2f;
        public static float timeFade = 0.3f;
        public static float fadeAmount = 0.7f;

        /// <summary>Overshoot scale reached by the opening ease.</summary>
        public static Vector3 startScale = new Vector3(1.05f, 1.05f, 1f);
        /// <summary>Resting scale of an open popup.</summary>
        public static Vector3 realScale = Vector3.one;
        /// <summary>Scale a closing popup shrinks to.</summary>
        public static Vector3 endScale = Vector3.zero;

        /// <summary>True while a purchase reward effect plays (UIEffectCoinGem, UIIAPHandle).</summary>
        public static bool playingEffectIAP;

        /// <summary>
        /// "RRGGBB" or "RRGGBBAA" (an optional leading '#' is skipped) to a Color; alpha is 1 when
        /// not given. Text that is not hex gives opaque white.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return Color.white;
            }
            if (hex.StartsWith("#"))
            {
                hex = hex.Substring(1);
            }
            byte r, g, b, a = 255;
            if ((hex.Length != 6 && hex.Length != 8)
                || !TryParseByte(hex, 0, out r) || !TryParseByte(hex, 2, out g) || !TryParseByte(hex, 4, out b)
                || (hex.Length == 8 && !TryParseByte(hex, 6, out a)))
            {
                return Color.white;
            }
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        static bool TryParseByte(string hex, int start, out byte value)
        {
            return byte.TryParse(hex.Substring(start, 2), System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Keeps the image's colour and sets its alpha (0..1).</summary>
        public static void OnSetAlphaImage(Image img, float alpha)
        {
            if (img == null)
            {
                return;
            }
            Color color = img.color;
            color.a = alpha;
            img.color = color;
        }

        /// <summary>Makes a click on the trigger (an overlay without a Button) run action.</summary>
        public static void OnInitButton(EventTrigger trigger, Action action)
        {
            if (trigger == null || action == null)
            {
                return;
            }
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener(delegate (BaseEventData data)
            {
                action();
            });
            trigger.triggers.Add(entry);
        }

        /// <summary>Loads the scene with this build index (see EnumScene and the map's scene numbers).</summary>
        public static void OnLoadNextScene(int nextScene)
        {
            SceneManager.LoadScene(nextScene);
        }

        /// <summary>
        /// Counts the label from countFrom to countTo over timeCount seconds of unscaled time (so it
        /// also runs in a paused popup), writing strAdd before the number, then runs callBack.
        /// </summary>
        public static void OnPlayCountEffect(int countFrom, int countTo, float timeCount, Text txtCount, string strAdd = "", Action callBack = null)
        {
            int value = countFrom;
            if (txtCount != null)
            {
                txtCount.text = strAdd + value;
            }
            DOTween.To(() => value, delegate (int x)
            {
                value = x;
            }, countTo, timeCount).SetUpdate(true).OnUpdate(delegate
            {
                if (txtCount != null)
                {
                    txtCount.text = strAdd + value;
                }
            }).OnComplete(delegate
            {
                if (txtCount != null)
                {
                    txtCount.text = strAdd + countTo;
                }
                if (callBack != null)
                {
                    callBack();
                }
            });
        }
    }
}
