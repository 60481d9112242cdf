/*
 * Helpers that fit point names into fixed-width record fields and pick a face label for a vertical
 * angle. SDRRawState calls the two name helpers for its 4-character and 16-character layouts.
 */
using System;

using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.DataExchange
{
    class StringTools
    {
        public static string GetAngleFaceString(Angle angle, App.AngleV0Direction v0set)
        {
            angle = angle.Normalization();
            string face;
            // With zenith-based angles, the range [0, π) is F1. Otherwise F1 covers [0, π/2) and
            // [3π/2, 2π), so π/2 itself gives F2.
            if (v0set == App.AngleV0Direction.Zenith)
            {
                if (0.0 <= angle && angle < Math.PI)
                {
                    face = "F1";
                }
                else
                {
                    face = "F2";
                }
            }
            else
            {
                if (0.0 <= angle && angle < Math.PI / 2.0 || (3.0 * Math.PI / 2.0) <= angle && angle < 2.0 * Math.PI)
                {
                    face = "F1";
                }
                else
                {
                    face = "F2";
                }
            }
            return face;
        }

        public static string Get4ZeroNameString(string name)
        {
            // Keeps the last four characters or left-pads with zeros: "12" gives "0012", "ABCDEF"
            // gives "CDEF" and null gives "0000".
            string ret = "0000";
            if (name != null)
            {
                if (name.Length > 4)
                {
                    ret = name.Substring(name.Length - 4);
                }
                else if (name.Length == 4)
                {
                    ret = name;
                }
                else
                {
                    ret = ret.Substring(0, 4 - name.Length) + name;
                }
            }
            return ret;
        }
        public static string Get16String(string name)
        {
            // Keeps the last 16 characters. Shorter names and null come back unchanged, so padding
            // is left to the callers' format alignment.
            if (name != null && name.Length > 16)
                name = name.Substring(name.Length - 16, 16);
            return name;
        }
    }
}
