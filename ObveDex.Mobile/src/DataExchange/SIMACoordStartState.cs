/*
 * First state of the SIMA coordinate chain. On import it skips lines until an A00 or A01 record,
 * then hands over to SIMACoordState; an A01 line is processed at once so the first point isn't
 * lost. On export it writes the header records with the job name and opens the A block, leaving
 * the point lines to SIMACoordState.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
	//------------------------------------------------------------------------------------------------
	///<summary>
	///SIMA座標　開始状態クラス
	///</summary>
	//------------------------------------------------------------------------------------------------
	internal class SIMACoordStartState : State
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///コンストラクタ
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SIMACoordStartState()
		{
			this.Type = StateType.SIMA_COORD_START;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　開始状態のインポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="strLine">データ</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
		{
			// Missing arguments raise a format error, which the context records before going on.
			if (context == null || param == null) throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);

			// インポートするフォーマットのチェック
			string restr_50 =
				@"(?:\s*(?<kind>A00)\s*)"
				+ @"|^(?:\s*(?<kind>A01)\s*,(?<no>[^,]*),(?<name>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*))"
				;

			// The A00 alternative has no anchor and matches anywhere in the line. A01 must start
			// the line and be followed by five comma-separated fields.
			Regex regex = new Regex(restr_50);
			Match match = regex.Match(strLine);

			// Any other line, such as a G00 or Z00 header, returns this same state; an A00 line
			// moves on to the coordinate state without storing anything.
			if (match.Success)
			{
				if (match.Groups["kind"].Value == "A01")
				{
					// Returns whatever SIMACoordState produces for this line, normally itself
					// after storing the point.
					return new SIMACoordState().ImportExecute(context, param, strLine);
				}
				else
				{
					// 次の状態
					return new SIMACoordState();
				}
			}

			// 現在の状態
			return this;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標のエキスポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stringList">出力文字列配列</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
		{
			stringList = new List<string>();

			if (context == null || param == null) return null;

			// Despite its name, this builds the G00 header that carries the job name.
			string stringA00 = string.Format("G00,04,{0:s}", param.Job.JobName);

			stringList.Add(AddCRLF(stringA00));
			stringList.Add(AddCRLF("Z00,/座標/"));
			stringList.Add(AddCRLF("Z01,"));
			stringList.Add(AddCRLF("A00"));

			// The point records come next, written by the coordinate state.
			return new SIMACoordState();
		}
	}
}
