using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    #region CogoDivisionLineReferencePositionView

    /// <summary>
    /// CogoDivisionLineReferencePositionView
    /// </summary>
    public class CogoDivisionLineReferencePositionView : StakeoutDivisionLineReferencePositionView
    {
        /// <summary>
        /// CogoDivisionLineReferencePositionViewクラスの新しいインスタンスを初期化します。
        /// </summary>
        protected CogoDivisionLineReferencePositionView() { }

        /// <summary>
        /// CogoDivisionLineReferencePositionViewクラスの指定したデータ保持クラスのインスタンスを使用する新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">データ保持クラスの新しいインスタンス。</param>
        public CogoDivisionLineReferencePositionView(StakeoutDivisionLineLogic data) : base(data) { }

        /// <summary>
        /// オプションメニュードリストを取得します。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        { get { return new List<SelectItemData>(); } }
    }
    #endregion

    #region CogoDivisionCircleReferencePositionView

    /// <summary>
    /// CogoDivisionCircleReferencePositionView
    /// </summary>
    public class CogoDivisionCircleReferencePositionView : StakeoutDivisionCircleReferencePositionView
    {
        /// <summary>
        /// CogoDivisionCircleReferencePositionViewクラスの新しいインスタンスを初期化します。
        /// </summary>
        protected CogoDivisionCircleReferencePositionView() { }

        /// <summary>
        /// CogoDivisionCircleReferencePositionViewクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">データ保持クラス。</param>
        public CogoDivisionCircleReferencePositionView(StakeoutDivisionCircleLogic data) : base(data) { }

        /// <summary>
        /// オプションメニュードリストを取得します。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        { get { return new List<SelectItemData>(); } }
    }
    #endregion


    #region CogoDivisionCurveReferencePositionView

    /// <summary>
    /// CogoDivisionCurveReferencePositionView
    /// </summary>
    public class CogoDivisionCurveReferencePositionView : StakeoutDivisionCurveReferencePositionView
    {
        /// <summary>
        /// CogoDivisionCurveReferencePositionViewクラスの新しいインスタンスを初期化します。
        /// </summary>
        protected CogoDivisionCurveReferencePositionView() { }

        /// <summary>
        /// CogoDivisionCurveReferencePositionViewクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">データ保持クラス。</param>
        public CogoDivisionCurveReferencePositionView(StakeoutDivisionCurveLogic data) : base(data) { }

        /// <summary>
        /// オプションメニュードリストを取得します。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        { get { return new List<SelectItemData>(); } }
    }
    #endregion
}
