/*
 * Backs a settings screen where the user picks the zero direction of the vertical angle (zenith or
 * horizontal) and of the horizontal angle (north or backsight). The constructor builds two select
 * controls whose items pair an enum value with a caption. OnInitialzeView loads the stored choices
 * from AnglePrmIO into those controls. DoWork reads them back, casts them to the enums and writes
 * them out, so it expects OnInitialzeView or the user to have given each control a selection.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 初期設定(角度：トータルステーション)
    /// </summary>

    public class InitSettAngleTSView : BaseView
    {
        #region constructor
        /// <summary>
        /// Initialize runs here so ViewVertical and ViewHorizontal exist before OnInitialzeView or
        /// DoWork touch them.
        /// </summary>
        public InitSettAngleTSView()
        {
            Initialize();
        }

        private void Initialize()
        {
            // リスト生成
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;
            // 鉛直角0方向
            this.ViewVertical = new ViewObject();
            // In Select mode the chosen item's Data is the AngleV0Direction value from StackList,
            // which DoWork casts back to the enum.
            this.ViewVertical.ViewControlType = ViewControlType.Select;
            this.ViewVertical.StackList.Add(new SelectItemData(AngleV0Direction.Zenith,
                        Properties.Resources.UtilityInitSettAngle_0DirectionVA_Top));
            this.ViewVertical.StackList.Add(new SelectItemData(AngleV0Direction.Horizontal,
                        Properties.Resources.UtilityInitSettAngle_0DirectionVA_Horizontal));
            this.ViewVertical.TextMain = Properties.Resources.UtilityInitSettAngle_0DirectionVA;
            this.ViewVertical.IsGoneIcon = true;
            // ViewList keeps the controls in the order added, so vertical comes before horizontal.
            ViewList.Add(this.ViewVertical);
            // 水平角0方向
            this.ViewHorizontal = new ViewObject();
            this.ViewHorizontal.ViewControlType = ViewControlType.Select;
            this.ViewHorizontal.StackList.Add(new SelectItemData(AngleH0Direction.North,
                        Properties.Resources.UtilityInitSettAngle_0DirectionHA_North));
            this.ViewHorizontal.StackList.Add(new SelectItemData(AngleH0Direction.BackSight,
                        Properties.Resources.CommonCaption_BS));
            this.ViewHorizontal.TextMain = Properties.Resources.UtilityInitSettAngle_0DirectionHA;
            this.ViewHorizontal.IsGoneIcon = true;
            ViewList.Add(this.ViewHorizontal);
        }
        #endregion
        #region public member
        /// <summary>
        /// 鉛直角0方向を取得または設定
        /// </summary>
        public ViewObject ViewVertical { get; private set; }
        /// <summary>
        /// 水平角0方向を取得または設定
        /// </summary>
        public ViewObject ViewHorizontal { get; private set; }

        /// <summary>
        /// タブ名を取得
        /// </summary>
        public static string TabName
        {
            // Static, so the tab caption can be read without creating the view.
            get { return Properties.Resources.UtilityInitSettTab_Angle; }
        }
        #endregion
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
            // パラメータ取得
            AnglePrmIO prm = new AnglePrmIO();
            // Read fills V0Direction and H0Direction with the stored values, which then become
            // each control's selected data.
            prm.Read();
            // 鉛直角0方向
            this.ViewVertical.SelectItemData.Data = prm.V0Direction;
            // 水平角0方向
            this.ViewHorizontal.SelectItemData.Data = prm.H0Direction;
        }
        #endregion
        #region データ設定
        /// <summary>
        /// アプリケーション設定書き込みを行います。
        /// </summary>
        public void DoWork()
        {
            // パラメータ取得
            AnglePrmIO prm = new AnglePrmIO();
            // Read first so that any other stored fields of AnglePrmIO keep their values when
            // Write saves the whole object.
            prm.Read();
            // パラメータ設定
            prm.V0Direction = (AngleV0Direction)this.ViewVertical.SelectItemData.Data;
            // The cast holds because the only items offered hold AngleH0Direction values.
            prm.H0Direction = (AngleH0Direction)this.ViewHorizontal.SelectItemData.Data;

            // アプリケーション設定書き込み
            prm.Write();
        }
        #endregion
    }
}
