/*
 * Runs demo script commands by keyword. CmdTblDemoCommand maps each command word to a handler, and
 * each handler gets the DemoControl and the text after the keyword and returns whether the step
 * succeeded. Most handlers split the text into KEY=VALUE tokens with DemoScriptTool and then drive
 * sender.TSControl (turning, flipping, searching, laser, tracklight) or play a sound. WAIT and
 * SEARCH block the calling thread. SEARCH keeps the running operation in sender.TsSearchOperation
 * and checks sender.SearchCancel on every polling pass, so setting that flag stops the search.
 */
using System.Collections.Generic;
using System.Threading;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// デモスクリプトコマンド
    /// </summary>
    internal class DemoCommand
    {
        /// <summary>
        /// A handler returns true when the step succeeded, and false for a missing sender, an empty
        /// argument or a value it does not recognise.
        /// </summary>
        public delegate bool CmdProc( DemoControl sender, string commandPrm );

        /// <summary>
        /// DemoCommand用コマンドテーブル
        /// </summary>
        public static readonly Dictionary<string, CmdProc> CmdTblDemoCommand = new Dictionary<string, CmdProc>()
        {
            {"TURN", ProcTurn },
            {"FLIP", ProcFlip },
            {"SEARCH", ProcSearch },
            {"SET", ProcSet },
            {"MESSAGE", ProcMessage },
            {"WAIT", ProcWait },
        };

        /// <summary>
        /// TURNコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        public static bool ProcTurn(DemoControl sender, string commandPrm)
        {
            // CheckInstance rejects a null sender and an empty argument. DivideBySpace then
            // returns null when the argument has only whitespace.
            if (CheckInstance(sender, commandPrm) == true)
            {
                List<string> values = DemoScriptTool.DivideBySpace(commandPrm);
                if (values != null)
                {
                    // DataEmpty marks an axis that the script did not give. DoTurnTo or DoTurn
                    // fill it in later.
                    Angle ha = Angle.DataEmpty;
                    Angle va = Angle.DataEmpty;
                    // Absolute turning is the default. Any token whose value starts with a sign
                    // switches the whole command to relative.
                    bool turnTo = true;
                    bool turnSlow = false;

                    foreach (string value in values)
                    {
                        //HA回転角度の判定
                        if (value.IndexOf("HA=") == 0)
                        {
                            ha = DemoScriptTool.GetAngle(value);
                        }

                        //VA回転角度の判定
                        if (value.IndexOf("VA=") == 0)
                        {
                            va = DemoScriptTool.GetAngle(value);
                        }

                        //TURN、TURN_TOの判定
                        int i = value.IndexOf("=");
                        // Takes the text after the first '=' of every token. For example, with
                        // "HA=90 VA=+5" the VA token starts with '+', so both axes turn
                        // relatively, HA by 90 and VA by 5.
                        string kakudo = value.Substring(i + 1, value.Length - i - 1);
                        if (kakudo[0] == '+' || kakudo[0] == '-')
                        {
                            turnTo = false;
                        }

                        //回転速度の判定
                        if (value.IndexOf("SPEED=") == 0)
                        {
                            // Only "SPEED=SLOW" selects slow turning. A later SPEED token
                            // overrides an earlier one.
                            turnSlow = SetSpeedSlow(value);
                        }
                    }

                    if (turnTo == true)
                    {
                        return DoTurnTo(sender, ha, va, turnSlow);
                    }
                    else
                    {
                        return DoTurn(sender, ha, va, turnSlow);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 回転速度設定
        /// </summary>
        /// <param name="commandPrm">引数</param>
        /// <returns>回転速度</returns>
        public static bool SetSpeedSlow( string commandPrm )
        {
            // Needs exactly one '=' and the exact text "SPEED=SLOW". Anything else, such as
            // "SPEED=FAST", gives false, which means normal speed.
            if( string.IsNullOrEmpty( commandPrm ) == true )
            {
                return false;
            }

            string[] script = commandPrm.Split( new char[] { '=' } );

            if( script.Length != 2 )
            {
                return false;
            }
            if (script[0] == "SPEED" && script[1] == "SLOW")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 回転実行
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="ha">HA回転角度</param>
        /// <param name="va">VA回転角度</param>
        /// <param name="turnSlow">回転速度</param>
        /// <returns>true:正常時, false:異常時</returns>
        private static bool DoTurnTo(DemoControl sender, Angle ha, Angle va, bool turnSlow)
        {
            if (sender.TSControl == null)
            {
                return false; 
            }
            // At least one axis must be given. An absolute turn with one axis missing uses the
            // current measured angle for it, so that axis stays where it is.
            if (ha.HasValue == false && va.HasValue == false)
            {
                return false;
            }
            if (ha.HasValue == false)
            {
                ha = sender.TSControl.MeasureAngleData.HA;
            }
            if (va.HasValue == false)
            {
                va = sender.TSControl.MeasureAngleData.VA;
            }

            if (turnSlow == true)
            {
                return sender.TSControl.TurnToSlow(ha, va);
            }
            else
            {
                return sender.TSControl.TurnTo(ha, va);
            }
        }
        /// <summary>
        /// 回転実行
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="ha">HA回転角度</param>
        /// <param name="va">VA回転角度</param>
        /// <param name="turnSlow">回転速度</param>
        /// <returns>true:正常時, false:異常時</returns>
        private static bool DoTurn(DemoControl sender, Angle ha, Angle va, bool turnSlow)
        {
            if (sender.TSControl == null)
            {
                return false; 
            }
            // At least one axis must be given. A relative turn with one axis missing uses an
            // offset of 0, so that axis does not move.
            if (ha.HasValue == false && va.HasValue == false)
            {
                return false;
            }
            if (ha.HasValue == false)
            {
                ha = (Angle)0.0;
            }
            if (va.HasValue == false)
            {
                va = (Angle)0.0;
            }

            if (turnSlow == true)
            {
                return sender.TSControl.TurnSlow(ha, va);
            }
            else
            {
                return sender.TSControl.Turn(ha, va);
            }
        }
        /// <summary>
        /// FLIPコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        private static bool ProcFlip(DemoControl sender, string commandPrm)
        {
            // The argument is ignored. Only a connected TSControl is required.
            if (sender.TSControl == null)
            {
                return false;
            }
            return sender.TSControl.Flip();
        }
        /// <summary>
        /// SEARCHコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        private static bool ProcSearch(DemoControl sender, string commandPrm)
        {
            if (CheckInstance(sender, commandPrm) == true)
            {
                Angle ha = Angle.DataEmpty;
                Angle va = Angle.DataEmpty;
                // 0 means the search has no pass limit unless a TIME token sets one.
                int time = 0;
                if ( GetSearchAngle( commandPrm, ref ha, ref va, ref time ) == false )
                {
                    return false;
                }

                // Both HA_RANGE and VA_RANGE must be present. Otherwise false is returned and no
                // search starts.
                if (sender.TSControl != null && ha.HasValue == true && va.HasValue == true)
                {
                    int timeCount = 0;
                    // Stored on the sender so that SearchCancel can reach and cancel the running
                    // operation.
                    sender.TsSearchOperation = sender.TSControl.Search(ha, va);
                    do
                    {
                        if (sender.SearchCancel == true)
                        {
                            return SearchCancel( sender );
                        }
                        // The limit counts loop passes. For example, with time = 3 the checks see
                        // counts 0, 1 and 2, and the fourth pass cancels.
                        if( 0 < time )
                        {
                            if( time == timeCount )
                            {
                                return SearchCancel( sender );
                            }
                            timeCount += 1;
                        }
                        // Each pass sleeps at least 1 ms, so the pass count only loosely matches
                        // elapsed milliseconds.
                        Thread.Sleep(1);
                    } while (sender.TsSearchOperation.IsFinished() == false);
                    // Reached once the operation reports finished. The outcome of the search
                    // itself is not inspected here.
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// サーチ角度取得
        /// </summary>
        /// <param name="commandPrm">引数</param>
        /// <param name="ha">サーチ角度 Hz</param>
        /// <param name="va">サーチ角度 V</param>
        /// <param name="time">サーチ実行時間</param>
        /// <returns>true:正常時, false:異常時</returns>
        private static bool GetSearchAngle( string commandPrm, ref Angle ha, ref Angle va, ref int time )
        {
            if( string.IsNullOrEmpty( commandPrm ) == true )
            {
                return false;
            }

            List<string> values = DemoScriptTool.DivideBySpace( commandPrm );
            if( values != null )
            {
                // Every token also passes through GetSearchTime. HA_RANGE and VA_RANGE tokens have
                // one '=', so they are accepted there without changing the limit.
                foreach (string value in values)
                {
                    //HA回転角度の判定
                    if( value.IndexOf("HA_RANGE=") == 0 )
                    {
                        ha = DemoScriptTool.GetAngle( value );
                    }

                    //VA回転角度の判定
                    if( value.IndexOf("VA_RANGE=") == 0 )
                    {
                        va = DemoScriptTool.GetAngle( value );
                    }
                    // 時間
                    if( GetSearchTime( value, ref time ) == false )
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 時間取得
        /// </summary>
        /// <param name="commandPrm">引数</param>
        /// <param name="time">時間</param>
        /// <returns>true:正常時, false:異常時</returns>
        private static bool GetSearchTime( string commandPrm, ref int time )
        {
            if( string.IsNullOrEmpty( commandPrm ) == true )
            {
                return false;
            }

            string[] script = commandPrm.Split( new char[] { '=' } );

            // Only a TIME token changes the limit; other tokens leave it as it is, and a limit of 0
            // means no limit. GetSearchAngle calls this for every token, so the last TIME token
            // sets the limit.
            // Tokens without exactly one "=" make the whole SEARCH fail, including a bare word.
            if( script.Length != 2 )
            {
                return false;
            }
            if( script[ 0 ] == "TIME" )
            {
                time = 0;
                if( DemoScriptAnalysis.CheckTimeFormat( script[ 1 ] ) == DemoScriptAnalysis.TimeType.MSEC )
                {
                    time = int.Parse( script[ 1 ] );
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// サーチ中断
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <returns>実行状態</returns>
        private static bool SearchCancel( DemoControl sender )
        {
            // Cancels only an unfinished operation and clears the stored reference. It returns
            // true either way, so a cancelled or timed-out search also counts as success for
            // ProcSearch.
            if (sender == null)
            {
                return false;
            }
            if( sender.TsSearchOperation != null )
            {
                if( sender.TsSearchOperation.IsFinished() == false )
                {
                    sender.TsSearchOperation.Cancel();
                }
                sender.TsSearchOperation = null;
                return true;
            }
            return true;
        }
        /// <summary>
        /// SETコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        private static bool ProcSet(DemoControl sender, string commandPrm)
        {
            bool result = false;
            if (CheckInstance(sender, commandPrm) == true)
            {
                List<string> values = DemoScriptTool.DivideBySpace(commandPrm);
                if (values != null)
                {
                    // パラメータ種類と値を区別
                    string[] script = values[0].Split(new char[] { '=' });

                    if (script.Length != 2)
                    {
                        return false;
                    }

                    string paraType = script[0];
                    string setValue = script[1];

                    switch (paraType)
                    {
                        case "LASER":
                            result = DoLaser(sender, setValue);
                            break;
                        case "TRACK":
                            result = DoTrack(sender, setValue);
                            break;
                        case "SOUND":
                            // With sound disabled, SOUND succeeds without playing anything, so the
                            // script carries on.
                            if (sender.Sound == false)
                            {
                                result = true;
                            }
                            else
                            {
                                result = DoSound(setValue);
                            }
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// LASER ON/OFF処理
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="action">値</param>
        /// <returns>実行状態</returns>
        private static bool DoLaser(DemoControl sender, string action)
        {
            if (sender == null || sender.TSControl == null || string.IsNullOrEmpty(action) == true)
            {
                return false;
            }
            TSControl.HardwareSwitch type = TSControl.HardwareSwitch.OFF;
            // The OFF starting value is replaced by SetLaser when it succeeds. Values other than
            // ON and OFF fail before the hardware is touched.
            if (SetLaser(action, ref type) == false)
            {
                return false;
            }

            sender.TSControl.LaserPointer = type;
            // Pauses 200 ms after switching the laser before reporting success.
            Thread.Sleep(200);

            return true;
        }
        /// <summary>
        /// レーザ値設定
        /// </summary>
        /// <param name="action">値</param>
        /// <param name="type">ON/OFF</param>
        /// <returns>実行状態</returns>
        private static bool SetLaser(string action, ref TSControl.HardwareSwitch type)
        {
            if (string.IsNullOrEmpty(action) == true)
            {
                return false;
            }

            switch (action)
            {
                case "ON":
                    type = TSControl.HardwareSwitch.ON;
                    break;
                case "OFF":
                    type = TSControl.HardwareSwitch.OFF;
                    break;
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// TRACK NORMAL/HIGH/OFF処理
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="action">値</param>
        /// <returns>実行状態</returns>
        private static bool DoTrack(DemoControl sender, string action)
        {
            if (sender == null || sender.TSControl == null || string.IsNullOrEmpty(action) == true)
            {
                return false;
            }
            TSControl.TracklightSwitch type = TSControl.TracklightSwitch.OFF;
            if (SetTrack(action, ref type) == false)
            {
                return false;
            }
            sender.TSControl.Tracklight = type;

            return true;
        }
        /// <summary>
        /// トラック値設定
        /// </summary>
        /// <param name="action">値</param>
        /// <param name="type">NORMAL/HIGH/OFF</param>
        /// <returns>実行状態</returns>
        private static bool SetTrack(string action, ref TSControl.TracklightSwitch type)
        {
            if (string.IsNullOrEmpty(action) == true)
            {
                return false;
            }
            switch (action)
            {
                case "NORMAL":
                    // The script word NORMAL maps to the LOW tracklight level.
                    type = TSControl.TracklightSwitch.LOW;
                    break;
                case "HIGH":
                    type = TSControl.TracklightSwitch.HIGH;
                    break;
                case "OFF":
                    type = TSControl.TracklightSwitch.OFF;
                    break;
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// サウンド処理
        /// </summary>
        /// <param name="action">値</param>
        /// <returns>実行状態</returns>
        private static bool DoSound(string action)
        {
            if (string.IsNullOrEmpty(action) == true)
            {
                return false;
            }
            // -1 marks "not chosen". SetSound assigns only the common sound, so a recognised
            // keyword plays through the first branch.
            Sound.CommonSound commonSound = (Sound.CommonSound)(-1);
            Sound.SystemSound systemSound = (Sound.SystemSound)(-1); 
            if (SetSound(action, ref commonSound, ref systemSound) == true)
            {
                if ( commonSound != (Sound.CommonSound)( -1 ) )
                {
                    Sound.Play(commonSound);
                    return true;
                }
                else if (systemSound != (Sound.SystemSound)(-1))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// サウンド値設定
        /// </summary>
        /// <param name="action">値</param>
        /// <param name="s">サウンド</param>
        /// <param name="systemSound">システムサウンド</param>
        /// <returns>実行状態</returns>
        private static bool SetSound(string action, ref Sound.CommonSound s, ref Sound.SystemSound systemSound)
        {
            if (string.IsNullOrEmpty(action) == true)
            {
                return false;
            }

            switch (action)
            {
                case "PIC":
                    s = Sound.CommonSound.Pic;
                    break;
                case "TAP":
                    s = Sound.CommonSound.Tap;
                    break;
                case "FAIL":
                    s = Sound.CommonSound.Fail;
                    break;
                case "MEASURE":
                    s = Sound.CommonSound.Measure;
                    break;
                case "TILT":
                    s = Sound.CommonSound.Tilt;
                    break;
                case "STAKEOUT":
                    s = Sound.CommonSound.Stakeout;
                    break;
                case "SEARCHCOMPLETED":
                    s = Sound.CommonSound.TSC2_SearchCompleted;
                    break;
                case "AUTOLOCKON":
                    s = Sound.CommonSound.TSC2_AutoLockON;
                    break;
                case "AUTOLOCKOFF":
                    s = Sound.CommonSound.TSC2_AutoLockOFF;
                    break;
                case "CONNECTIONCOMPLETED":
                    s = Sound.CommonSound.TSC2_ConnectionCompleted;
                    break;
                case "SYSTEMASTERISK":
                    // Here the script word does not match the member name: SYSTEMASTERISK plays
                    // SKY_Rec.
                    s = Sound.CommonSound.SKY_Rec;
                    break;
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// MESSAGEコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        private static bool ProcMessage(DemoControl sender, string commandPrm)
        {
            CheckInstance( sender, commandPrm );
            return false;
        }
        /// <summary>
        /// WAITコマンド
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>実行状態</returns>
        private static bool ProcWait(DemoControl sender, string commandPrm)
        {
            if( CheckInstance( sender, commandPrm ) == true )
            {
                // Trimmed before the format check, so surrounding spaces do not change how the
                // time is read.
                commandPrm = commandPrm.Trim();
                DemoScriptAnalysis.TimeType type = DemoScriptAnalysis.TimeType.NONE;
                type = DemoScriptAnalysis.CheckTimeFormat( commandPrm );
                if( type == DemoScriptAnalysis.TimeType.MSEC )
                {
                    // An MSEC argument is a count of milliseconds. For example, "1500" blocks for
                    // 1.5 seconds.
                    Thread.Sleep( int.Parse( commandPrm ) );
                    return true;
                }
                else if( type == DemoScriptAnalysis.TimeType.TIME )
                {
                    System.DateTime sysDt = System.DateTime.Now;
                    // A time-only string is parsed with today's date, so a clock time that has
                    // already passed makes WAIT fail rather than wait until tomorrow.
                    System.DateTime behoveDt = System.DateTime.Parse( commandPrm );
                    if( behoveDt < sysDt )
                    {
                        return false;
                    }
                    System.TimeSpan sysTs = sysDt.TimeOfDay;
                    System.TimeSpan behoveTs = behoveDt.TimeOfDay;
                    double sysMs = sysTs.TotalMilliseconds;
                    // Sleeps for the difference in time of day. For example, at 10:00:00.000 the
                    // argument "10:00:05" sleeps 5000 ms.
                    Thread.Sleep( (int)System.Math.Abs( behoveTs.TotalMilliseconds - sysMs ) );
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// インスタンスチェック
        /// </summary>
        /// <param name="sender">DemoControlクラス</param>
        /// <param name="commandPrm">引数</param>
        /// <returns>true:正常時, false:異常時</returns>
        private static bool CheckInstance(DemoControl sender, string commandPrm)
        {
            return sender != null && string.IsNullOrEmpty(commandPrm) == false;
        }
    }
}
