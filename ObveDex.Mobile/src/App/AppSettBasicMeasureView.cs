/*
 * Drives the basic-measurement settings screen, which has one select box for the serial
 * measurement output type. OnInitialzeView copies the stored type into that box through
 * BasicMeasurePrmIO, and DoWork writes the box's value back. BasicMeasurePrmIO keeps the value
 * through RegistryMgr under the key Settings\BasicMeasure, with OFF as the fallback.
 * View_SerialOutputType holds the choices and turns each enum value into its resource label.
 * View_Zone is a separate select element that lists the nineteen plane coordinate zones, numbered
 * from 1.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 画面情報クラス
    /// </summary>
    public class AppSettBasicMeasureView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettBasicMeasureView()
        {
            // The list and its single element exist once the constructor finishes, but the
            // element's selected value is only filled when OnInitialzeView runs.
            Initialize();
        }

        /// <summary>
        /// イニシャライズ
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.AppSettTitle_BasicMeasure;

            // Only the label is set here; Item stays unset until OnInitialzeView copies the stored
            // output type into it.
            ViewSerialOutputType = new View_SerialOutputType();
            ViewSerialOutputType.TextMain = Resources.AppSettBasicMeasure_OutputType;
            ViewList.Add(ViewSerialOutputType);  
        }

        /// <summary>
        /// 測距出力タイプ画面情報
        /// </summary>
        public View_SerialOutputType ViewSerialOutputType { get; private set; }


        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // Each call uses a fresh IO object, and Read fills OutputType from RegistryMgr with
            // OFF passed as the fallback.
            BasicMeasurePrmIO basicMeasurPRM = new BasicMeasurePrmIO();
            basicMeasurPRM.Read();

            // ファイルのデータを画面項目へ
            ViewSerialOutputType.Item = basicMeasurPRM.OutputType;
        }

        /// <summary>
        /// ファイルへの保存処理
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            // Read runs first so the object holds the stored state before the screen value
            // replaces OutputType and Write stores it.
            BasicMeasurePrmIO basicMeasurPRM = new BasicMeasurePrmIO();
            basicMeasurPRM.Read();

            basicMeasurPRM.OutputType = ViewSerialOutputType.Item;

            basicMeasurPRM.Write();

            // DoWork returns true on every path that reaches here.
            return true;
        }

        /// <summary>
        /// 測距出力タイプ画面情報
        /// </summary>
        public class View_SerialOutputType : ViewObject
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public View_SerialOutputType()
            {
                // The select offers three choices in the order OFF, XYZ, NMEA. SITECOMPACTER has a
                // label in ToString(type) but is not added to this list.
                ViewControlType = ViewControlType.Select;

                StackList.Add(GetSelectItemData(SerialOutputType.OFF));
                StackList.Add(GetSelectItemData(SerialOutputType.XYZ));
                StackList.Add(GetSelectItemData(SerialOutputType.NMEA));
            }

            /// <summary>
            /// セレクトボックスの表示要素作成
            /// </summary>
            /// <param name="type">測距出力タイプ</param>
            /// <returns>セレクトボックスの表示要素</returns>
            private static SelectItemData GetSelectItemData(SerialOutputType type)
            {
                // Pairs the enum value as the item's data with its resource label as the displayed
                // text.
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// 測距出力タイプ
            /// </summary>
            public SerialOutputType Item
            {
                get
                {
                    // The check compares the exact runtime type of Data. If the selection holds
                    // anything else, such as an int, the getter returns (SerialOutputType)(-1),
                    // which matches none of the listed choices.
                    if (SelectItemData.Data.GetType() == typeof(SerialOutputType))
                    {
                        return (SerialOutputType)SelectItemData.Data;
                    }
                    else
                    {
                        return (SerialOutputType)(-1);  // 一致しない値
                    }
                }
                set
                {
                    // Passing both the value and its label keeps the displayed text in step with
                    // the enum. A value with no case in ToString(type) gets empty text.
                    SetData(value, ToString(value));
                }
            }
            /// <summary>
            /// 文字列化
            /// </summary>
            /// <returns>文字列</returns>
            public override string ToString()
            {
                // Returns the text of the current selection, not the enum name.
                return SelectItemData.Text;
            }

            /// <summary>
            /// 測距出力タイプを文字列化して返す
            /// </summary>
            /// <param name="type">測距出力タイプ</param>
            /// <returns>測距出力タイプの文字列</returns>
            private static string ToString(SerialOutputType type)
            {
                // For example, XYZ maps to the AppSettBasicMeasureOutputType_XYZ resource. Any
                // value outside the four cases falls through to an empty string.
                switch (type)
                {
                    case SerialOutputType.OFF:
                        return Resources.CommonDetail_OFF;
                    case SerialOutputType.XYZ:
                        return Resources.AppSettBasicMeasureOutputType_XYZ;
                    case SerialOutputType.NMEA:
                        return Resources.AppSettBasicMeasureOutputType_NMEA;
                    case SerialOutputType.SITECOMPACTER:
                        return Resources.AppSettBasicMeasureOutputType_SiteCompactor;
                }

                return string.Empty;
            }
        }
    }

    #region IO

    /// <summary>
    /// Each instance holds only a copy of the stored output type in OutputType; a change reaches
    /// storage only when Write is called.
    /// </summary>
    public class BasicMeasurePrmIO
    {
        /// <summary>
        /// 情報キー
        /// </summary>
        private const string m_Key = "Settings\\BasicMeasure";
        /// <summary>
        /// 基本観測情報OutputType
        /// </summary>
        private const string m_OutputType = "OutputType";

        /// <summary>
        /// 基本観測情報OutputType
        /// </summary>
        public SerialOutputType OutputType { get; set; }

        /// <summary>
        /// 読み込み
        /// </summary>
        public void Read()
        {
            // Replaces OutputType with the stored value, or with DefaultValue.OutputType (OFF) as
            // the fallback given to RegistryMgr.
            this.OutputType = RegistryMgr.GetValue<SerialOutputType>(m_Key, m_OutputType, DefaultValue.OutputType);
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<SerialOutputType>(m_Key, m_OutputType, this.OutputType, DefaultValue.OutputType);
        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// 出力タイプ"OFF"
            /// </summary>
            public static readonly SerialOutputType OutputType = SerialOutputType.OFF;
        }
    }
    #endregion

    #region 要素
    /// <summary>
    /// 座標系の画面に表示している要素の情報
    /// 内部に表示する情報と特殊処理を記述する
    /// </summary>
    public class View_Zone : ViewObject
    {
        /// <summary>
        /// 座標系名
        /// </summary>
        readonly string[] CoordStrings = new string[]{
            "第1系：長崎.鹿児島",
            "第2系：福岡.佐賀.熊本.大分...",
            "第3系：山口.島根.広島",
            "第4系：香川.愛媛.徳島.高知",
            "第5系：兵庫.鳥取.岡山",
            "第6系：京都.大阪.福井.滋賀...",
            "第7系：石川.富山.岐阜.愛知",
            "第8系：新潟.長野.山梨.静岡",
            "第9系：東京.福島.栃木.茨城...",
            "第10系：青森.秋田.山形.岩手.宮城",
            "第11系：北海道(1)",
            "第12系：北海道(2)",
            "第13系：北海道(3)",
            "第14系：東京(諸島)",
            "第15系：沖縄(1)",
            "第16系：沖縄(2)",
            "第17系：沖縄(3)",
            "第18系：東京(沖ノ島)",
            "第19系：東京(南鳥島)",
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="zone">座標系の指定</param>
        public View_Zone(int zone)
        {
            // Adds one entry per name, with data i + 1, so the first name is zone 1 and the
            // nineteenth is zone 19.
            for (int i = 0; i < CoordStrings.Length; i++)
            {
                StackList.Add(new SelectItemData(i + 1, this.CoordStrings[i]));
            }

            // Accepts 1 to 19 inclusive; for example, zone 0 or zone 20 selects zone 1.
            if (0 < zone && zone <= CoordStrings.Length)
            {
                // 0およびCoordStringsの数より大きい値は1(第1系)にする
                this.Item = zone;
            }
            else
            {
                this.Item = 1;
            }
            // Control type, label and icon flag are set after the selection; Item writes
            // SelectItemData.Data directly.
            ViewControlType = ViewControlType.Select;
            TextMain = "座標系";
            IsGoneIcon = true;
        }

        /// <summary>
        /// 座標系
        /// </summary>
        public int Item
        {
            get
            {
                // The getter casts Data to int. The setter stores any int without a range check,
                // so the 1–19 rule applies only in the constructor.
                return (int)SelectItemData.Data;
            }
            set
            {
                SelectItemData.Data = value;
            }
        }
    }
    #endregion
}
