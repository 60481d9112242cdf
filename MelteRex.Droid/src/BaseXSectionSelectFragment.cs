/*
 * Base screen for choosing a cross section against a reference position. It builds a
 * BaseXSectionSelectView, shows an OK button, and opens the list and map selection tabs from the
 * item menu. The tab screen's result arrives in OnActivityResult as an index, which the view turns
 * into an XSection shown in ViewXSection. OK reaches the subclass's OnButtonOKClicked only after
 * the view's CheckInputData succeeds.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid {
	public abstract class BaseXSectionSelectFragment : BaseReferencePositionFragment {
		#region method
		/// <summary>
		/// インスタンス生成
		/// </summary>
		/// <returns>インスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new BaseXSectionSelectView(dataCenter);
		}
		public override void OnStart() {
			try {
				base.OnStart();
				VisibleButtonOK = true;
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// ポップアップメニュークリック
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e) {
			try {
				StartFragmentEx(typeof(CommonXSectionSelectTabFragment));
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		public override void OnActivityResult(ResultData data) {
			try {
				BaseXSectionSelectView baseXSectionSelectView = Instance as BaseXSectionSelectView;
				if (null != data && null != baseXSectionSelectView) {
					ParcelableData resultData = GetResultExtraEx(data);
					if (null != resultData) {
						// The returned data replaces this fragment's ParcelableData before its
						// index is resolved.
						ParcelableData = resultData;
						int i = resultData.Index;
						XSection xsection = baseXSectionSelectView.GetXSection(i);
						// An index the view cannot resolve leaves the displayed section and screen
						// unchanged.
						if (null != xsection) {
							baseXSectionSelectView.ViewXSection.SetData(xsection);
							Invalidate();
						}
					}
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// オプションメニュー クリック時処理
		/// </summary>
		protected override void OnOptionsItemSelected(object sender, EventArgs e) {
			try {
				base.OnOptionsItemSelected(sender, e);

				// 道路IDを指定も含めた道路選択
				BaseXSectionSelectView.OptionMenuItem item = BaseXSectionSelectView.OptionMenuItem.RoadSelect;
				// RoadSelect is only the seed value; the road-selection activity opens only when
				// GetMenuItem succeeds and reports RoadSelect.
				if (SelectItemData.GetMenuItem(sender, ref item) &&
					BaseXSectionSelectView.OptionMenuItem.RoadSelect == item) {
					// 図面対応
					ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// Sealed, so subclasses react to OK only through OnButtonOKClicked, which runs after input
		/// validation.
		/// </summary>
		protected sealed override void OnButtonOKClick(object sender, EventArgs e) {
			try {
				BaseXSectionSelectView instance = Instance as BaseXSectionSelectView;
				if (null != instance && instance.CheckInputData()) {
					OnButtonOKClicked(sender, e);
				}
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		protected abstract void OnButtonOKClicked(object sender, EventArgs e);
		#endregion
	}
}
