/*
 * Checks that a station has been set up before work goes on, and warns the user when it has not.
 * The overloads chain from DataCenter to its current Station, and the default mode accepts a 2D or
 * 3D setup. Mode true also requires an instrument Z value. ConfirmStationSetup asks whether to
 * change an existing setup and returns true at once when there is none.
 */
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// StationSetup Toolsクラス
	/// </summary>
	public class StationTools
	{
        public async static Task<Boolean> CheckStationSetup(DataCenter dataCenter)
        {
            return await CheckStationSetup(dataCenter, false);
        }


		/// <summary>
		/// データセンタから器械設置されているかを確認する。3次元でも確認。
		/// </summary>
		/// <param name="dataCenter">DataCenter</param>
		/// <param name="mode">器械設置方法のモードスタイル<br/>
		///                    true:3次元に対応した器械設置のみを許可<br/>
		///                    false:3次元、2次元どちらでも可</param>
		/// <returns>true:許可、false:拒否</returns>
        public async static Task<Boolean> CheckStationSetup(DataCenter dataCenter, Boolean mode)
        {
            return await CheckStationSetup(dataCenter.CurrentStation, mode);
        }


		/// <summary>
		/// 器械設置クラスから器械設置されているかを確認する。3次元でも確認。
		/// </summary>
		/// <param name="station">器械設置クラス</param>
		/// <param name="mode">器械設置方法のモードスタイル<br/>
		///                    true:3次元に対応した器械設置のみを許可<br/>
		///                    false:3次元、2次元どちらでも可</param>
		/// <returns>true:許可、false:拒否</returns>
        public async static Task<Boolean> CheckStationSetup(Station station, Boolean mode)
        {
            if (station != null && station.SetupDone)
            {
                if (mode)
                {
                    // A missing instrument Z is taken to mean a 2D setup, which is rejected in 3D
                    // mode.
                    if (station.InstrumentCoordinate.Z == Distance.DataEmpty)
                    {
                        // ３次元モードの器械設置を行って下さい。
                        await MesBox.ShowWarningAsync(Properties.Resources.CommonMessage_Station3Dimention);
                        return false;
                    }
                }
                return true;
            }

            // 器械設置が必要です。
            await MesBox.ShowWarningAsync(Properties.Resources.CommonMessage_StationSetup);
            return false;
        }


        /// <summary>
        /// 器械設置されているかを確認
        /// </summary>
        public async static Task<Boolean> ConfirmStationSetup(Station station)
        {

            if (station != null && station.SetupDone)
            {
                // For an existing setup the user's answer decides. Otherwise the method returns
                // true without asking.
                return await MesBox.ShowQuestionAsync("器械設置済みです。" + Environment.NewLine + "変更しますか？"); 
            }
            return true;
        }
	}
}
