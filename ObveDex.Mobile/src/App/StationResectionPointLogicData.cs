/*
 * Holds the state for setting up a station by resection: the known points with their observations
 * and residuals, the computed result, and the instrument coordinate. Its StationSetupPrmIO is kept
 * in Prm. SetParameter reloads it from storage and copies Dimention out, and WriteParameter copies
 * Dimention back in and saves it. ResectionArray is one entry of the known-point list.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// STATION SETUP(後方交会点での据付) ロジックデータ
    /// </summary>
    public class StationResectionPointLogicData : BaseStationData
    {
        /// <summary>
        /// 已知点引数配列
        /// </summary>
        public List<ResectionArray> ResectionArray { get;  set; }
        /// <summary>
        /// 検算結果
        /// </summary>
        public ResectionResult ResectionResult { get; set; }
        /// <summary>
        /// ローカルパラメータ
        /// </summary>
        public StationSetupPrmIO Prm { get; private set; }

        public StationResectionPointLogicData(DataCenter dataCenter, bool isFormCtrl) : base(dataCenter)
        {
            HeightInstrument = 0;
            CoordResection = new SurveyCoordinate();
            ResectionArray = new List<ResectionArray>();
            ResectionResult = new ResectionResult();
            IsFormCtrl = isFormCtrl;

            // Prm is read here and again inside SetParameter, so Dimention reflects what is stored
            // at the moment SetParameter runs.
            Prm = new StationSetupPrmIO();
            Prm.Read();
            SetParameter();
        }

        /// <summary>
        /// 器械点 
        /// </summary>
        public SurveyCoordinate CoordResection { get; set; }
        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Resets the known points, the instrument height and the coordinate. ResectionResult
            // and Prm are left as they are, so a result from before the clear is still readable.
            if (ResectionArray != null)
            {
                ResectionArray.Clear();
            }
            HeightInstrument = 0;
            CoordResection = new SurveyCoordinate();
        }

        /// <summary>
        /// Prm is only assigned in the constructor, so this returns true from there. A false return
        /// would mean Prm is null and Dimention is unchanged.
        /// </summary>
        internal bool SetParameter()
        {
            if (Prm != null)
            {
                Prm.Read();
                Dimention = Prm.Dimention;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only Dimention is copied into Prm before writing. Every other setting in Prm keeps the
        /// value it last read.
        /// </summary>
        internal void WriteParameter()
        {
            if (Prm != null)
            {
                Prm.Dimention = Dimention;
                Prm.Write();
            }
        }

    }

    /// <summary>
    /// 已知点引数
    /// </summary>
    public class ResectionArray
    {
        /// <summary>
        /// New entries start checked, with new coordinate, raw observation and residual objects, so
        /// callers can fill in fields without null checks.
        /// </summary>
        public ResectionArray()
        {
            Coord = new SurveyCoordinate();
            Checked = true;
            TSRawData = new TSRawData();
            ResectionResidual = new ResectionResidual();
        }
        /// <summary>
        /// 座標
        /// </summary>
        public SurveyCoordinate Coord { get;  set; }
        /// <summary>
        /// 使用チェック
        /// </summary>
        public bool Checked { get;  set; }
        /// <summary>
        /// TS観測データ
        /// </summary>
        public TSRawData TSRawData { get;  set; }
        /// <summary>
        /// 残差
        /// </summary>
        public ResectionResidual ResectionResidual { get;  set; }
    }
}
