/*
 * Writes one log entry for a line or curve offset calculation. It first writes a parameter block
 * tagged by the calculation type, then the child observation with the raw data, the measured
 * coordinate and the offset result. All values are taken from the logic object and its DataCenter.
 */
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 幅杭計算時の便利メソッドclass
	/// </summary>
	public class SurveyOffsetLogTool
	{
		/// <summary>
		/// ログ出力
		/// </summary>
		public static void LogWrite(BaseStakeoutOffsetLogic data)
		{
			// Binds the record to the data center's log writer and current station.
			LogRecord lr = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
			// Only Line and Curve produce output; any other DataType writes nothing.
			switch (data.DataType)
			{
				case BaseStakeoutOffsetLogic.Data_Type.Line:
					var logic = data as StakeoutLineOffsetLogic;
					// The parameter block must come before the child observation record.
					LogLinePrm(lr, logic);
					lr.LogChildObsOfst(data.RawDataPT, data.CoordPT, logic.LineOffsetResult, data.DataCenter);
					break;
				case BaseStakeoutOffsetLogic.Data_Type.Curve:
					var clogic = data as StakeoutCurveOffsetLogic;
					LogCurvePrm(lr, clogic);
					lr.LogChildObsOfstCurve(data.RawDataPT, data.CoordPT, clogic.CurveOffsetResult, data.DataCenter);
					break;
			}
		}

		/// <summary>
		/// ログ出力_Line
		/// </summary>
		private static void LogLinePrm(LogRecord lg, StakeoutLineOffsetLogic data)
		{
			lg.LogStart(TagNo.SvyOfsLineCalc);
			// The coordinate selection mode is logged as its enum number: 0 for database search, 1
			// for survey.
			lg.LogOutAtrb(AtrNo.SvOfsL_CPointCoordSetting, (int)data.SelectWayCoord);
			lg.LogOutCoordP1(data.CoordP1, true);
			lg.LogOutCoordP2(data.CoordP2, true);
			// The azimuth from P1 to P2 is logged only for the line case.
			lg.LogOutAzFrom2Pt(data.CoordP1, data.CoordP2);
			lg.LogEnd();
		}

		/// <summary>
		/// ログ出力_Curve
		/// </summary>
		private static void LogCurvePrm(LogRecord lg, StakeoutCurveOffsetLogic data)
		{
			lg.LogStart(TagNo.SvyOfsCurvCalc);
			lg.LogOutAtrb(AtrNo.SvOfsC_DefCurve, (int)data.CurvePrmWay);
			lg.LogOutAtrb(AtrNo.SvOfsL_CPointCoordSetting, (int)data.SelectWayCoord);
			// Both curve angles pass through TurnHAngle before they are logged.
			lg.LogOutValue(AtrNo.SvOfsC_HA1, BasicCalc2D.TurnHAngle(data.CurveOffsetResult.HA1));
			lg.LogOutValue(AtrNo.SvOfsC_HA2, BasicCalc2D.TurnHAngle(data.CurveOffsetResult.HA2));
			lg.LogOutValue(AtrNo.SvOfsC_Radius, data.CurveOffsetResult.Radius);
			lg.LogOutValue(AtrNo.SvOfsC_ArcLeng, data.CurveOffsetResult.ArcLength);
			lg.LogOutCoordP1(data.CoordP1, true);
			lg.LogOutCoordP2(data.CoordP2, true);
			lg.LogEnd();
		}
	}
}
