/*
 * Lets the user save the measured as-built point as a coordinate. Initialize loads the measured
 * coordinate into the input controls and proposes the stake-out target's name. DoWork builds a
 * basic-measure SurveyCoordinate from the inputs, validates it and resolves name clashes. It then
 * writes the as-built log and stores the coordinate together with the raw observation.
 */
using Android.Runtime;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Threading.Tasks;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標保存(AsBuilt施工管理)表示用クラス
    /// </summary>
    public class SurveyAsBuiltSaveCoordView : BaseCoordInputView
    {
        #region メンバ変数・プロパティ
        private StakeoutRoadPointLogic Data { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        public SurveyAsBuiltSaveCoordView(DataCenter dataCenter, StakeoutRoadPointLogic data)
            : base(dataCenter)
        {
            Data = data;
            ViewTitle = Resources.ViewTitle_SaveCoord;
            LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;
        }
        #endregion
        #region 公開メソッド
        /// <summary>
        /// 表示データの初期化
        /// </summary>
        /// <param name="stakeoutInfo">ステークアウト情報</param>
        /// <returns>true:初期化成功 false:初期化失敗</returns>
        public bool Initialize(StakeoutInfo stakeoutInfo)
        {
            if (stakeoutInfo != null)
            {
                // The measured coordinate is what will be saved; only the proposed name comes from
                // the target.
                CoordInput = stakeoutInfo.MeasureCoordinate;
                // 座標名
                ViewPointName.Item = stakeoutInfo.TargetCoordinate.PointName;
                SetCoordinateControls(stakeoutInfo.MeasureCoordinate, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// AsBuilt施工管理画面 次へボタンの処理記述メソッド
        /// </summary>
        /// <returns>true:保存成功 false:保存失敗</returns>
        public async Task<bool> DoWork()
        {
            SurveyCoordinate saveCoordinate = ReferencePotionRecordTool.GetCoordinate(CoordInput.Coordinate, ViewPointName.Item, ViewPointCode.Item, ViewNote.Item, SurveyCoordinate.RecordedFunctionT.BasicMeasure);
            // Returns false, with nothing logged or stored, when the coordinate check fails or the
            // name check is declined.
            if (CheckInputCoordData(saveCoordinate.Coordinate))
            {
                if (await ReferencePotionRecordTool.CheckSameName(DataCenter, saveCoordinate))
                {
                    // The log is written before the database save. True is returned once the name
                    // check passes, and the save's outcome reaches the user only through
                    // ShowMessage.
                    SurveyAsBuiltLogRecordTool.LogWrite(Data);
                    ReferencePotionRecordTool.ShowMessage(await ReferencePotionRecordTool.RecordToDB_Coordinate(DataCenter, saveCoordinate, Data.StakeoutInfo.RawData));
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
