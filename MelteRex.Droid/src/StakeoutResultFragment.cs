/*
 * Shows the stakeout result as two tabs, results and record. The result tab's OK records the
 * result through a StakeoutAllLogic built from the five stakeout logic objects in GlobalData. The
 * record tab's OK saves a coordinate through that same kind of logic. Both then return to the page
 * type stored in StakeoutLogic.BackPageType. On resume, the tab fragment switches to the record
 * tab when the station is set up and the saved parameters ask for coordinates to be saved.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 結果画面TabFragmentクラス
    /// </summary>
    public class StakeoutResultTabFragment : BaseTabFragment
    {
        #region Common
        /// <summary>
        /// タブフラグメントが初めて作成された際に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="savedInstanceState">保存された値。</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Index 0 is the result tab and index 1 the record tab; OnResume relies on index 1
                // being the record tab.
                TabContent tabContent1 = new TabContent(typeof(StakeoutResultFragment), AppResources.CommonCaption_Results);
                TabContent tabContent2 = new TabContent(typeof(StakeoutSaveCoordFragment), AppResources.CommonCaption_Record);

                TabContentList.Add(tabContent1);
                TabContentList.Add(tabContent2);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// フラグメントがレジュームされた際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnResume から呼び出されます。 
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                SetTitle(AppResources.StakeoutResult_Title);

                // The screen jumps to the record tab only when the current station's setup is done
                // and the stored SaveCoordinate flag is true; otherwise the current tab is left
                // unchanged.
                if (GlobalData.DataCenter.CurrentStation.SetupDone == true)
                {
                    var stakeoutPrm = new StakeoutPrmIO();
                    // The parameters are read again on every resume, so a changed save setting
                    // applies the next time this screen resumes.
                    stakeoutPrm.Read();
                    if (stakeoutPrm.SaveCoordinate == true)
                    {
                        CurrentTab = 1;
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }

    /// <summary>
    /// 結果画面Fragmentクラス
    /// </summary>
    public class StakeoutResultFragment : BaseFragment
    {
        #region Common
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutResultView(GlobalData.StakeoutLogic);
        }

        /// <summary>
        /// フラグメントが開始された際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnStart から呼び出されます。 
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                // The OK button on the result tab is captioned as record, matching what its click
                // handler does.
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
        #region GUI Event

        /// <summary>
        /// OK ボタンのクリック時に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // StakeoutAllLogic receives all five stakeout logic slots from GlobalData,
                // whichever workflow led to this screen.
                var logic = new StakeoutAllLogic(
                    GlobalData.StakeoutAngleDistanceLogic,
                    GlobalData.StakeoutCornerLogic,
                    GlobalData.StakeoutDivisionLogic,
                    GlobalData.StakeoutOffsetLogic,
                    GlobalData.StakeoutRoadPointLogic
                );
                StakeoutResultView view = Instance as StakeoutResultView;
                if (view != null)
                {
                    // Here the outcome of DoWork does not gate navigation. As long as DoWork does
                    // not throw, control goes back to BackPageType, whereas the record tab waits
                    // for a true result.
                    view.DoWork(logic);
                    // BackPageType is set by the screen that started the measurement; for example,
                    // road point selection sets it to its own fragment type.
                    BackToFragmentEx(GlobalData.StakeoutLogic.BackPageType);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    public class StakeoutSaveCoordFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutSaveCoordView(dataCenter);
        }
        protected override void OnGetParcelableData()
        {
            try
            {
                var view = Instance as StakeoutSaveCoordView;
                if (view != null)
                {
                    // The record view is initialized from the current StakeoutInfo, the same data
                    // the measure screen used for its target coordinate.
                    view.Initialize(GlobalData.StakeoutLogic.StakeoutInfo);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// フラグメントが開始された際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnStart から呼び出されます。 
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// OK ボタンのクリック時に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var saveView = Instance as StakeoutSaveCoordView;
                var logic = new StakeoutAllLogic(
                    GlobalData.StakeoutAngleDistanceLogic,
                    GlobalData.StakeoutCornerLogic,
                    GlobalData.StakeoutDivisionLogic,
                    GlobalData.StakeoutOffsetLogic,
                    GlobalData.StakeoutRoadPointLogic
                );
                // Navigation back happens only when the save view exists and its awaited DoWork
                // returns true; a false result keeps the record tab open.
                if (saveView != null && await saveView.DoWork(logic))
                {
                    BackToFragmentEx(GlobalData.StakeoutLogic.BackPageType);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
