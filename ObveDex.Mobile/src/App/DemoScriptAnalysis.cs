/*
 * Validates and expands a line-based script: ReadScriptFile loads a .scp file decoded as Shift-JIS
 * into a list of lines, and AnalysisList walks that list, checks each command's arguments, unrolls
 * LOOP blocks and appends the accepted lines to a caller-supplied output list. The TURN, SEARCH,
 * SET and WAIT commands go to their own Check helpers, while MESSAGE, FLIP, LOOP and REM are
 * handled inline. Arguments are KEY=VALUE tokens separated by single spaces. Loop state lives only
 * in a local stack of CallStackElement values, so nested loops unwind innermost first and MESSAGE
 * text sees the innermost loop's counter. The first failure stops the walk and reports an ErrType
 * with a 1-based line number.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ObveDex.Mobile.Common;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Has no fields: every check works on its arguments and AnalysisList keeps its loop state in
    /// locals, so one instance can run several analyses one after another.
    /// </summary>
    class DemoScriptAnalysis
    {
        /// <summary>
        /// Result codes from AnalysisList and CheckWAITCommand; Succeeded shares NONE's underlying
        /// value 0, so the two compare equal.
        /// </summary>
        public enum ErrType
        {
            /// <summary>
            /// エラーなし。
            ///</summary>
            NONE,
            /// <summary>
            /// A known command with a bad argument count or value, or a null input list.
            /// </summary>
            INVALID,
            /// <summary>
            /// Only produced by WAIT when its clock time is already earlier than the current time.
            /// </summary>
            TIMEWRONG,
            /// <summary>
            /// The first token of a line is not a known keyword; an empty line also lands here.
            /// </summary>
            COMMNDINVALID,
            /// <summary>
            /// A malformed LOOP header, a LOOP END with no open loop, or a loop still open at the
            /// end of the list.
            /// </summary>
            LOOPINVALID,
            Succeeded = NONE,
        }

        #region STRUCT_ENUM

        /// <summary>
        /// What CheckTimeFormat returns: NONE for empty or unrecognised text, MSEC for a positive
        /// integer, TIME for H:MM, HH:MM or HH:MM:SS.
        /// </summary>
        public enum TimeType
        {
            NONE,
            MSEC,
            TIME
        }

        /// <summary>
        /// Struct CallStackElement start.
        ///</summary>
        private struct CallStackElement
        {
            public int ReturnIndex { get; set; }
            /// <summary>
            /// Index of the first line after the LOOP header; LOOP END jumps back here, and because
            /// it is the LOOP line's index plus one it is also that line's 1-based number.
            /// </summary>
            public int StartIndex { get; set; }
            /// <summary>
            /// Passes still to run after the current one; LOOP END leaves the loop when it is 0 and
            /// otherwise decrements it, so the body runs Times + 1 times.
            /// </summary>
            public int Times { get; set; }
            /// <summary>
            /// Value put in place of '#' in MESSAGE lines; for LOOP n it stays n, for LOOP in s e
            /// it starts at s.
            /// </summary>
            public int Count { get; set; }
            /// <summary>
            /// Whether Count steps by +1 (UP), by -1 (DOWN) or stays fixed (NONE) at each LOOP END
            /// that repeats.
            /// </summary>
            public CountType ConutType { get; set; }
        }

        /// <summary>
        /// CountType Enum start.
        ///</summary>
        private enum CountType
        {
            NONE,
            UP,
            DOWN
        }
        #endregion

        #region PUBLIC_FUNC

        /// <summary>
        /// Returns false and leaves list untouched when the path is null, empty or missing, or its
        /// extension is not exactly ".scp"; the comparison is case-sensitive, so ".SCP" fails.
        /// Otherwise it replaces list with a new list holding one entry per line, without line
        /// terminators.
        /// </summary>
        public bool ReadScriptFile(string scriptFilePath, ref List<string> list)
        {
            //白線無しのSJISで文字列を読み込むためEncodingはSHIFT-JIS。
            if (!string.IsNullOrEmpty(scriptFilePath) && File.Exists(scriptFilePath))
            {
                if (Path.GetExtension(scriptFilePath) != ".scp")
                {
                    return false;
                }
                list = new List<string>();
                StreamReader sReader = new StreamReader(scriptFilePath, Encoding.GetEncoding("SHIFT_JIS"));
                // Empty lines are kept as empty strings; AnalysisList later rejects them as
                // unknown commands.
                while (!sReader.EndOfStream)
                {
                    string buff = sReader.ReadLine();
                    list.Add(buff);
                }
                sReader.Close();
                return true;
            }
            return false;
        }

        #endregion

        #region PRIVATE_FUNC
        /// <summary>
        /// Decodes the whole buffer as UTF-8 and trims it. A non-empty result is appended to
        /// listBuff, then the buffer is zero-filled and index reset to 0 so the caller can refill
        /// from the start. Returns false, with buffer and index unchanged, when listBuff is null or
        /// the trimmed text is empty.
        /// </summary>
        private static bool ShiftJISToUnicode(ref byte[] readBuffer, ref List<string> listBuff, ref int index)
        {
            if (listBuff != null)
            {
                string tmp;
                tmp = System.Text.Encoding.UTF8.GetString(readBuffer);
                tmp = tmp.Trim();
                if (tmp.Length != 0)
                {
                    listBuff.Add(tmp);
                    for (int m = 0; m < readBuffer.Length; m++)
                    {
                        readBuffer[m] = 0;
                    }
                    index = 0;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Joins the collected lines with "\n", trims the ends and appends the result to list as a
        /// single entry, creating list if it is null; listBuff is then cleared. For listBuff {"A",
        /// "B"}, list receives "A\nB". Returns false and changes nothing when listBuff is null.
        /// </summary>
        private static bool AddListWithCRLF(ref List<string> listBuff, ref List<string> list)
        {
            if (listBuff != null)
            {
                if (list == null)
                {
                    list = new List<string>();
                }
                string tmp = string.Empty;
                foreach (var pointitem in listBuff)
                {
                    tmp += pointitem;
                    tmp += ("\n");
                }
                tmp = tmp.Trim();
                list.Add(tmp);
                listBuff.Clear();
                return true;
            }
            return false;
        }
        #endregion
        #region OTHER


        /// <summary>
        /// Walks list with an index that LOOP END can move backwards, so each loop body is
        /// validated and appended to newlist once per pass. REM, LOOP and LOOP END lines are
        /// consumed without output. newlist is appended to, not cleared, and keeps the lines
        /// already added when an error stops the walk. errorline is 1-based on error and 0 on
        /// success.
        /// </summary>
        public ErrType AnalysisList(List<string> list, ref List<string> newlist, ref int errorline)
        {
            int i = 0;
            bool isRun = true;
            Stack<CallStackElement> callStack = new Stack<CallStackElement>();

            // Reset before the null check, so errorline reads 0 when a null list gives INVALID.
            errorline = 0;
            if (list == null || newlist == null)
            {
                return ErrType.INVALID;
            }
            while (i < list.Count & isRun)
            {

                string str = list[i];
                // A bracketed line such as "[FLIP]" loses every leading and trailing '[' and ']'
                // before splitting, and this bracket-free text is what goes into newlist.
                if (str.Length > 0 && str[0] == '[')
                {
                    char[] del1 = { '[', ']' };
                    str = str.Trim(del1);
                }
                char[] del = { ' ' };
                // Splitting on single spaces turns a double space into an empty token, which
                // breaks the argument counts below; keywords are matched case-sensitively.
                string[] tmp = str.Split(del);
                ErrType retval = ErrType.NONE;
                switch (tmp[0])
                {
                    case "TURN":
                        if (!CheckTURNCommand(tmp))
                        {
                            retval = ErrType.INVALID;
                        }
                        break;
                    case "SEARCH":
                        if (!CheckSEARCHCommand(tmp))
                        {
                            retval = ErrType.INVALID;
                        }
                        break;
                    case "SET":
                        if (!CheckSETCommand(tmp))
                        {
                            retval = ErrType.INVALID;
                        }
                        break;
                    case "WAIT":
                        // WAIT can return TIMEWRONG as well as INVALID, so its code is passed on
                        // unchanged.
                        ErrType ret = CheckWAITCommand(tmp);
                        if (ret != ErrType.NONE)
                        {
                            retval = ret;
                        }
                        break;
                    case "MESSAGE":
                        // MESSAGE needs at least one word after the keyword; the text itself is
                        // not checked.
                        if (tmp.Length == 1)
                        {
                            retval = ErrType.INVALID;
                        }
                        // Pop followed by Push reads the innermost loop's element without changing
                        // the stack; outside a loop '#' is left as written.
                        if (callStack.Count != 0)
                        {
                            string fromtext;
                            CallStackElement wk = callStack.Pop();
                            // Each '#' becomes Count, then Count written twice turns back into
                            // '#', so "##" yields a literal '#'. With Count 3, "MESSAGE No.# ##"
                            // becomes "MESSAGE No.3 33" and then "MESSAGE No.3 #"; text that
                            // already held "33" also becomes '#'.
                            fromtext = wk.Count.ToString() + wk.Count.ToString();
                            str = str.Replace("#", wk.Count.ToString());
                            str = str.Replace(fromtext, "#");
                            callStack.Push(wk);
                        }
                        break;
                    case "FLIP":
                        // FLIP takes no arguments.
                        if (tmp.Length != 1)
                        {
                            retval = ErrType.INVALID;
                        }
                        break;
                    case "REM":
                        // REM lines skip the retval check and the Add below, so they are neither
                        // validated nor copied.
                        i++;
                        continue;
                    case "LOOP":
                        CallStackElement ele = new CallStackElement();
                        string reg = "^[0-9]+$";
                        if (tmp.Length == 1)
                        {
                            // A bare LOOP keeps Count 0 and CountType NONE, so its body runs
                            // exactly once.
                            ele.Times = 0;
                        }
                        else if (tmp.Length == 2)
                        {
                            if (tmp[1] == "END")
                            {
                                // The break leaves the switch, so the retval check below reports
                                // this LOOP END line.
                                if (callStack.Count == 0)
                                {
                                    retval = ErrType.LOOPINVALID;
                                    break;
                                }
                                CallStackElement wk = callStack.Pop();
                                // The element is already popped, so a finished loop is dropped and
                                // the walk continues after LOOP END.
                                if (wk.Times == 0)
                                {
                                    i += 1;
                                    continue;
                                }
                                else
                                {
                                    wk.Times -= 1;
                                    // Jumping to StartIndex re-runs the body; the element goes
                                    // back on the stack with one pass fewer and its counter
                                    // stepped.
                                    i = wk.StartIndex;
                                    if (wk.ConutType == CountType.UP)
                                    {
                                        wk.Count += 1;
                                    }
                                    else if (wk.ConutType == CountType.DOWN)
                                    {
                                        wk.Count -= 1;
                                    }
                                    callStack.Push(wk);
                                    continue;
                                }
                            }
                            else if (Regex.IsMatch(tmp[1], reg) == false || int.Parse(tmp[1]) == 0)
                            {
                                // A non-numeric count is rejected here, and so is a count of 0,
                                // including "00".
                                retval = ErrType.LOOPINVALID;
                                break;
                            }
                            else
                            {
                                // Only digits reach here and a count of 0 is rejected above, so
                                // Times starts at 0 or more and reaches 0 as it goes down from
                                // there.
                                ele.Times = (int.Parse(tmp[1]) - 1);
                                // Count stays n on every pass because CountType is NONE.
                                ele.Count = int.Parse(tmp[1]);
                                ele.ConutType = CountType.NONE;
                            }
                        }
                        else if (tmp.Length == 4)
                        {
                            // This form must read exactly "LOOP in s e", with lowercase "in" and
                            // unsigned decimal bounds; 0 is allowed as a bound.
                            if (tmp[1] != "in")
                            {
                                retval = ErrType.LOOPINVALID;
                                break;
                            }
                            if (Regex.IsMatch(tmp[2], reg) == false || Regex.IsMatch(tmp[3], reg) == false)
                            {
                                retval = ErrType.LOOPINVALID;
                                break;
                            }
                            int s_val = int.Parse(tmp[2]);
                            int e_val = int.Parse(tmp[3]);
                            // LOOP in 1 3 gives Times 2, Count 1, UP, so the body runs with Count
                            // 1, 2, 3. LOOP in 5 2 gives Times 3 and counts 5, 4, 3, 2. Equal
                            // bounds give DOWN with Times 0, a single pass.
                            ele.Times = (System.Math.Abs(s_val - e_val));
                            ele.Count = s_val;
                            if (s_val < e_val)
                            {
                                ele.ConutType = CountType.UP;
                            }
                            else
                            {
                                ele.ConutType = CountType.DOWN;
                            }
                        }
                        else
                        {
                            // Three tokens, or more than four, cannot form a valid header.
                            retval = ErrType.LOOPINVALID;
                            break;
                        }
                        // The header line itself is not copied; the body starts on the next index.
                        ele.StartIndex = (i + 1);
                        callStack.Push(ele);
                        i++;
                        continue;
                    default:
                        // An unknown keyword returns at once, without the retval check.
                        errorline = (i + 1);
                        return ErrType.COMMNDINVALID;
                }
                if (retval != ErrType.NONE)
                {
                    errorline = (i + 1);
                    return retval;
                }
                newlist.Add(str);
                i += 1;
            }
            // Only the innermost unclosed loop is reported; its StartIndex is the 1-based number
            // of its LOOP line.
            if (callStack.Count != 0)
            {
                CallStackElement wk = callStack.Pop();
                errorline = wk.StartIndex;
                return ErrType.LOOPINVALID;
            }
            return ErrType.NONE;
        }

        /// <summary>
        /// Accepts exactly one argument: a millisecond count in CheckTimeFormat's MSEC form, or a
        /// clock time in its TIME form; anything else is INVALID.
        /// </summary>
        private ErrType CheckWAITCommand(string[] list)
        {
            if (list == null)
            {
                return ErrType.INVALID;
            }
            if (list.Length != 2)
            {
                return ErrType.INVALID;
            }
            TimeType type = TimeType.NONE;
            type = CheckTimeFormat(list[1]);
            if (type == TimeType.MSEC)
            {
                // "WAIT 3600000" passes and "WAIT 3600001" is INVALID; 0 never reaches here,
                // because the MSEC pattern needs a leading non-zero digit.
                if (int.Parse(list[1]) > 3600000)
                {
                    return ErrType.INVALID;
                }
                return ErrType.NONE;
            }
            else if (type == TimeType.TIME)
            {
                var time = DateTime.Now;
                // A time-only string parses to today's date, so the result depends on when
                // analysis runs: at 14:00, "WAIT 13:30" gives TIMEWRONG and "WAIT 15:00" passes.
                if (DateTime.Parse(list[1]) < time)
                {
                    return ErrType.TIMEWRONG;
                }
                return ErrType.NONE;
            }
            else
            {
                return ErrType.INVALID;
            }
        }

        /// <summary>
        /// The integer test runs first; it admits no ':' and the clock patterns require one, so no
        /// input can match both.
        /// </summary>
        public static TimeType CheckTimeFormat(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return TimeType.NONE;
            }
            // Rejects "0" and leading zeros such as "0500", which then fail the clock patterns too
            // and give NONE.
            string reg1 = "^[1-9][0-9]*$";
            // Hours 0-23 may have one or two digits, minutes and seconds exactly two: "7:05",
            // "07:05" and "23:59:59" match, "24:00" and "7:5" do not.
            string[] reg2 = {"^([01]?[0-9]|2[0-3]):([0-5][0-9])$",
                        "^([01]?[0-9]|2[0-3]):([0-5][0-9]):([0-5][0-9])$"};

            if (Regex.IsMatch(value, reg1))
            {
                return TimeType.MSEC;
            }

            foreach (var regex in reg2)
            {
                if (Regex.IsMatch(value, regex))
                {
                    return TimeType.TIME;
                }
            }
            return TimeType.NONE;
        }


        /// <summary>
        /// Accepts exactly one KEY=VALUE token; the key picks one of the three value lists below,
        /// and key and value must match exactly, case included. "SET TRACK=HIGH" passes, but "SET
        /// TRACK = HIGH" has four tokens and fails.
        /// </summary>
        private bool CheckSETCommand(string[] list)
        {
            if (list == null)
            {
                return false;
            }

            if (list.Length != 2)
            {
                return false;
            }

            string[] laser = { "ON", "OFF" };
            string[] track = { "OFF", "NORMAL", "HIGH" };
            string[] sound = {
					 "PIC", "TAP", "FAIL", "MEASURE",
					 "TILT", "STAKEOUT", "SEARCHCOMPLETED", "AUTOLOCKON",
					 "AUTOLOCKOFF", "CONNECTIONCOMPLETED", "SYSTEMASTERISK", "SYSTEMDEFAULT",
					 "SYSTEMEXCLAMATION", "SYSTEMHAND", "SYSTEMQUESTION", "SYSTEMSTART"
				  };
            string[] args;
            char[] del = { '=' };
            // A value that itself contains '=' splits into more than two parts and is rejected.
            string[] list2 = list[1].Split(del);
            if (list2.Length != 2)
            {
                return false;
            }
            switch (list2[0])
            {
                case "LASER":
                    args = laser;
                    break;
                case "TRACK":
                    args = track;
                    break;
                case "SOUND":
                    args = sound;
                    break;
                default:
                    return false;
            }
            for (int j = 0; j < args.Length; j++)
            {
                if (list2[1] == args[j])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes one to three KEY=VALUE tokens and succeeds only if HA_RANGE and VA_RANGE each
        /// appear exactly once. With both present only one slot is left, so TIME can appear at most
        /// once. An unknown key or a token without exactly one '=' fails the whole command.
        /// </summary>
        private bool CheckSEARCHCommand(string[] list)
        {
            if (list == null)
            {
                return false;
            }
            if (list.Length == 1 || list.Length > 4)
            {
                return false;
            }
            bool ha = false;
            bool va = false;
            for (int i = 1; i < list.Length; i++)
            {
                char[] del = { '=' };
                string[] tmp = list[i].Split(del);
                ObveDex.Mobile.Common.Angle angle = ObveDex.Mobile.Common.Angle.DataEmpty;
                if (tmp.Length != 2)
                {
                    return false;
                }
                switch (tmp[0])
                {
                    case "HA_RANGE":
                        if (ha == false)
                        {
                            ha = true;
                        }
                        else
                        {
                            return false;
                        }
                        if (IsHankaku(tmp[1]) == false)
                        {
                            return false;
                        }
                        angle = DemoScriptTool.ConvertToAngle(tmp[1]);
                        if (angle == Angle.DataEmpty)
                        {
                            return false;
                        }
                        // The converted angle is compared with radian bounds built from degrees:
                        // 1° to 130° inclusive for HA_RANGE, and 1° to 180° for VA_RANGE below.
                        if (angle < 1 * (Math.PI / 180) || angle > 130 * (Math.PI / 180))
                        {
                            return false;
                        }
                        break;
                    case "VA_RANGE":
                        if (!va)
                        {
                            va = true;
                        }
                        else
                        {
                            return false;
                        }
                        if (IsHankaku(tmp[1]) == false)
                        {
                            return false;
                        }
                        angle = DemoScriptTool.ConvertToAngle(tmp[1]);
                        if (angle == Angle.DataEmpty)
                        {
                            return false;
                        }
                        if (angle < 1 * (Math.PI / 180) || angle > 180 * (Math.PI / 180))
                        {
                            return false;
                        }
                        break;
                    case "TIME":
                        // TIME uses the same positive-integer form and 3,600,000 cap as WAIT's
                        // millisecond count.
                        if (CheckTimeFormat(tmp[1]) != TimeType.MSEC)
                        {
                            return false;
                        }
                        if (int.Parse(tmp[1]) > 3600000)
                        {
                            return false;
                        }
                        break;
                    default:
                        return false;
                }
            }
            if (ha & va)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes one to three KEY=VALUE tokens, with HA, VA and SPEED each allowed at most once and
        /// SPEED limited to NORMAL or SLOW. At least one token is required and SPEED alone is
        /// rejected at the end, so a passing command always has HA or VA.
        /// </summary>
        private bool CheckTURNCommand(string[] list)
        {
            if (list == null)
            {
                return false;
            }
            if (list.Length == 1 || list.Length > 4)
            {
                return false;
            }
            bool ha = false;
            bool va = false;
            bool speed = false;
            for (int i = 1; i < list.Length; i++)
            {
                char[] del = { '=' };
                string[] tmp = list[i].Split(del);
                if (tmp.Length == 2)
                {
                    switch (tmp[0])
                    {
                        case "HA":
                            if (ha == false)
                            {
                                ha = true;
                            }
                            else
                            {
                                return false;
                            }
                            if (CheckTURNAngleValue(tmp[1]) == false)
                            {
                                return false;
                            }
                            break;
                        case "VA":
                            if (va)
                            {
                                return false;
                            }
                            else
                            {
                                va = true;
                            }
                            if (CheckTURNAngleValue(tmp[1]) == false)
                            {
                                return false;
                            }
                            break;
                        case "SPEED":
                            bool fSpped = false;
                            if (speed)
                            {
                                return false;
                            }
                            else
                            {
                                speed = true;
                            }
                            string[] track = { "NORMAL", "SLOW" };
                            for (int j = 0; j < track.Length; j++)
                            {
                                if (tmp[1] == track[j])
                                {
                                    fSpped = true;
                                    break;
                                }
                            }
                            if (!fSpped)
                            {
                                return false;
                            }
                            break;
                        default:
                            return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            if (speed && !ha && !va)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empty text, text with characters IsHankaku refuses, and text that ConvertToAngle maps to
        /// Angle.DataEmpty fail first. A value starting with '+' or '-' must then lie within -π..π
        /// inclusive; an unsigned value only has the upper limit of 2π.
        /// </summary>
        private bool CheckTURNAngleValue(string value)
        {
            ObveDex.Mobile.Common.Angle angle = ObveDex.Mobile.Common.Angle.DataEmpty;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (IsHankaku(value) == false)
            {
                return false;
            }
            angle = DemoScriptTool.ConvertToAngle(value);
            if (angle == Angle.DataEmpty)
            {
                return false;
            }
            if (value[0] == '+' || value[0] == '-')
            {
                if (angle > Math.PI || angle < -Math.PI)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (angle > 2 * Math.PI)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Letters, digits and the ranges !-/, :-@, [-` and {-~ together cover every printable
        /// ASCII character except space, so a single full-width, space or control character fails
        /// the whole string.
        /// </summary>
        private static bool IsHankaku(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            //*半角数字とアルファベットであるかどうかをチェック
            string reg2 = "^[a-zA-Z0-9!-/:-@\\[-`{-~]+$";
            if (Regex.IsMatch(value, reg2))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
