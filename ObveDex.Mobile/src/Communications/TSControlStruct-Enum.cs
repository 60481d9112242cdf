/*
 * Declares three nested enums used by TSControl members: the grade held in TInstInformation, the
 * prism type used by PrismType and SetPrismTypeAndID, and the line terminator behind
 * TerminalEnabled.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// TSControlクラス
    /// </summary>
    /// <remarks>※モータードライブ(MotorDrive)に関する設定(各メソッド、各プロパティ)は取扱説明書を参照してください</remarks>
    public partial class TSControl : BaseControl, ITSControl
    {
        //===============================================================
        // Enum
        //===============================================================

        /// <summary>JPグレード</summary>
        public enum JPGradeType
        {
            None = 0,
            Class1,
            Class2,
            Class3,
            /// <summary>最上位の等級(Class3)</summary>
            C1F = Class3
        }

        /// <summary>プリズム種別</summary>
        public enum TPrismType
        {
            /// <summary>
            /// IM_PRISM through IM_SPLIT are 0 to 5; PrismType returns -1 in data-recorder mode,
            /// outside this range.
            /// </summary>
            IM_PRISM = 0,
            IM_SIMPLE_ID,
            IM_SIMPLE_ID_MEASURE,
            IM_LIGHTHOUSE,
            IM_OSCAR,
            IM_SPLIT
        }

        /// <summary>終端文字種別</summary>
        public enum TerminalType
        {
            /// <summary>なし</summary>
            None = 0,
            /// <summary>CR</summary>
            CR,
            /// <summary>CR+LF</summary>
            CRLF
        }
    }
}
