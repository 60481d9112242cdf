/*
 * Builds the stakeout settings screen and moves its values to and from the StakeoutPrmIO store.
 * The constructor calls Initialize, which creates the rows in display order and wires the alert
 * toggle to OnChangeAlert. Before the screen is shown, OnInitialzeView reads the stored parameters
 * into the rows. DoWork reads the store again, overwrites only the fields this screen edits and
 * writes it back.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 応用設定 - 杭打ち設定View
    /// </summary>
    public class AppSettStakeoutView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AppSettStakeoutView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // The order of the Add calls below sets the display order: the dimension toggle, two
            // help lines, the two tolerances, the alert toggle, the alert range, then the two
            // selectors.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.AppSettTitle_Stakeout;
            LayoutType = LayoutType.Setting;

			//基本事項
			ViewDimention = new ViewBool();
			ViewDimention.TextMain = Properties.Resources.Common_Dimention;
			ViewDimention.IsGoneIcon = true;
			ViewList.Add(ViewDimention);
			
			ViewList.Add(new ViewTitle() { TextMain = Properties.Resources.AppSettStakeout_AlertHelp, IsGoneIcon = true });
			ViewList.Add(new ViewTitle() { TextMain = Properties.Resources.AppSettStakeout_DiffHelp, IsGoneIcon = true });
			ViewHorizontal = new ViewDistance();
			ViewHorizontal.TextMain = Properties.Resources.StationDetail_DiffHD;
			ViewHorizontal.IsGoneIcon = true;
			ViewHorizontal.IsDspMilli = true;
			// Both tolerances accept 0 to 500, are shown in millimetres and round to 1.0.
			ViewHorizontal.Min = (Distance)0.0;
			ViewHorizontal.Max = (Distance)500.0;
			ViewHorizontal.Round = 1.0;
			

			ViewList.Add(ViewHorizontal);
			ViewVertical = new ViewDistance();
			ViewVertical.TextMain = Properties.Resources.StationDetail_DiffVD;
			ViewVertical.IsGoneIcon = true;
			ViewVertical.IsDspMilli = true;
			ViewVertical.Min = (Distance)0.0;
			ViewVertical.Max = (Distance)500.0;
			ViewVertical.Round = 1.0;
			
			ViewList.Add(ViewVertical);

            //近接警報音
			ViewAlert = new ViewBool();
			ViewAlert.TextMain = Properties.Resources.AppSettStakeout_Alert;
			ViewAlert.IsGoneIcon = true;
			// The range row is enabled only while this toggle is on.
			ViewAlert.SelectedChanged += OnChangeAlert;
			
			ViewList.Add(ViewAlert);

            //近接警報距離
			ViewRange = new ViewDistance();
			ViewRange.TextMain = Properties.Resources.CommonDetail_Range;
			ViewRange.IsGoneIcon = true;
			ViewRange.Min = (Distance)0.0;
			// The alert range allows a much smaller span than the tolerances, 0 to 9.999.
			ViewRange.Max = (Distance)9.999;
			
			ViewList.Add(ViewRange);
			
			//誘導方向
			ViewDirection = new ViewObject();
			ViewDirection.ViewControlType = ViewControlType.Select;
			ViewDirection.TextMain = Properties.Resources.AppSettStakeout_Direction;
			ViewDirection.IsGoneIcon = true;
			ViewDirection.StackList.Add(new SelectItemData(false, Properties.Resources.AppSettStakeout_DirectionTSToPrism));
			// The select stores false or true as its data, so DoWork can turn the chosen item
			// straight into a bool.
			ViewDirection.StackList.Add(new SelectItemData(true, Properties.Resources.AppSettStakeout_DirectionPrismToTS));
			
			ViewList.Add(ViewDirection);
			
			//測点記録
			ViewRecord = new ViewObject();
			ViewRecord.ViewControlType = ViewControlType.Select;
			ViewRecord.TextMain = Properties.Resources.AppSettStakeout_RecordPoint;
			ViewRecord.IsGoneIcon = true;
			ViewRecord.StackList.Add(new SelectItemData(false, Properties.Resources.CommonDetail_NoRecord));
			ViewRecord.StackList.Add(new SelectItemData(true, Properties.Resources.CommonDetail_Record));
			
			ViewList.Add(ViewRecord);
        }
		

		private void OnChangeAlert(object sender, EventArgs e)
		{
			try
			{
				// Mirrors the toggle's value, so turning the alert off greys out the range row and
				// turning it on enables it.
				ViewRange.Enabled = ViewAlert.Item;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

        /// <summary>
        /// 測定モード
        /// </summary>
        public ViewBool ViewDimention { get; private set; }

        /// <summary>
        /// 水平公差
        /// </summary>
        public ViewDistance ViewHorizontal { get; private set; }

        /// <summary>
        /// 高さ公差
        /// </summary>
        public ViewDistance ViewVertical { get; private set; }

        /// <summary>
        /// 誘導警報音
        /// </summary>
        public ViewBool ViewAlert { get; private set; }

        /// <summary>
        /// 近接警報距離
        /// </summary>
        public ViewDistance ViewRange { get; private set; }
        
        /// <summary>
        /// 誘導方向
        /// </summary>
        public ViewObject ViewDirection { get; private set; }
        
        /// <summary>
        /// 測点記録
        /// </summary>
        public ViewObject ViewRecord { get; private set; }

        public override void OnInitialzeView()
        {
			StakeoutPrmIO vo = new StakeoutPrmIO();
			vo.Read();

			ViewHorizontal.Item = vo.ToleranceXY;
			ViewVertical.Item = vo.ToleranceZ;
			ViewRange.Item = vo.NearRange;
			// Enabled is set here from the stored flag, so the range row matches the toggle even
			// if assigning ViewAlert.Item raises no SelectedChanged.
			ViewRange.Enabled = vo.UseNearSound;
			ViewAlert.Item = vo.UseNearSound;
            
            ViewDirection.SelectItemData.Data = vo.NaviDirection;
            // The guidance direction row is hidden when the connected instrument is GNSS, but its
            // stored value is still loaded and saved.
            ViewDirection.Visible = !ConnectInstrumnetStylePrmIO.IsGNSS;
            
            ViewRecord.SelectItemData.Data = vo.SaveCoordinate;
            
			// Any stored dimension other than 3D shows as off.
			ViewDimention.Item = (vo.Dimention == Dimention.Dimention_3D);
		}
		
        public bool DoWork()
        {
			StakeoutPrmIO vo = new StakeoutPrmIO();
			// Reading first means stored fields this screen does not edit keep their values when
			// Write runs.
			vo.Read();

			vo.Dimention = (ViewDimention.Item) ? Dimention.Dimention_3D : Dimention.Dimention_2D;
			vo.ToleranceXY = ViewHorizontal.Item;
			vo.ToleranceZ = ViewVertical.Item;
			vo.UseNearSound = ViewAlert.Item;
			vo.NearRange = ViewRange.Item;
			
            // If Data is null, Convert.ToBoolean returns false.
            bool naviDirection = Convert.ToBoolean(ViewDirection.SelectItemData.Data);
            vo.NaviDirection = naviDirection;
		    bool saveCoordinate = Convert.ToBoolean(ViewRecord.SelectItemData.Data);
		    vo.SaveCoordinate = saveCoordinate;
		    vo.Write();
            // Always reports success.
            return true;
        }
    }
}
