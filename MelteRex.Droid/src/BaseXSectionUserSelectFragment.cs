/*
 * Base screen for a user-defined cross section, general or individual shape, whose name entry is
 * kept in ViewXSectionName. A section can be picked from a coordinate list, measured with TS or
 * GNSS, or resolved on a duplicate-name screen. Each path returns through OnActivityResult, which
 * switches on the result ID. A duplicate pick or a measurement becomes the view's user section;
 * any other result applies the shared survey coordinate. CalcUserXSection validates input and
 * either hands off to the subclass's OnDoWork or sends a duplicate name to a selection screen
 * whose result comes back under Key_XSectionUserDup.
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
	public abstract class BaseXSectionUserSelectFragment : BaseReferencePositionFragment {
		#region property
		/// <summary>
		/// ビュークラス取得
		/// </summary>
		protected BaseXSectionUserSelectView Instance { get { return (base.Instance as BaseXSectionUserSelectView); } }

		#endregion

		#region method
		/// <summary>
		/// インスタンス生成
		/// </summary>
		/// <returns>インスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			return new BaseXSectionUserSelectView(GlobalData.DataCenter);
		}
		/// <summary>
		/// パラメータ取得.
		/// </summary>
		protected override void OnGetParcelableData() {
			try {
				base.OnGetParcelableData();
				// Restores the name entry after the base reads parameters; CalcUserXSection saves
				// it with WriteStack before it can leave this screen.
				Instance.ViewXSectionName.ReadStack();
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
		/// <summary>
		/// ポップアップメニュークリック
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e) {
			try {
				CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, sender);
				if(null != Instance) {
					// The popup shows the view's menu entries anchored to the tapped sender, and
					// nothing appears while the view is missing.
					popupMenu.Show(SetPopupMenuClick(Instance.PopupMenu));
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		public override void OnActivityResult(ResultData data) {
			try {
				ParcelableData resultData = GetResultExtraEx(data);
				if(null != resultData) {
					switch(resultData.ID) {
					// 重複断面の選択完了後は、選択した断面で処理を実施
					case ParcelableDataKey.Key_XSectionUserDup:
						// Finds the user section at the cumulative distance chosen on the
						// duplicate screen and, if found, continues the work CalcUserXSection
						// stopped on the duplicate.
						XSection tiltXsection = Instance.GetXSectionUserFromCumulativeDist(GlobalData.SelectData.CumulativeDist);
						if(null != tiltXsection) {
							Instance.SetUserXSection(tiltXsection);
							OnDoWork(this, EventArgs.Empty);
						}
						break;
					// 一般用断面か個別断面形状の断面測定（TS）完了後
					case ParcelableDataKey.Key_XSectionUserMeasureTSFragment:
						// The TS and GNSS cases differ only in which raw measurement is read from
						// SelectData; raw data that yields no section leaves the screen as it was.
						XSection tsXsection = Instance.GetCenterNameFromRawData(GlobalData.SelectData.TSRawData);
						if(null != tsXsection) {
							Instance.SetUserXSection(tsXsection);
							Invalidate();
						}
						break;
					// 一般用断面か個別断面形状の断面測定（GNSS）完了後
					case ParcelableDataKey.Key_XSectionUserMeasureGNSSFragment:
						XSection gnssXsection = Instance.GetCenterNameFromRawData(GlobalData.SelectData.GNSSRawData);
						if(null != gnssXsection) {
							Instance.SetUserXSection(gnssXsection);
							Invalidate();
						}
						break;
					// 個別断面形状用断面のSelect完了後
					default:
						// Any other result ID resets the shared TS slope distance to empty before
						// the selected survey coordinate is applied to the view.
						GlobalData.SelectData.TSRawData.SetSlopeDistance(Distance.DataEmpty);
						Instance.SetCoordinate(GlobalData.SelectData.SurveyCoordinate);
						Invalidate();
						break;
					}
				}
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
		/// <summary>
		/// オプションメニュー クリック時処理
		/// </summary>
		protected override void OnOptionsItemSelected(object sender, EventArgs e) {
			try {
				base.OnOptionsItemSelected(sender, e);

				// 道路IDを指定も含めた道路選択
				BaseXSectionUserSelectView.OptionMenuItem item = BaseXSectionUserSelectView.OptionMenuItem.RoadSelect;
				// Unlike the section-select screen, this returns early when no item is reported,
				// with the same effect of opening road selection only for RoadSelect.
				if(!SelectItemData.GetMenuItem(sender, ref item)) {
					return;
				}
				if(BaseXSectionUserSelectView.OptionMenuItem.RoadSelect == item) {
					// 図面対応
					ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// ポップアップメニュー クリック時処理
		/// </summary>
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e) {
			try {
				base.OnPopupMenu_ItemClick(sender, e);
				// Select is only the seed; the switch acts on what GetMenuItem reports, and other
				// items are ignored.
				BaseXSectionUserSelectView.PopupMenuItem item = BaseXSectionUserSelectView.PopupMenuItem.Select;
				if(SelectItemData.GetMenuItem(sender, ref item)) {
					switch(item) {
					case BaseXSectionUserSelectView.PopupMenuItem.Select:
						ItemMenuClick_Select(sender, EventArgs.Empty);
						break;
					case BaseXSectionUserSelectView.PopupMenuItem.Measure:
						ItemMenuClick_Measure(sender, EventArgs.Empty);
						break;
					}
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 断面選択
		/// </summary>
		protected void ItemMenuClick_Select(object sender, EventArgs e) {
			try {
				ParcelableData data = new ParcelableData();
				// The name entry's ID is sent as the request ID, with Int set to 0, to the
				// coordinate selection tabs.
				data.ID = Instance.ViewXSectionName.ID;
				data.Int = 0;
				StartFragmentEx(typeof(CoordSelectTabFragment), data);
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// 測定方法選択
		/// </summary>
		private async void ItemMenuClick_Measure(object sender, EventArgs e) {
			try {
				// The shared stakeout logic is created once for user cross-section measurement and
				// reused afterwards; both measure fragments pass it to their views.
				if(null == GlobalData.StakeoutRoadPointLogic) {
					GlobalData.StakeoutRoadPointLogic = new StakeoutRoadPointLogic(GlobalData.DataCenter, CoordinateControl.StakeoutType.UserXSectionMeasure);
				}
				// Both the TS and GNSS fragment types are given; their results come back as
				// Key_XSectionUserMeasureTSFragment or Key_XSectionUserMeasureGNSSFragment.
				await StartFragmentMeaasureEx(typeof(UserXSectionMeasureTSFragment),
											  typeof(UserXSectionMeasureGNSSFragment));
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 一般用断面 or 個別断面形状の算出処理
		/// </summary>
		protected bool CalcUserXSection() {
			try {
				// Saved before validation, so the name can be restored when the screen returns
				// from the duplicate check.
				Instance.ViewXSectionName.WriteStack();
				// CheckInputData is tri-state: true runs OnDoWork and returns true, null means the
				// section already exists, and false rejects the input.
				bool? returnValue = Instance.CheckInputData();
				if(true == returnValue) {
					OnDoWork(this, EventArgs.Empty);
					return true;
				}
				else if(null == returnValue) {
					// 「断面が存在しています」エラーだった場合は、選択画面で該当の断面を選んでいるかどうか確認。
					ParcelableData data = new ParcelableData();
					data.ID = ParcelableDataKey.Key_XSectionUserDup;
					data.String = Instance.ViewXSectionName.Item;
					// The duplicate screen gets the typed name, and its answer is handled by the
					// Key_XSectionUserDup case in OnActivityResult.
					StartFragmentEx(typeof(CoordSelectDupulicateTabFragment), data);
					return false;
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
			// Reached on rejected input or after an exception has been shown.
			return false;
		}

		protected abstract void OnDoWork(object sender, EventArgs e);
		#endregion
	}
}
