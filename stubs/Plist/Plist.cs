// Stand-in for PlistCS (PlistCS.Plist.readPlistSource): hands on to the served package plist-cil and gives PlistCS's shapes (Dictionary<string,object>, List<object>, string, int/long, double, bool, DateTime, byte[]).
using System;
using System.Collections.Generic;
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        /// <summary>Parses plist text (XML, or any form plist-cil reads).</summary>
        public static object readPlistSource(string source)
        {
            return Convert(PropertyListParser.Parse(Encoding.UTF8.GetBytes(source ?? string.Empty)));
        }

        private static object Convert(NSObject o)
        {
            if (o == null) return null;
            var dict = o as NSDictionary;
            if (dict != null)
            {
                var result = new Dictionary<string, object>();
                foreach (var kv in dict) result[kv.Key] = Convert(kv.Value);
                return result;
            }
            var array = o as NSArray;
            if (array != null)
            {
                var list = new List<object>();
                foreach (var item in array) list.Add(Convert(item));
                return list;
            }
            var number = o as NSNumber;
            if (number != null)
            {
                if (number.isBoolean()) return number.ToBool();
                if (number.isReal()) return number.ToDouble();
                long l = number.ToLong();
                if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
                return l;
            }
            var str = o as NSString;
            if (str != null) return str.Content;
            var date = o as NSDate;
            if (date != null) return date.Date;
            var data = o as NSData;
            if (data != null) return data.Bytes;
            var set = o as NSSet;
            if (set != null)
            {
                var list = new List<object>();
                foreach (var item in set.AllObjects()) list.Add(Convert(item));
                return list;
            }
            throw new NotSupportedException("Plist node of type " + o.GetType().Name + " is not supported");
        }
    }
}
