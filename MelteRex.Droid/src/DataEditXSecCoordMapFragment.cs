/*
 * Map tab of the coordinate screen. It only supplies a DataEditXSectionMapView built from the
 * dataCenter argument.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(座標一覧)『地図』
	/// </summary>
	public class DataEditXSecCoordMapFragment : BaseCoordSelectMapFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new DataEditXSectionMapView(dataCenter);
		}
	}
}
