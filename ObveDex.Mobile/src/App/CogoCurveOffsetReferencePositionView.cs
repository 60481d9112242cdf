namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using ObveDex.Mobile.Common;

    /// <summary> 距離オフセット(計算) 基準位置設定View</summary>
    public class CogoCurveOffsetReferencePositionView : StakeoutCurveOffsetReferencePositionView
    {
        /// <summary>Initializes a new instance of the <see cref="CogoCurveOffsetReferencePositionView"/> class.</summary>
        /// <param name="data">曲線オフセットロジッククラス</param>
        public CogoCurveOffsetReferencePositionView(StakeoutCurveOffsetLogic data)
            : base(data)
        {
        }

        /// <summary>
        /// オプションメニューデータリストの取得
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            // Returns a new empty list, so this screen shows no option menu items, unlike the base
            // view.
            get
            {
                return new List<SelectItemData>();
            }
        }
    }
}
