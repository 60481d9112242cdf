/*
 * Collects small helpers used across the app: int and bool conversion, bounds-checked list lookup,
 * a boxing cast, path resolution, dp and pixel conversion from the display density, bracketing
 * text with resource strings, and lenient integer parsing. RawDataTool acts on the runtime type of
 * raw data objects. It handles TSRawData and GNSSRawData and passes any other object back as
 * given. ListItem is a title and text pair, and AddList creates the caller's list when it is null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Android.App;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Util Class Definitions
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Any non-zero value, negative included, gives true.
        /// </summary>
        public static bool IntToBool(int input)
        {
            return (input != 0) ? true : false;
        }

        /// <summary>
        /// Returns 1 or 0; the byte literals widen to int.
        /// </summary>
        public static int BoolToInt(bool input)
        {
            return (input) ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// Returns default(T) for a null list or an index outside 0..Count-1 instead of throwing. A
        /// 3-item list gives default for index 3 or -1.
        /// </summary>
        public static T Find<T>(this List<T> list, int index)
        {
            if (list == null || index < 0 || index >= list.Count)
            {
                return default(T);
            }
            else
            {
                return list[index];
            }
        }

        /// <summary>
        /// Makes the same checks as the extension Find, but the caller chooses what comes back for
        /// a missing item.
        /// </summary>
        public static T Find<T>(List<T> list, int index, T defaultValue)
        {
            if (list == null || index < 0 || index >= list.Count)
            {
                return defaultValue;
            }
            else
            {
                return list[index];
            }
        }

        /// <summary>
        /// Boxes the input and casts the box to T2, so null input gives default(T2). A value of
        /// another type throws InvalidCastException; for example, a boxed int cannot be cast to
        /// long here.
        /// </summary>
        public static T2 Convert<T1, T2>(this T1 input)
        {
            object tmp = input;
            if (tmp != null)
            {
                return (T2)tmp;
            }

            return default(T2);
        }

        /// <summary>
        /// Combines a directory and a file name, first resolving a relative directory against the
        /// current working directory. Either part null or empty gives string.Empty.
        /// </summary>
        public static string GetFullPath(string path, string fileName)
        {
            if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(fileName))
            {
                // Pathにroolがあれば
                string newPath = Path.IsPathRooted(path) ? path : Path.GetFullPath(path);
                return Path.Combine(newPath, fileName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a rooted path as given and resolves a relative one against the current working
        /// directory. Null or empty gives string.Empty.
        /// </summary>
        public static string GetFullPath(string fullPath)
        {
            if (!string.IsNullOrEmpty(fullPath))
            {
                // PathにroolがあればfullPath
                if (!Path.IsPathRooted(fullPath))
                {
                    fullPath = Path.GetFullPath(fullPath);
                }
                return fullPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Multiplies by the display density and adds 0.5 before truncating, which rounds to the
        /// nearest pixel. 11 dp at density 1.5 is 16.5 + 0.5 = 17.
        /// </summary>
        public static int DPtoPIXEL(int dpValue)
        {
            float density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            return (int)((float)dpValue * density + 0.5f);
        }

        /// <summary>
        /// Reverses DPtoPIXEL with the same rounding. 17 px at density 1.5 is 11.33 + 0.5,
        /// truncated to 11.
        /// </summary>
        public static int PIXELtoDP(int pixValue)
        {
            float density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            return (int)((float)pixValue / density + 0.5f);
        }

        /// <summary>
        /// Wraps the input in the left and right bracket strings from the app resources.
        /// </summary>
        public static string AddBrackets(string input)
        {
            return string.Format("{0}{1}{2}",
                ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Braket_Left,
                input,
                ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Braket_Right);
        }

        /// <summary>
        /// Null or empty text gives 0. Text that does not parse, including numbers beyond int range
        /// such as "3000000000", gives int.MaxValue, so callers can tell the two cases apart.
        /// </summary>
        public static int GetIntVal(string str)
        {
            if (string.IsNullOrEmpty(str)) { return 0; }
            int ret = 0;
            if (int.TryParse(str, out ret)) { return ret; }
            else { return int.MaxValue; }
        }

        public static void DebugLog(
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "",
            [CallerLineNumber] int callerLineNumber = 0)
        {
            var now = DateTime.Now;
            var nowstr = now.ToString("HH:mm:ss.fff");
            var nowstr2 = string.Format("{0}:{1} {2}",
                callerMemberName, callerLineNumber.ToString(),
                nowstr);
        }
    }

    public static class RawDataTool
    {
        /// <summary>
        /// True for null or for any object that is neither TSRawData nor GNSSRawData; otherwise the
        /// object's own IsEmpty decides.
        /// </summary>
        public static bool IsEmpty(Object input)
        {
            if (input != null)
            {
                var objTs = input as TSRawData;
                if (objTs != null)
                {
                    return objTs.IsEmpty;
                }

                var objGn = input as GNSSRawData;
                if (objGn != null)
                {
                    return objGn.IsEmpty;
                }
            }

            return true;
        }
        /// <summary>
        /// Clears the object in place, with Empty for TSRawData and Clear for GNSSRawData, and
        /// returns that same instance. Other types and null come back untouched.
        /// </summary>
        public static BaseRawData Empty(BaseRawData input)
        {
            if (input != null)
            {
                var objTs = input as TSRawData;
                if (objTs != null)
                {
                    objTs.Empty();
                    return objTs;
                }

                var objGn = input as GNSSRawData;
                if (objGn != null)
                {
                    objGn.Clear();
                    return objGn;
                }
            }

            return input;
        }

        /// <summary>
        /// Builds a new object through the TSRawData or GNSSRawData constructor that takes an
        /// existing instance. For other types, or null, the input reference itself is returned, so
        /// the result is not always a distinct object.
        /// </summary>
        public static BaseRawData GetNewInstance(BaseRawData input)
        {
            if (input != null)
            {
                var objTs = input as TSRawData;
                if (objTs != null)
                {
                    return new TSRawData(objTs);
                }

                var objGn = input as GNSSRawData;
                if (objGn != null)
                {
                    return new GNSSRawData(objGn);
                }
            }

            return input;
        }
    }

    internal class ListItem
    {
        public string Title { get; private set; }

        public string Text { get; private set; }

        public ListItem(string title, string text)
        {
            Title = title;
            Text = text;
        }

        /// <summary>
        /// Takes the list by ref so that a list created here for a null argument reaches the
        /// caller. The return value is always true.
        /// </summary>
        public static bool AddList(string title, string text, ref List<ListItem> list)
        {
            var item = new ListItem(title, text);
            if (list == null)
            {
                list = new List<ListItem>();
            }
            list.Add(item);
            return true;
        }
    }
}
