/*
 * Shows a one-item selection screen for switching the connected instrument style and saves the
 * choice. Initialize builds the view list and a ConnectInstrumnetStylePrmIO. OnInitialzeView fills
 * the choices according to the installed packages and preselects the current style. DoWork writes
 * the selection to the registry only if it differs from what was loaded. Because DoWork compares
 * against the value read in OnInitialzeView, that call must come first for the comparison to
 * reflect the stored setting.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 機器変更画面
    /// </summary>
    public class UtilityChangeInstrumentView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UtilityChangeInstrumentView()
        {
            Initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // 表示データ
            ViewList = new List<BaseViewObject>();
            // タイトル
            ViewTitle = Resources.MainMenu_Utility_ChangeInstrument;
            // レイアウトタイプ
            LayoutType = LayoutType.Normal;

            // 画面機器設定
            ViewConnectInstrumnetStyle = new View_ConnectInstrumnetStyle();
            ViewConnectInstrumnetStyle.TextMain = Resources.UtilityChangeInstrument_InstrumnetStyle;
            ViewList.Add(ViewConnectInstrumnetStyle);

            // パラメータクラス
            InstrumentPrm = new ConnectInstrumnetStylePrmIO();
        }
        /// <summary>
        /// パラメータクラス
        /// </summary>
        private ConnectInstrumnetStylePrmIO InstrumentPrm { get; set; }
        /// <summary>
        /// Viewクラス
        /// </summary>
        public View_ConnectInstrumnetStyle ViewConnectInstrumnetStyle { get; private set; }
        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // With GNSSBasic, the choices are TS and GNSS when TSBasic is also present, otherwise
            // GNSS only, and the stored style is preselected. Without GNSSBasic only TS is
            // offered, and the registry is neither read here nor written by DoWork.
            if (AppPackageTool.CheckPackage(AppPackage.GNSSBasic) == true)
            {
                if (AppPackageTool.CheckPackage(AppPackage.TSBasic) == true)
                {
                    ViewConnectInstrumnetStyle.AddStack( true );
                }
                else
                {
                    ViewConnectInstrumnetStyle.AddStackGNSSOnly();
                }
                InstrumentPrm.Read();
                ViewConnectInstrumnetStyle.Item = InstrumentPrm.ConnectInstrumnetStyle;
            }
            else
            {
                ViewConnectInstrumnetStyle.AddStack( false );
                ViewConnectInstrumnetStyle.Item = ConnectInstrumnetStyle.TS;
            }
        }
        /// <summary>
        /// 処理
        /// </summary>
        /// <returns>機器変更要求</returns>
        public bool DoWork()
        {
            // Returns true, a change request, only when GNSSBasic is present and the selection
            // differs from the value last read. For example, stored TS with GNSS selected writes
            // GNSS and returns true, while keeping TS returns false without writing.
            if (( AppPackageTool.CheckPackage( AppPackage.GNSSBasic ) == true ) &&
                ( InstrumentPrm.ConnectInstrumnetStyle != ViewConnectInstrumnetStyle.Item ))
            {
                InstrumentPrm.ConnectInstrumnetStyle = ViewConnectInstrumnetStyle.Item;
                InstrumentPrm.Write();

                return true;
            }
            return false;
        }
        /// <summary>
        /// Viewクラス
        /// </summary>
        public class View_ConnectInstrumnetStyle : ViewObject
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public View_ConnectInstrumnetStyle()
            {
                // 表示文言
                TextMain = Resources.UtilityChangeInstrument_InstrumnetStyle;

                // 関連付け
                ViewControlType = ViewControlType.Select;
            }
            /// <summary>
            /// 機器種類
            /// </summary>
            public ConnectInstrumnetStyle Item
            {
                get
                {
                    // Casts the selected item's Data back to the style that AddStack and
                    // AddStackGNSSOnly stored in it.
                    return (ConnectInstrumnetStyle)SelectItemData.Data;
                }
                set
                {
                    // Stores the style together with its display text from the static ToString
                    // overload.
                    SetData( value, ToString( value ) );
                }
            }

            /// <summary>
            /// 文字列化
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return ToString(Item);
            }
            /// <summary>
            /// 文字列化
            /// </summary>
            /// <param name="type">機器種類</param>
            /// <returns></returns>
            private static string ToString(ConnectInstrumnetStyle type)
            {
                // Styles other than TS and GNSS get an empty label.
                switch (type)
                {
                    case ConnectInstrumnetStyle.TS:
                        return Resources.UtilityChangeInstrument_TypeTS;
                    case ConnectInstrumnetStyle.GNSS:
                        return Resources.UtilityChangeInstrument_TypeGNSS;
                }
                return string.Empty;
            }
            /// <summary>
            /// 選択肢設定
            /// </summary>
            /// <param name="mode">true:TS/GNSS, false:TSのみ</param>
            public void AddStack( bool mode )
            {
                // Clearing first keeps repeated initialisation from duplicating entries. TS is
                // always listed first, and GNSS is added only when mode is true.
                StackList.Clear();
                StackList.Add( new SelectItemData( ConnectInstrumnetStyle.TS, ToString( ConnectInstrumnetStyle.TS ) ) );
                if (mode == true)
                {
                    StackList.Add(new SelectItemData(ConnectInstrumnetStyle.GNSS, ToString(ConnectInstrumnetStyle.GNSS)));
                }
            }
            /// <summary>
            /// 選択肢設定(GNSSのみ)
            /// </summary>
            public void AddStackGNSSOnly()
            {
                StackList.Clear();
                StackList.Add(new SelectItemData(ConnectInstrumnetStyle.GNSS, ToString(ConnectInstrumnetStyle.GNSS)));
            }
        }
    }
}
