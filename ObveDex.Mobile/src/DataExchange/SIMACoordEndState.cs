/*
 * Final state of the SIMA coordinate chain. On import it takes the closing line and returns null
 * to stop. On export it writes the closing A99 and G99 records and returns null.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
	//------------------------------------------------------------------------------------------------
	///<summary>
	///SIMA座標　終了状態クラス
	///</summary>
	//------------------------------------------------------------------------------------------------
	internal class SIMACoordEndState : State
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///コンストラクタ
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SIMACoordEndState()
		{
			this.Type = StateType.SIMA_COORD_END;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　終了状態のインポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="strLine">データ</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
		{
			// Returning null tells the context that no state follows, so it stops reading lines.
			return null;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　終了状態のエキスポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stringList">出力文字列配列</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
		{
			stringList = new List<string>();

			// With a missing context or parameter, no closing records are written; stringList is
			// still a valid empty list.
			if (context == null || param == null) return null;

			// A99 closes the A block that the start state opened with A00, and G99 then closes the
			// file begun by the G00 header.
			stringList.Add(AddCRLF("A99"));
			stringList.Add(AddCRLF("G99"));

			return null;
		}
	}
}
