/*
 * Imports and exports SIMA coordinate files by running a chain of state objects over the text
 * lines. Import reads lines until it gets an empty one. Each line must start with a known record
 * code, and goes to the current state, which returns the state for the next line. A format error
 * inside a state is recorded against the line's point name and the import goes on, while an
 * unknown code aborts it. Export collects the lines from each state, start to end, then writes
 * them with progress from 10 to 99. Serial streams also end on an end code or a timeout.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DataExchange
{
	//------------------------------------------------------------------------------------------------
	///<summary>
	///SIMA座標データフォーマット汎用コンテキストクラス
	///</summary>
	//------------------------------------------------------------------------------------------------
	internal class SIMACoordContext : Context
	{
		///<summary>
		///タイムアウト
		///</summary>
		private const int TIMEOUT										= 3000;

		//------------------------------------------------------------------------------------------------
		///<summary>
		///コンストラクタ
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SIMACoordContext()
		{
			// Import begins in the start state; m_State is not reset inside Import, so it carries
			// over if Import runs again on the same instance.
			m_State = new SIMACoordStartState();
			Initialize();
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///状態
		///</summary>
		//------------------------------------------------------------------------------------------------
		private State m_State { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///座標データインポート
		///</summary>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stream">データストリーム</param>
		//------------------------------------------------------------------------------------------------
		public override void Import(DataExchangeParam param, DataStream stream)
		{
			if (param == null || stream == null) return;

			this.FileSize = stream.FileSize;

			string stringLine = string.Empty;
			string nextStringLine = string.Empty;

			try
			{
				List<ErrorInfo> errorInfoList = this.ErrorInfoList;
				// Works on a local for the ref parameter and stores it back only when ImportSIMA
				// returns normally.
				ImportSIMA(param, stream, ref errorInfoList, ref stringLine, ref nextStringLine);
				this.ErrorInfoList = errorInfoList;
			}
			catch (DataExchangeException e)
			{
				// The end code from a serial stream is thrown to leave the read loop at once, and
				// counts as success; any other exchange error propagates.
				if (e.Id == DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
				{
					// 終了コード受信（正常終了）
				}
				else
				{
					throw e;
				}
			}
			catch (TimeoutException e)
			{
				// A serial read that times out ends the import as if the end code had come; on
				// other stream types the timeout propagates.
				if (stream.Type == StreamType.Serial)
				{
					// COM入力は、タイムアウトしたものとみなし、しかるべきタイミングで終了コード受信とみなす。
				}
				else
				{
					throw e;
				}
			}
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標データインポート
		///</summary>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stream">データストリーム</param>
		///<param name="errorInfoList">エラー情報リスト</param>
		///<param name="stringLine">文字列</param>
		///<param name="nextStringLine">次の文字列</param>
		//------------------------------------------------------------------------------------------------
		private void ImportSIMA(
			DataExchangeParam param,
			DataStream stream,
			ref List<ErrorInfo> errorInfoList,
			ref string stringLine,
			ref string nextStringLine
		){
			nextStringLine = Stream_ReadLine(stream);

			while (nextStringLine != string.Empty)
			{
				// The line must open with an allowed SIMA record code followed by a comma.
				// Otherwise ERR_FORMAT is thrown outside the inner catch, which ends the whole
				// import.
				Regex regex = new Regex("^\\s*((A0[01])|(A99)|(B0[1-4])|(C0[0-4])|(C99)|(D00)|(D99)|(E0[1-3])|(E99)|(F0[03])|(F99)|(H0[01])|(H99)|(I0[0-2])|(I99)|(J0[0-8])|(J99)|(L0[0-9])|(L1[0-6])|(L19)|(L99)|(G00)|(G99)|(Z0[01]))\\s*,");
				Match match = regex.Match(nextStringLine);
				
				if (match.Success == false)
				{
					throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
				}

				try
				{
					// If the state throws, this assignment is skipped, so the same state handles
					// the next line.
					this.m_State = this.m_State.ImportExecute(this, param, nextStringLine);

					// 終了コードの受信したら、内部の処理だけで終了する
					if (stream.EndCode)
					{
						// Thrown after the line has been handled, so the last line before the end
						// code is still stored.
						throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE);
					}
				}
				catch (DataExchangeException e)
				{
					if (e.Id == DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
					{
						throw;
					}

					// Other exchange errors become an error entry named after the line's point,
					// and the loop goes on with the next line.
					string pointName = this.m_State.GetPointName(nextStringLine, param);
					AddErrorInfoList(pointName, e, ref errorInfoList);
				}

				// データ取り込み処理(進捗表示)
				ImportProgressReport(stream, ref stringLine, ref nextStringLine);

				// A null state means the end record was handled, so no further line is read here.
				if (this.m_State != null)
				{
					nextStringLine = StreamReadLine(stream, TIMEOUT);
				}
			}
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///座標データエキスポート
		///</summary>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stream">データストリーム</param>
		//------------------------------------------------------------------------------------------------
		public override void Export(DataExchangeParam param, DataStream stream)
		{
			if (param == null || stream == null) return;

			this.StateMessage = ObveDex.Mobile.App.Properties.Resources.DataExchangeMessage_ExportCreateData;
			ProgressReport(0, 10);

			List<string> allStringList = new List<string>();

			// Export uses its own local chain, separate from the m_State used by import.
			State localState = new SIMACoordStartState();
			while (localState != null)
			{
				// 1状態ごとの処理
				List<string> stringList;
				localState = localState.ExportExecute(this, param, out stringList);
				allStringList.AddRange(stringList);

				// Called once per state.
				CheckCancel();
			}

			ProgressReport(10, 99);

			double currentProgress			= 10;
			// Spreads the range 10 to 99 across the lines: with 178 lines, each adds (99 - 10) /
			// 178 = 0.5. With no lines, the step is simply 99.
			double deltaProgress = allStringList.Count	> 0
				? (99 - currentProgress) / allStringList.Count
				: 99;

			ExportFileMain(stream, allStringList, currentProgress, deltaProgress);

			// Serial receivers also get an end code after the data.
			if (stream.Type == StreamType.Serial)
			{
				Context.WriteEndCode(stream);
			}
		}
	}
}
