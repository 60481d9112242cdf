/*
 * Gates menu navigation. Before starting the requested activity type, it makes sure a job is open
 * and, when mode is true, that a road is open; otherwise it offers to open the job manager or road
 * selection instead. The GNSS path can add receiver checks through the two delegate fields, which
 * only the six-argument DoWorkGNSS overload sets. When coordNo is true, it then runs coordinate
 * system and transformation checks that may redirect to job editing or coordinate transformation.
 * Each redirect starts a different activity through the parent activity in place of the requested
 * one.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
    class MainMenuTool
    {
        //接続確認(GNSS)
        public delegate System.Threading.Tasks.Task<bool> funcDelegete1();
        /// <summary>
        /// CheckGNSSRover calls this to ask whether the receiver is connected. Only the
        /// six-argument DoWorkGNSS sets it; the other overloads pass comCheck as false and never
        /// reach that check.
        /// </summary>
        public funcDelegete1 OnCheckConnectedGNSS;

        // フラグメント開始イベント(外注)
        public delegate void funcDelegete2(Type type);
        /// <summary>
        /// CheckGNSSRover uses this to open the rover settings fragment when the VRS user ID or
        /// password is empty.
        /// </summary>
        public funcDelegete2 OnStartFragmentEx;

        /// <summary>
        /// インスタンス
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="activityParents"></param>
        public MainMenuTool(DataCenter dataCenter, BaseActivity activityParents)
        {
            DataCenter = dataCenter;
            ActivityParents = activityParents;
            // This JobRoadCheck, built on the same DataCenter, reports whether a job and a road
            // are open and shows the questions and warnings used below.
            Instance = new JobRoadCheck(dataCenter);
        }

        /// <summary>
        /// senter
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// activity
        /// </summary>
        private BaseActivity ActivityParents { get; set; }

        /// <summary>
        /// 処理
        /// </summary>
        private JobRoadCheck Instance { get; set; }

        /// <summary>
        /// 処理
        /// </summary>
        /// <param name="type"></param>
        public void DoWork(Type type)
        {
            DoWork(type, false);
        }

        /// <summary>
        /// With mode false only an open job is required; with mode true an open road is also
        /// required. If the user declines a question, nothing is started.
        /// </summary>
        public async void DoWork(Type type, bool mode)
        {
            // 测设项目
            if (!Instance.IsOpenJob)
            {
                if (await Instance.ShowQuestion_SelectJob())
                {
                    ActivityParents.StartActivityModule(typeof(JobManagerActivity));
                }
                return;
            }

            // 道路
            if (!mode)
            {
                ActivityParents.StartActivityModule(type);
                return;
            }

            if (!Instance.IsOpenRoad)
            {
                if (await Instance.ShowQuestion_SelectRoad())
                {
                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                }

                return;
            }

            ActivityParents.StartActivityModule(type);
        }

        public void DoWorkGNSS(Type type)
        {
            DoWorkGNSS(type, false, false);
        }

        public async void DoWorkGNSS(Type type, bool mode, bool coordNo)
        {
            await DoWorkGNSSMain(type, mode, coordNo, false);
        }

        public async System.Threading.Tasks.Task<bool> DoWorkGNSS(Type type, bool mode, bool coordNo, bool comCheck, funcDelegete1 checkConnectedGNSS, funcDelegete2 startFragmentEx)
        {
            // The delegates are replaced on each call, so CheckGNSSRover uses the latest caller's
            // callbacks.
            OnCheckConnectedGNSS = null; OnCheckConnectedGNSS = checkConnectedGNSS;
            OnStartFragmentEx = null; OnStartFragmentEx = startFragmentEx;

            return await DoWorkGNSSMain(type, mode, coordNo, comCheck);
        }

        private async System.Threading.Tasks.Task<bool> DoWorkGNSSMain(Type type, bool mode, bool coordNo, bool comCheck)
        {
            // 测设项目
            if (!Instance.IsOpenJob)
            {
                if (await Instance.ShowQuestion_SelectJob())
                {
                    // Unlike DoWork, this path starts the job manager with a parcel whose Bool is
                    // true.
                    ParcelableData parcelData = new ParcelableData();
                    parcelData.Bool = true;
                    ActivityParents.StartActivityModule(typeof(JobManagerActivity), parcelData);
                }

                return false;
            }

            // 道路
            if (!mode)
            {
                await DoWorkGNSSCore(type, mode, coordNo, comCheck);
                return false;
            }

            if (!Instance.IsOpenRoad)
            {
                if (await Instance.ShowQuestion_SelectRoad())
                {
                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                }

                return false;
            }

            await DoWorkGNSSCore(type, mode, coordNo, comCheck);
            return false;
        }

        /// <summary>
        /// There are four cases: coordNo chooses between the coordinate checks and a direct start,
        /// and comCheck adds the receiver check first. A failed receiver check returns false
        /// without starting anything.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> DoWorkGNSSCore(Type type, bool mode, bool coordNo, bool comCheck)
        {
            // 接続チェック
            if (coordNo)
            {
                if (comCheck)
                {
                    if (await CheckGNSSRover())
                    {
                        // 座標系チェック
                        CheckGNSSCoordinateNo(type);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // 座標系チェック
                    CheckGNSSCoordinateNo(type);
                }
            }
            else
            {
                if (comCheck)
                {
                    if (await CheckGNSSRover())
                    {
                        ActivityParents.StartActivityModule(type);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    ActivityParents.StartActivityModule(type);
                }
            }
            return true;
        }

        private async System.Threading.Tasks.Task<bool> CheckGNSSRover()
        {
            // A connected receiver passes unless the stored correction source is VRS and the
            // current VRS rover settings exist with an empty user ID or password. In that case the
            // settings fragment opens and false is returned. If those settings are null, the check
            // passes.
            if (await OnCheckConnectedGNSS())
            {
                CorrectionDataSourceRtkRoverPrmIO obj = new CorrectionDataSourceRtkRoverPrmIO();
                obj.Read();
                if (obj.CorrectionDataSourceType == GNSSSurveySettings.Type.VRS)
                {
                    // VRS Roverの場合、ユーザID等が入力されていなければ、VRS Rover設定を表示
                    GNSSSurveySettings settings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                    if (settings != null)
                    {
                        if (string.IsNullOrEmpty(settings.VrsRover.Password) ||
                            string.IsNullOrEmpty(settings.VrsRover.UserID))
                        {
                            OnStartFragmentEx(typeof(HardwareControlGNSSRoverPrmFragment));
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        private async void CheckGNSSCoordinateNo(Type type)
        {
            // With no job info, nothing is started. A coordinate system number of zero or less
            // shows the warning and opens job editing instead of the requested type.
            if (DataCenter.JobInfo != null)
            {
                // ジョブが指定されていれば座標系チェック
                if (DataCenter.JobInfo.CoordinateSystemNo <= 0)
                {
                    await Instance.ShowWarning_SetCoordTrans();
                    ActivityParents.StartActivityModule(typeof(JobEditGNSSActivity));
                    return;
                }
                else
                {
                    if (!await CheckGNSSTransCoord(type))
                        return;
                }
                ActivityParents.StartActivityModule(type);
            }
        }

        private async System.Threading.Tasks.Task<bool> CheckGNSSTransCoord(Type type)
        {
            if (DataCenter != null)
            {
                // Opening the transformation screen itself skips the check, so that screen can be
                // reached while the transformation is enabled but not yet set up.
                if (type == typeof(CoordTransActivity))
                    return true;

                TransCoordData transCoordData = DataCenter.TransCoordData;
                // If the transformation is enabled but its setup is unfinished, the warning is
                // shown and CoordTransActivity opens. If it is disabled or finished, the requested
                // type can start.
                if ((transCoordData.Enable == true) && (transCoordData.IsSettingDone == false))
                {
                    await Instance.ShowWarning_SetCoordTrans();
                    ActivityParents.StartActivityModule(typeof(CoordTransActivity));
                    return false;
                }
            }
            return true;

        }

    }
}
