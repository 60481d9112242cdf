/*
 * Vertical alignment input built on the user cross-section base. The parcel supplies the ID and
 * Index, and the view is initialised from them only while m_InitialzeViewFlag is true. Pressing OK
 * only runs CalcUserXSection and stores its result in that flag. Saving happens in OnDoWork, which
 * calls the base OK handling, awaits the view's DoWork for Index and finishes on success.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 垂直線形入力画面
    /// </summary>
    public class RoadPlanVerticalInputFragment : BaseXSectionUserSelectFragment
    {
        //========================================================================
        //
        // メンバー変数
        //
        //========================================================================
        private int Index { get; set; }

        /// <summary>
        /// Starts true so the first parcel initialises the view. Once CalcUserXSection returns
        /// false, later parcel reads leave the view's current input in place.
        /// </summary>
        private bool m_InitialzeViewFlag = true;

        //========================================================================
        //
        // 継承メソッド
        //
        //========================================================================
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadPlanVerticalInputView(dataCenter);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                // ParcelableData is replaced on every read, whatever the flag holds.
                ParcelableData = GetParcelableExtra();

                int id = ParcelableData != null ? ParcelableData.ID : 0;
                // A missing parcel gives ID 0 and Index -1.
                Index = ParcelableData != null ? ParcelableData.Index : -1;

                RoadPlanVerticalInputView RoadVertical = Instance as RoadPlanVerticalInputView;
                if ((m_InitialzeViewFlag) && (RoadVertical != null))
                {
                    RoadVertical.InitialzeView(id, Index);
                }

            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // ユーザ断面変更の為の処理
                m_InitialzeViewFlag = CalcUserXSection();
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnDoWork(object sender, System.EventArgs e)
        {
            try
            {
                // The base OK handling runs here, not in the OnButtonOKClick override.
                base.OnButtonOKClick(sender, e);

                RoadPlanVerticalInputView RoadVertical = Instance as RoadPlanVerticalInputView;
                if (RoadVertical != null)
                {
                    // A null view or a false DoWork result keeps the screen open.
                    if (await RoadVertical.DoWork(Index))
                    {
                        Finish(ParcelableData);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
