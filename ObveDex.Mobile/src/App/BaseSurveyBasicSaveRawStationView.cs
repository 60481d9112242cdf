/*
 * Base class for the basic-measurement station-entry screens. It builds three input rows in a
 * fixed order: station short name, instrument height and backsight short name. It also holds the
 * DataCenter and total-station raw data for subclasses. The constructor runs Initialize before
 * storing its arguments, so DataCenter and TSRawData are still null while the rows are being
 * built. Subclasses fill the rows and call CheckNameNullOrEmpty before saving anything.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 基本測量、観測データの保存、局入力画面の基底
	/// </summary>
	public abstract class BaseSurveyBasicSaveRawStationView : BaseView
	{
		#region Constructors
		/// <summary>
		/// コンストラクタ隠蔽
		/// </summary>
		private BaseSurveyBasicSaveRawStationView()
		{
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="tsRawData"></param>
		public BaseSurveyBasicSaveRawStationView(DataCenter dataCenter, TSRawData tsRawData)
		{
			this.Initialize();
			this.DataCenter = dataCenter;
			this.TSRawData = tsRawData;
		}
		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			this.ViewList = new List<BaseViewObject>();

			this.ViewTitle = Properties.Resources.MainMenu_Survey_Basic;

			this.LayoutType = LayoutType.Normal;

			this.ViewInstName = new ViewString();
			this.ViewInstName.TextMain = Properties.Resources.StationDetail_StationName;
			this.ViewInstName.Item = string.Empty;
			this.ViewList.Add(this.ViewInstName);

			this.ViewHeightInst = new ViewDistance();
			this.ViewHeightInst.TextMain = Properties.Resources.StationDetail_HeightInstrument;
			// Instrument height starts at a zero distance rather than an empty value.
			this.ViewHeightInst.Item = (Distance)0.0;
			this.ViewList.Add(this.ViewHeightInst);

			this.ViewBSName = new ViewString();
			this.ViewBSName.TextMain = Properties.Resources.StationDetail_BSName;
			this.ViewBSName.Item = string.Empty;
			this.ViewList.Add(this.ViewBSName);
		}
		#endregion

		#region Properties
		/// <summary>
		/// DataCenter
		/// </summary>
		protected DataCenter DataCenter { get; private set; }
		/// <summary>
		/// 観測データ
		/// </summary>
		protected TSRawData TSRawData { get; private set; }
		/// <summary>
		/// 測定局略称
		/// </summary>
		public ViewString ViewInstName { get; private set; }
		/// <summary>
		/// 器械高
		/// </summary>
		public ViewDistance ViewHeightInst { get; private set; }
		/// <summary>
		/// 後視点略称
		/// </summary>
		public ViewString ViewBSName { get; private set; }
		#endregion

		#region Protected methods
		/// <summary>
		/// 測定局略称、後視点略称の入力チェック
		/// </summary>
		/// <returns></returns>
		protected async Task<bool> CheckNameNullOrEmpty()
		{
			// Both names must be non-empty and must differ, and the check reads TextData rather
			// than Item. For example, "A" and "A" gives the same-name warning, and "A" and ""
			// gives the input-data warning; both cases return false.
			if (!string.IsNullOrEmpty(this.ViewInstName.TextData) && !string.IsNullOrEmpty(this.ViewBSName.TextData))
			{
				if (this.ViewInstName.TextData == this.ViewBSName.TextData)
				{
					await MesBox.ShowWarningAsync(Properties.Resources.CommonMessage_InstBSSameName);
					return false;
				}
				return true;
			}

			await MesBox.ShowWarningAsync(Properties.Resources.CommonMessage_InputData);
			return false;
		}
		#endregion
	}
}
