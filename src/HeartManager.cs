/*
 * Returns the seconds left until 17:59:59 local time when now falls in the hour that starts at
 * 16:59:59, and 0 otherwise; for example, at 17:30:00 it returns 1799.
 */
using System;
using UnityEngine;

public class HeartManager : Singleton<HeartManager>
{
    public double TotalSeconds()
    {
        DateTime date1 = DateTime.Now;
        DateTime date2 = DateTime.Parse(date1.ToShortDateString() + " 16:59:59");
        DateTime date3 = DateTime.Parse(DateTime.Now.ToShortDateString() + " 17:59:59");
        if (DateTime.Compare(DateTime.Now, date2) >= 0 && DateTime.Compare(DateTime.Now, date3) < 0)
        {
            var _timeEndProgressBar = (date3 - DateTime.Now).TotalSeconds;
            return _timeEndProgressBar;
        }

        return 0;
    }
}
