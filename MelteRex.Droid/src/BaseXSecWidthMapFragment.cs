/*
 * Provides the cross-section width map screen and has the same structure as
 * BaseXSecRoadMapFragment, but works with a BaseXSecWidthMapView. When an entity is selected, the
 * base handling runs first. The view then receives the selected entities and func, which opens a
 * popup menu anchored on PopView. It records the selection through SetSelectedItemInfo and updates
 * its toast. GetCurrentViewport saves the viewport of the cross-section CAD control into
 * GlobalData.ZoomRangeXSection, and ZoomWindow zooms back to it, so subclasses can keep the user's
 * range across a change. This global range is shared with the road map base class.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面測量データ確認.
	/// </summary>
	public abstract class BaseXSecWidthMapFragment : BaseSelectMapPrevNextFragment
	{
		#region CadControlインターフェイスメソッド.

		/// <summary>
		/// エンティティの選択イベント.
		/// </summary>
		/// <param name="entList">選択エンティティ.</param>
		/// <param name="me">マウスイベントデータ.</param>
		protected override void OnCadControlEntitySelected(List<CadEntity> entList, 
			ObveDex.Mobile.Cad.MouseEventArgs me)
		{
			try {
				base.OnCadControlEntitySelected(entList, me);					// 親クラスのイベントを呼ぶ.
				// エンティティの着色設定.
				var view = Instance as BaseXSecWidthMapView;
				var args = new CadControl.SelectEntityEventArgs(entList, me);
				// Besides the view, CadControlImageView and its XSectionCadControl must both be
				// present. If either is missing, the selection is not passed on, although the base
				// handling has already run.
				if( view != null && CadControlImageView != null 
					&& CadControlImageView.XSectionCadControl != null ) {
					// func is handed over as the callback that opens the popup menu; the view
					// decides when to call it.
					view.OnCadControlEntitySelected(entList, me, func);
					view.SetSelectedItemInfo(args);
					view.ShowToastUpdate();
				}

			} catch( Exception ex ) {
				// Exceptions are shown through MesBox and do not leave the CAD event handler.
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Opens a popup menu built from Instance.PopupMenu at PopView, with its clicks wired
		/// through SetPopupMenuClick. Nothing opens when PopView is null.
		/// </summary>
		private void func(object sender, EventArgs e)
		{
			var view = PopView;
			if( view != null ) {
				// ポップアップメニューを表示する.	
				CustomPopupMenu popMenu = new CustomPopupMenu(Activity, view);
				popMenu.Show(SetPopupMenuClick(Instance.PopupMenu));	
			}
		}

		/// <summary>
		/// Cad変換処理終了時のイベント.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		protected override void OnCadControlTimer(object sender, EventArgs e)
		{
			try {
				base.OnCadControlTimer(sender, e);								// 基底クラスの処理を呼ぶ.

				// ズーム、画面位置のトースト表示を行う.
				var view = Instance as BaseXSecWidthMapView;
				if( view != null ) {
					view.ShowToast();											// ズーム、画面位置のトースト表示.
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion

		#region プロパティ.

		// 拡大・縮小用の表示レンジ情報を取得及び設定する.
		private Coordinate[] ZoomRange { 
			get {
				return GlobalData.ZoomRangeXSection;
			} 

			set {
				GlobalData.ZoomRangeXSection = value;
			}
		}

		#endregion

		#region Overrideメソッド.

		/// <summary>
		/// 表示レンジに応じて拡大・縮小処理を行う.
		/// </summary>
		protected void ZoomWindow()
		{
			var cadControl = GetCadControl(CadControlImageView, 
				                 CadControl.Type.XSection);
			// A null range, as left behind when the manager list clears
			// GlobalData.ZoomRangeXSection, skips both the zoom and the redraw. Otherwise corners
			// 0 and 1 define the window.
			if( cadControl != null && ZoomRange != null ) {
				cadControl.ZoomWindow(ZoomRange[0], ZoomRange[1]);					// 表示レンジに応じて拡大・縮小.
				Invalidate();														// 再描画.
			}
		}

		/// <summary>
		/// 表示レンジを保持する.
		/// </summary>
		protected void GetCurrentViewport()
		{
			var cadControl = GetCadControl(CadControlImageView, 
				                 CadControl.Type.XSection);
			if( cadControl != null ) {
				// Replaces the shared range that ZoomWindow will use next.
				ZoomRange = cadControl.GetCurrentViewport();						// 表示レンジを保持.
			}
		}
		#endregion
	}
}
