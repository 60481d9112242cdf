/*
 * Runs a scripted demonstration on the instrument from a screen with a repeat count and a sound
 * toggle. Demo reads and parses the default script file, runs DoDemo on a worker task that
 * executes each command through a keyword table, and waits for the task. DemoStop signals the
 * worker through the static volatile m_ThreadEnd flag. The worker checks that flag after every
 * command and sets it back to true to confirm the stop. When the run ends, DoDemo cancels any
 * pending search, turns the lights off and restores the auto lock mode recorded at the start.
 */
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class UtilityDemoView : BaseView
    {
        #region コンストラクタ

        public UtilityDemoView(TSControl tsControl)
        {
            TSControl = tsControl;

            ViewTitle = "デモンストレーション";

            Initialize();

            ViewList = new List<BaseViewObject>();
            ViewList.Add(ViewCount);
            ViewList.Add(ViewSound);
        }

        private void Initialize()
        {
            // A count of 0 makes DoDemo repeat the script until it is stopped; any other value is
            // the number of passes.
            ViewCount = new ViewInt(0, 100, 0);
            ViewCount.TextMain = "回数";
            ViewCount.UnitString = "回";
            ViewSound = new ViewBool(false);
            ViewSound.TextMain = "音を鳴らす";
        }

        #endregion

        #region プロパティ

        private delegate void funcDelegate(string keyword, DemoControl sender, string e);

        /// <summary>
        /// Set once when the class is first used, so every run reads this same script path.
        /// </summary>
        private static readonly string DefaultFile = Path.Combine(Utility.GetAssertFolder(), "demo_default.scp");
        private TSControl TSControl
        {
            get;
            set;
        }

        public ViewInt ViewCount
        {
            get;
            private set;
        }

        public ViewBool ViewSound
        {
            get;
            private set;
        }

        /// <summary>
        /// Static, so all instances share the stop signal. It is true while a run is active,
        /// DemoStop sets it to false, and the worker sets it back to true once it sees the stop.
        /// </summary>
        private static volatile bool m_ThreadEnd = false;
        public static bool ThreadEnd
        {
            get
            {
                return m_ThreadEnd;
            }
        }

        /// <summary>
        /// The auto lock mode recorded at the start of Demo, so stopLight can restore it
        /// afterwards.
        /// </summary>
        private bool m_IsAutoLock = false;
        public bool IsAutoLock
        {
            get
            {
                return m_IsAutoLock;
            }
            private set
            {
                m_IsAutoLock = value;
            }
        }

        private DemoControl m_Instance = null;

        private Task m_DemoTask = null;

        #endregion

        #region 関数

        public async Task<bool> Demo()
        {
            if (TSControl == null)
            {
                return false;
            }

            m_IsAutoLock = TSControl.IsAutoLockMode();

            List<string> scriptList = new List<string>();
            if (ReadFile(ref scriptList) == false)
            {
                return false;
            }

            m_Instance = new DemoControl(TSControl, ViewSound.Item);
            // Set before the task starts, so a false value left by an earlier stop does not end
            // the new run after its first command.
            m_ThreadEnd = true;
            m_DemoTask = Task.Run(() =>
            {
                DoDemo(scriptList);
            });
            // DoDemo catches its own exceptions, so the awaited task completes normally and Demo
            // returns true even when a command threw partway through.
            await m_DemoTask;
            return true;
        }

        /// <summary>
        /// Works in two stages: the raw file lines are read, then AnalysisList turns them into the
        /// command list. A failure in either stage shows an error and returns false.
        /// </summary>
        private bool ReadFile(ref List<string> scriptList)
        {
            DemoScriptAnalysis scriptUtility = new DemoScriptAnalysis();

            List<string> DemoList = new List<string>();
            if (scriptUtility.ReadScriptFile(UtilityDemoView.DefaultFile, ref DemoList) == false)
            {
                MesBox.ShowError("スクリプトファイルの読み込みに失敗しました");
                return false;
            }
            scriptList = new List<string>();
            int lineNum = 0;
            DemoScriptAnalysis.ErrType result = scriptUtility.AnalysisList(DemoList, ref scriptList, ref lineNum);
            if (result != DemoScriptAnalysis.ErrType.Succeeded)
            {
                MesBox.ShowError("Error:" + result.ToString());
                return false;
            }

            return true;
        }

        private void DoDemo(List<string> listString)
        {
            if (listString == null)
            {
                return;
            }
            //Angle指令値の更新を有効
            TSControl.AngleUpdateEnabled = true;
            try
            {
                if (listString != null)
                {
                    // For an endless run loopCount is 1 and i never advances, so only a stop ends
                    // the loop.
                    bool isEndless = (ViewCount.Item == 0) ? true : false;
                    int loopCount = (isEndless == true) ? 1 : ViewCount.Item;
                    for (int i = 0; i < loopCount; )
                    {
                        if (ProcCommandLoop(listString) == true)
                        {
                            break;
                        }
                        if(isEndless == false)
                        {
                            i++;
                        }
                    }
                }
            }
            catch
            {
                return;
            }
            finally
            {
                // Runs on every exit, including an exception or a stop. Any unfinished search is
                // cancelled and cleared, then the lights are switched off and angle updates are
                // turned off again.
                if (m_Instance.TsSearchOperation != null)
                {
                    if (m_Instance.TsSearchOperation.IsFinished() == false)
                    {
                        m_Instance.TsSearchOperation.Cancel();
                    }
                    m_Instance.TsSearchOperation = null;
                }

                stopLight();
                TSControl.AngleUpdateEnabled = false;
            }

        }

        /// <summary>
        /// Returns true only when a stop was seen after a command, which makes DoDemo leave its
        /// loop; false means the whole pass finished. It confirms the stop by setting m_ThreadEnd
        /// back to true, which ends the wait in DemoStop.
        /// </summary>
        private bool ProcCommandLoop(List<string> listString)
        {
            if (listString == null)
            {
                return false;
            }
            foreach (string command in listString)
            {
                ProcCommand(m_Instance, command);

                if (m_ThreadEnd == false)
                {
                    m_ThreadEnd = true;
                    return true;
                }
            }
            return false;
        }


        private void ProcCommand(DemoControl sender, string input)
        {
            if (sender == null || string.IsNullOrEmpty(input))
            {
                return;
            }
            string keyword = string.Empty;
            string commandPrm = string.Empty;

            if (DivideCommand(input, out keyword, out commandPrm))
            {
                // Lines whose keyword is MESSAGE are skipped. Any other keyword is looked up in
                // DemoCommand.CmdTblDemoCommand and called with the rest of the line.
                if (keyword != "MESSAGE")
                {
                    DemoCommand.CmdTblDemoCommand[keyword].Invoke(sender, commandPrm);
                }
            }
        }

        /// <summary>
        /// Splits at the first space, and the parameter keeps that space. Example: "MOVE 10 20"
        /// gives keyword "MOVE" and parameter " 10 20", while "STOP" with no space gives keyword
        /// "STOP" and an empty parameter. Only null or empty input returns false.
        /// </summary>
        private static bool DivideCommand(string input, out string keyword, out string commandPrm)
        {
            keyword = string.Empty;
            commandPrm = string.Empty;

            if (string.IsNullOrEmpty(input) == false)
            {

                int itemCount = input.IndexOf(" ");
                if (0 <= itemCount && itemCount < input.Length)
                {
                    keyword = input.Substring(0, itemCount);
                    commandPrm = input.Substring(itemCount, input.Length - itemCount);
                }
                else
                {
                    keyword = input;
                    commandPrm = string.Empty;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Busy-waits on the calling thread until the worker acknowledges the stop. If no demo is
        /// running, this returns without waiting. m_Instance must
        /// already be set by Demo.
        /// </summary>
        public void DemoStop()
        {
            m_Instance.SearchCancel = true;
            
            m_ThreadEnd = false;
            do
            {
            } while (m_ThreadEnd == false && m_DemoTask != null && m_DemoTask.IsCompleted == false);
        }

        /// <summary>
        /// Acts only while connected. Auto lock is switched off and then back on if it was on when
        /// Demo began, so the final mode matches the start.
        /// </summary>
        private void stopLight()
        {
            if (TSControl.ConnectionState == TSControl.TConnectionState.Connected)
            {
                TSControl.LaserPointer = TSControl.HardwareSwitch.OFF;
                TSControl.Tracklight = TSControl.TracklightSwitch.OFF;
                TSControl.SetAutoLockMode(false);
                if (IsAutoLock == true)
                {
                    TSControl.SetAutoLockMode(true);
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Nothing to prepare here; both rows are built in the constructor.
        /// </summary>
        public override void OnInitialzeView()
        {

        }

        #endregion
    }
}
