/*
 * Shows and logs the results of the inverse calculation that the input view has already stored in
 * a CogoAngleDistanceLogic. The constructor keeps the DataCenter and the logic object and creates
 * an empty ViewList. OnInitialzeView then appends labelled result rows, chosen by AngleWay. DoWork
 * writes a matching log record through LogRecord and shows the record-log message.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>逆計算画面 計算結果</summary>
    public class CogoAngleDistanceAngleResultView : BaseView
    {
        public CogoAngleDistanceAngleResultView(DataCenter dataCenter, CogoAngleDistanceLogic data)
        {
            DataCenter = dataCenter;
            Data = data;
            Initialize();
        }

        private void Initialize()
        {
            // OnInitialzeView only fills the list when it is non-null, so it has to exist before
            // the view is initialised.
            ViewList = new List<BaseViewObject>();  // Nullで初期化しているので作成

            ViewTitle = AppResources.CommonDetail_CalcResult;
            LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;
        }

        private DataCenter DataCenter { get; set; }
        private CogoAngleDistanceLogic Data { get; set; }

        public bool DoWork()
        {
            // The return value of the logging call is ignored, so DoWork reports true even when
            // the DataCenter or data is null and nothing is written.
            LogCoordToAngleDist(this.DataCenter, Data);         // ログ出力
            MesBox.ShowRecordLogMessage();

            return true;
        }

        // 逆計算の計算結果
        private static bool LogCoordToAngleDist(DataCenter dataCenter, CogoAngleDistanceLogic data)
        {
            if (dataCenter != null && data != null)
            {
                LogRecord lr = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

                // LogStart opens a record that the LogEnd below closes; every attribute written in
                // between belongs to this record.
                lr.LogStart(TagNo.CogoCd2Rw);                                                       // 逆計算
                // The method number is written as its integer value, so the log records which
                // branch below produced the values that follow.
                lr.LogOutAtrb(AtrNo.CogoAng_AngCalc, (int)data.AngleWay);                           // 02:角度を求める方法
                lr.LogOutCoordP1(data.CoordP1, true);   // 1,2: 座標P1, 座標P2
                lr.LogOutCoordP2(data.CoordP2, true);

                // Only HA takes this branch; every other AngleWay value, dHA included, goes to the
                // else branch and logs P3 with the included angle.
                if (data.AngleWay == AngleWay.HA)
                {
                    lr.LogOutValue(AtrNo.SvRmt_RSD, data.AngleDistResult_Ha.rSd);                       //RSD 斜距離（2D）
                    lr.LogOutValue(AtrNo.SvRmt_RVD, data.AngleDistResult_Ha.rVd);                       //RVD 高低差
                    lr.LogOutValue(AtrNo.SvRmt_RHD, data.AngleDistResult_Ha.rHd);                       //RHD 水平距離
                    lr.LogOutValue(AtrNo.SvRmt_RAZ, data.AngleDistResult_Ha.rHa);                       //RAZ 水平角
                    // The slope values go through LogRecord's formatters here, while AddList
                    // formats the same values through AppResources for display.
                    lr.LogOutValue(AtrNo.SvAsBLT_Slope, LogRecord.ToString_rVp(data.AngleDistResult_Ha.rVp));   //,RVP,勾配（鉛直角）
                    lr.LogOutValue(AtrNo.SvRmt_RGD, LogRecord.ToString_rGD(data.AngleDistResult_Ha.rGd));       //,RGD,勾配（百分率）
                }
                else
                {
                    lr.LogOutCoordP3(data.CoordP3, true);               // 3:座標P3
                    lr.LogOutValue(AtrNo.CogoAng_CA, data.AngleDistResult_dHa.dHa);                 // CA: ∠P2P1P3
                    lr.LogOutValue(AtrNo.CogoAng_HDP1P2, data.AngleDistResult_dHa.HdP1ToP2);        // 距離P1P2
                    lr.LogOutValue(AtrNo.CogoAng_HDP1P3, data.AngleDistResult_dHa.HdP1ToP3);        // 距離P1P3
                }

                lr.LogEnd();

                return true;
            }
            return false;
        }

        public override void OnInitialzeView()
        {
            CogoAngleDistanceLogic data = this.Data;
            List<BaseViewObject> viewList = this.ViewList;

            if (data != null && viewList != null)
            {
                // AddList appends to the existing list rather than replacing it; the reference is
                // written back afterwards because it is passed by ref.
                AddList(data, ref viewList);
                this.ViewList = viewList;
            }
        }

        private static bool AddList(CogoAngleDistanceLogic data, ref List<BaseViewObject> list)
        {
            if (data != null && list != null)
            {
                // An AngleWay outside these two cases adds no rows, but the method still returns
                // true.
                switch (data.AngleWay)
                {
                    case AngleWay.HA:
                        // The bracketed heading row has an empty value, so the results under it
                        // appear as a group.
                        ListTool.AddList(Util.AddBrackets(AppResources.CommonDetail_CalcResult), string.Empty, ref list);
                        // The screen shows angle, horizontal distance, height difference, slope
                        // ratio, slope and slope distance, which differs from the order used in
                        // the log record.
                        ListTool.AddList(AppResources.CommonAngle_BS, data.AngleDistResult_Ha.rHa, ref list);
                        ListTool.AddList(AppResources.CogoAngDist_HdFromP1ToP2, data.AngleDistResult_Ha.rHd, ref list);
                        ListTool.AddList(AppResources.CogoAngDist_VdFromP1ToP2, data.AngleDistResult_Ha.rVd, ref list);
                        ListTool.AddList(AppResources.CommonRoad_SlopeRatio, AppResources.ToString_rGd(data.AngleDistResult_Ha.rGd), ref list);
                        ListTool.AddList(AppResources.CommonRoad_Slope, AppResources.ToString_rVp(data.AngleDistResult_Ha.rVp), ref list);
                        ListTool.AddList(AppResources.CogoAngDist_SdFromP1ToP2, data.AngleDistResult_Ha.rSd, ref list);
                        break;

                    case AngleWay.dHA:
                        ListTool.AddList(Util.AddBrackets(AppResources.CommonDetail_CalcResult), string.Empty, ref list);
                        ListTool.AddList(AppResources.CommonAngle_dHA, data.AngleDistResult_dHa.dHa, ref list);
                        ListTool.AddList(AppResources.CogoAngDist_HdFromP1ToP2, data.AngleDistResult_dHa.HdP1ToP2, ref list);
                        ListTool.AddList(AppResources.CogoAngDist_HdFromP1ToP3, data.AngleDistResult_dHa.HdP1ToP3, ref list);
                        break;
                }

                return true;
            }

            return false;
        }
    }
}
