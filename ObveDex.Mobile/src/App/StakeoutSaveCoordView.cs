/*
 * Lets the user review and store the coordinate obtained from a stakeout measurement as a new
 * point. Initialize must run first: it creates the StakeoutMsrRecordCoordTool, which computes the
 * coordinate, and fills the point name and coordinate controls. DoWork then reads the edited name,
 * code and note and checks the input. It records to the log only when no station setup exists;
 * otherwise, after a name check, it logs the point and adds it to the database.
 */
using ObveDex.Mobile.Common;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>放出時の座標記録ダイアログ表示クラス</summary>
    public class StakeoutSaveCoordView : BaseCoordInputView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StakeoutSaveCoordView(DataCenter dataCenter)
            : base(dataCenter)
        {
            ViewTitle = Properties.Resources.StakeoutResult_Title;
            LayoutType = LayoutType.Normal;
        }

        #endregion

        #region メンバ変数

        private StakeoutMsrRecordCoordTool StakeoutMsrRecord { get; set; }


        #endregion

        #region パブリック関数

        /// <summary>
        /// データの初期化
        /// </summary>
        /// <param name="stakeoutInfo">放出情報</param>
        /// <returns>初期化できればtrue、できなければfalse</returns>
        public bool Initialize(StakeoutInfo stakeoutInfo)
        {
            if (stakeoutInfo != null)
            {
                // 新規ポイント記録情報管理クラスを作成
                StakeoutMsrRecord = new StakeoutMsrRecordCoordTool(DataCenter);

                // The coordinate is computed before the controls are filled, because
                // SetCoordinateControls reads StakeoutMsrRecord.Coord.
                StakeoutMsrRecord.CalcCoordinate(stakeoutInfo);

                ViewPointName.Item = stakeoutInfo.TargetCoordinate.PointName;
                SetCoordinateControls(StakeoutMsrRecord.Coord, true);
                return true;
            }

            return false;
        }


        /// <summary>
        /// 処理
        /// </summary>
        /// <param name="allData">放出共通ロジックデータ</param>
        /// <returns>成功ならtrue</returns>
        public async Task<bool> DoWork(StakeoutAllLogic allData)
        {
            var dataCenter = DataCenter;

            var coord = StakeoutMsrRecord.GetCoordinate(ViewPointName.Item, ViewPointCode.Item, ViewNote.Item);
            // Invalid coordinate input stops here, before anything is logged or stored.
            if(CheckInputCoordData(coord.Coordinate) == false){
                // 座標値の入力が間違っている
                return false; 
            }

            // Without a station setup the point is not added as a coordinate. The user is warned
            // and the log entry is written, the stakeout info still goes to the database, and the
            // method reports success.
            if (ReferencePotionRecordTool.CheckStationSetup(dataCenter) == false)
            {
                await MesBox.ShowWarningAsync(Properties.Resources.CommonMessage_SaveLogOnly);
                
                StakeoutMsrRecord.LogWrite(coord.PointName, allData, true);
                StakeoutMsrRecordCoordTool.SOInfoAddToDB(dataCenter, StakeoutMsrRecord.StakeoutInfo.StakeoutType, coord.CoordID, coord.Coordinate, StakeoutMsrRecord.StakeoutInfo.RawData);

                MesBox.ShowRecordLogMessage();

                return true;
            }


            // 点名の重複チェック
            if (await ReferencePotionRecordTool.CheckSameName(dataCenter, coord))
            {
                // ログに記録
                StakeoutMsrRecord.LogWrite(coord.PointName, allData, false);

                //　データベースに登録
                if (StakeoutMsrRecord.AddToDB(coord))
                {
                    MesBox.ShowRecordMessage();

                    // Passing the stored name on lets the angle-distance and offset logics, when
                    // present, start from it next time.
                    SetDefaultPointName(ref allData, coord.PointName);

                    return true;
                }
            }

            // This is reached when the name check or the database add fails.
            return false;
        }

        private static void SetDefaultPointName(ref StakeoutAllLogic allData, string pointName)
        {
            if (allData.StakeoutAngleDistanceLogic != null)
            {
                allData.StakeoutAngleDistanceLogic.DefaultPointName = pointName;
            }

            if (allData.StakeoutOffsetLogic != null)
            {
                allData.StakeoutOffsetLogic.DefaultPointName = pointName;
            }
        }
        
        #endregion
    }
}
