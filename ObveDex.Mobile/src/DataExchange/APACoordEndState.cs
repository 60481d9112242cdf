/*
 * Handles the closing Z block of the closed-traverse result exchange: import verifies the line's
 * one-character checksum against its block text, and export emits the Z line; both return null as
 * the next state.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
	class APACoordEndState : State
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public APACoordEndState()
		{
			Type = StateType.APA_END;
		}

		/// <summary>
		/// 閉局計算結果取込終了の状態処理
		/// </summary>
		/// <param name="context">コンテキスト</param>
		/// <param name="param">閉局計算結果取込パラメータクラスのインスタンス</param>
		/// <param name="strLine">取込ファイルの読み込み行文字</param>
		/// <returns></returns>
		public override State ImportExecute(Context context,DataExchangeParam param,string strLine)
		{
			Match match = new Regex(RESTR_APA_BLOCK_Z).Match(strLine);	
			if(match.Success)
			{	
				string strBlock = match.Groups["block"].Value;
				string strCks = match.Groups["cks"].Value;
			
				// The checksum covers the trimmed block plus an appended comma; a line not
				// matching the Z pattern skips the check.
				string tmp = strBlock.Trim() + ",";
				strCks = strCks.Trim();
				if(!CheckBcc(tmp, strCks))
				{
					throw new DataExchangeException(DataExchangeException.DeExceptionID.APA_ERR_CKSILLEGAL);
				}
			}
			return null;
		}
		private static bool CheckBcc(string block, string cks)
		{
			if(!string.IsNullOrEmpty(cks))
			{
				// The byte sum wraps at 256, then is folded to 0–63 and shifted by 32; e.g. block
				// "Z," gives 90+44=134, 134%64=6, 6+32=38, so cks must start with '&'. An empty
				// cks always fails.
				byte sum = 0;
				byte hexCks = (byte)cks[0];
				for (int i = 0; i < block.Length; i++)
				{
					sum +=  (byte)block[i];
				}
				sum = (byte)(sum % 64);
				sum += 32;
				return (hexCks == sum);
			}
			return false;
		}

		/// <summary>
		/// 閉局計算結果エクスポート終了
		/// </summary>
		/// <param name="context">コンテキスト</param>
		/// <param name="param">基準点成果エクスポートパラメータクラスのインスタンス</param>
		/// <param name="stringList">出力文字列一覧</param>
		/// <returns>処理結果</returns>
		public override State ExportExecute(Context context,DataExchangeParam param, out List<string> stringList)
		{
			stringList = new List<string>();
			if((context != null) && (param != null))
			{
				// Written only when context and param are both non-null; otherwise the list stays
				// empty.
				string strLine = "Z,";
				strLine = AddEnd(strLine);
				stringList.Add(strLine);
			}
			return null;
		}
	}
}
