/*
 * Lets the user review and save the measured road point as a coordinate. Initialize fills the
 * input controls from StakeoutInfo.MeasureCoordinate. DoWork then builds a coordinate from the
 * edited controls, checks it and checks for a duplicate point name. It then writes the log entry
 * and records the coordinate together with the stored raw data.
 */
using System;
using System.Threading.Tasks;

using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ロードリボット：保存画面
    /// </summary>
    public class SurveyRoadRefSaveCoordView : BaseCoordInputView
    {
        #region プロパティ

        // 道路計画基準点登録ロジック
        private StakeoutRoadPointLogic Data { get; set; }
        #endregion プロパティ

        #region コンストラクタ

        public SurveyRoadRefSaveCoordView(DataCenter dataCenter, StakeoutRoadPointLogic data) : base(dataCenter)
        {
            this.Data = data;
            this.ViewTitle = Properties.Resources.ViewTitle_SaveCoord;
            this.LayoutType = LayoutType.Normal;
        }
        #endregion コンストラクタ

        /// <summary>
        /// 初期化処理
        /// </summary>
        public bool Initialize(StakeoutInfo stakeoutInfo)
        {
            // Returns false and leaves the controls unchanged when no stakeout info is given.
            if (stakeoutInfo != null)
            {
                this.CoordInput = stakeoutInfo.MeasureCoordinate;
                base.ViewPointName.Item = stakeoutInfo.MeasureCoordinate.PointName;
                base.SetCoordinateControls(stakeoutInfo.MeasureCoordinate, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 座標干渉判定含めたレコーディングまでの処理
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DoWork()
        {
            // 座標を取得する
            SurveyCoordinate coord = ReferencePotionRecordTool.GetCoordinate(base.CoordInput.Coordinate, base.ViewPointName.Item, ViewPointCode.Item, ViewNote.Item, SurveyCoordinate.RecordedFunctionT.BasicMeasure);
            // チェックを行う
            if (CheckInputCoordData(coord.Coordinate))
            {
                // Recording goes ahead only when the same-name check returns true. The log entry
                // is written before the database record. The method returns true once recording
                // has been attempted, and its outcome is reported only through ShowMessage.
                if (await ReferencePotionRecordTool.CheckSameName(this.DataCenter, coord))
                {
                    // ログにかきだす
                    SurveyRoadRoadRefLogRecordTool.LogWrite(Data);
                    // 座標レコーディング
                    ReferencePotionRecordTool.ShowMessage(await ReferencePotionRecordTool.RecordToDB_Coordinate(this.DataCenter, coord, Data.StakeoutInfo.RawData));
                    return true;
                }
            }
            return false;
        }

    }
}
