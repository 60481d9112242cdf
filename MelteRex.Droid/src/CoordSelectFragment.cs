/*
 * Android fragments for choosing survey points: tab hosts that build sort-setting tabs and
 * duplicate-point tabs, the fragments that fill those tabs, and three GNSS main-menu fragments
 * that route list taps to activities. The sort fragments read a point-type integer from the
 * parcelable extra into their view. On OK they run the view's DoWork under a progress dialog. On
 * success they set the parent tab host's IsRecode flag and close, and sibling tabs check that flag
 * on pause or OnDoWork to write their own settings. The duplicate-point fragments hand the chosen
 * point's cumulative distance back through GlobalData.SelectData and finish with the extra they
 * received.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
	// CoordSelectSortListTabFragment
	public class CoordSelectSortListTabFragment : BaseTabFragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			// Failures while building tabs are caught and shown through MesBox instead of leaving
			// OnCreate by exception; every override in this file follows the same pattern.
			try
			{
				base.OnCreate(savedInstanceState);
				// Tabs are added in type, attribute, order sequence, and each TabContent pairs a
				// fragment type with the tab title exposed by its view.
				TabContent tabContentType = new TabContent(typeof(CoordSelectSortTypeFragment), CoordSelectSortTypeView.TabName);
				TabContent tabContentAttribute = new TabContent(typeof(CoordSelectSortAttributeFragment), CoordSelectSortAttributeView.TabName);
				TabContent tabContentOrder = new TabContent(typeof(CoordSelectSortOrderFragment), CoordSelectSortOrderView.TabName);

				TabContentList.Add(tabContentType);
				TabContentList.Add(tabContentAttribute);
				TabContentList.Add(tabContentOrder);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	// CoordSelectSortMapTabFragment
	public class CoordSelectSortMapTabFragment : BaseTabFragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// The map variant registers only the type and attribute tabs; it has no sort-order
				// tab.
				TabContent tabContentType = new TabContent(typeof(CoordSelectSortTypeFragment), CoordSelectSortTypeView.TabName);
				TabContent tabContentAttribute = new TabContent(typeof(CoordSelectSortAttributeFragment), CoordSelectSortAttributeView.TabName);

				TabContentList.Add(tabContentType);
				TabContentList.Add(tabContentAttribute);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	// CoordSelectSortTypeFragment
	public class CoordSelectSortTypeFragment : BaseReferencePositionFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The other overrides cast Instance to CoordSelectSortTypeView and do nothing when the
			// cast gives null.
			return new CoordSelectSortTypeView(dataCenter);
		}
		protected override void OnGetParcelableData()
		{
			try
			{
				// The base handling runs first, and then the point type from the extra is pushed
				// into the view so it knows which kind of point it is sorting.
				base.OnGetParcelableData();
				CoordSelectSortTypeView instance = Instance as CoordSelectSortTypeView;
				if (instance != null)
				{
					instance.SearchPointType = GetSearchPointType();
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		CoordSelectModule.Type GetSearchPointType()
		{
			// Stores the extra in ParcelableData as a side effect, then casts its Int to the
			// module type. With no extra, the result falls back to TopoPoint.
			ParcelableData = GetParcelableExtraEx();
			if (ParcelableData != null)
			{
				return (CoordSelectModule.Type)(ParcelableData.Int);
			}
			return CoordSelectModule.Type.TopoPoint;
		}

		public override void OnStart()
		{
			try
			{
				base.OnStart();
				// The OK button is switched on at every start, after the base start logic has run.
				VisibleButtonOK = true;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);
				var instance = Instance as CoordSelectSortTypeView;
				// The settings must be written successfully before any work starts; if
				// WriteParameter(true) returns false, no dialog opens and the fragment stays as it
				// is.
				if (instance != null && instance.WriteParameter(true))
				{
					// Progress.Show receives DoWork, and DoWork itself dismisses this dialog on
					// both its success and its exception paths.
					Progress = new CustomProgressDialog(Activity);
					//プログレスのメッセージを作成中に変える。
					Progress.Message = AppResources.CommonMessage_ProgressCreating;
					Progress.Show(DoWork);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		private void DoWork()
		{
			try
			{
				var instance = Instance as CoordSelectSortTypeView;
				// Only a true result from the view's DoWork flags the parent and closes this tab;
				// on false the dialog is dismissed and the user stays on the tab.
				if (instance != null && instance.DoWork() == true)
				{
					// ParentFragment is only flagged when it is a BaseTabFragment; any other
					// parent is skipped without error.
					if (ParentFragment != null)
					{
						BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
						if (parentFragment != null)
						{
							//再描画のフラグをセットする。
							parentFragment.IsRecode = true;
						}
					}
					// The fragment is finished before the dialog is dismissed below.
					FinishFragmentEx();
				}
				Progress.Dismiss();
			}
			catch (Exception e)
			{
				// The dialog is dismissed here as well, so an exception inside the work does not
				// leave it on screen.
				Progress.Dismiss();
				MesBox.ShowUnexpected(e);
			}
		}

		public override void OnPause()
		{
			try
			{
				base.OnPause();
				var instance = Instance as CoordSelectSortTypeView;
				// Settings are written with false only after IsRecode was set. Any sibling tab's
				// successful DoWork sets that flag, so pausing this tab after the attribute tab
				// finished also writes this tab's parameters.
				if (instance != null && ParentFragment != null)
				{
					BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
					if (parentFragment != null && parentFragment.IsRecode == true)
					{
						//落ちないように設定を書き込みしておく。
						instance.WriteParameter(false);
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as CoordSelectSortTypeView;
				// The list item behind the tapped menu button is kept in ViewObjectBackup before
				// the popup opens.
				ViewObjectBackup = CustomFragmentAdapter.GetItem(ListView, sender);
				CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, sender);
				// The popup entries are taken from the view's PopupMenu; the chosen entry is
				// handled in OnPopupMenu_ItemClick.
				popupMenu.Show(SetPopupMenuClick(instance.PopupMenu));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
		{
			try
			{
				base.OnPopupMenu_ItemClick(sender, e);
				// The initial value is only a placeholder required by the ref parameter.
				// GetMenuItem overwrites it, and when it returns false neither case runs.
				var menuItem = CoordSelectSortTypeView.PopupMenuItem.InstrumentCoord;
				if (SelectItemData.GetMenuItem(sender, ref menuItem))
				{
					switch (menuItem)
					{
						// Both cases pass this fragment and an empty EventArgs, because the
						// handlers ignore their arguments and work through Instance.
						case CoordSelectSortTypeView.PopupMenuItem.InstrumentCoord:  // 測点座標
							ItemMenuClick_InstrumentCoord(this, EventArgs.Empty);
							break;
						case CoordSelectSortTypeView.PopupMenuItem.CurrentPosition:  // 現在位置
							ItemMenuClick_CurrentPosition(this, EventArgs.Empty);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		private void ItemMenuClick_InstrumentCoord(object sender, EventArgs e)
		{
			var instance = Instance as CoordSelectSortTypeView;
			if (instance != null)
			{
				// Moves the view's reference point to the instrument coordinate, then rebuilds the
				// controls so the list shows the new reference.
				instance.SetViewRefPoint_InstrumentCoord();
				ReinitializeControls(instance);
			}
		}

		private void ItemMenuClick_CurrentPosition(object sender, EventArgs e)
		{
			var instance = Instance as CoordSelectSortTypeView;
			if (instance != null)
			{
				// Same flow as the instrument case, but the reference becomes the current
				// position.
				instance.SetViewRefPoint_CurrentPosition();
				ReinitializeControls(instance);
			}
		}
	}

	// CoordSelectSortAttributeFragment
	public class CoordSelectSortAttributeFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			// The other overrides cast Instance back to CoordSelectSortAttributeView and skip
			// their work when the cast gives null.
			return new CoordSelectSortAttributeView(dataCenter);
		}
		protected override void OnGetParcelableData()
		{
			try
			{
				base.OnGetParcelableData();
				CoordSelectSortAttributeView instance = Instance as CoordSelectSortAttributeView;
				if (instance != null)
				{
					// Both values come from the same extra: its Int gives the point type and its
					// Bool the stakeout-list visibility. With no extra they fall back to TopoPoint
					// and false.
					instance.SearchPointType = GetSearchPointType();
					instance.VisibleUseStakeoutType = GetVisibleStakeoutList();
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		CoordSelectModule.Type GetSearchPointType()
		{
			// Like the type tab, this reads the extra again and replaces ParcelableData each time
			// it is called.
			ParcelableData = GetParcelableExtraEx();
			if (ParcelableData != null)
			{
				return (CoordSelectModule.Type)(ParcelableData.Int);
			}
			return CoordSelectModule.Type.TopoPoint;
		}
		bool GetVisibleStakeoutList()
		{
			// A second read of the same extra. Any present extra decides visibility through its
			// Bool, and an absent one hides the stakeout list.
			ParcelableData = GetParcelableExtraEx();
			if (ParcelableData != null)
			{
				return ParcelableData.Bool;
			}
			return false;
		}

		public override void OnStart()
		{
			try
			{
				base.OnStart();
				// The OK button is shown at every start of this tab.
				VisibleButtonOK = true;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// OKボタンをクリックした時の処理
		/// </summary>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				// Unlike the type tab, no WriteParameter check gates the work here; any attribute
				// view opens the progress dialog.
				base.OnButtonOKClick(sender, e);
				var instance = Instance as CoordSelectSortAttributeView;
				if (instance != null)
				{
					Progress = new CustomProgressDialog(Activity);
					//プログレスのメッセージを作成中に変える。
					Progress.Message = AppResources.CommonMessage_ProgressCreating;
					// DoWork runs under the dialog and is responsible for dismissing it.
					Progress.Show(DoWork);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		private void DoWork()
		{
			try
			{
				var instance = Instance as CoordSelectSortAttributeView;
				// A true result from the view's DoWork flags the parent for redraw and closes the
				// tab; false leaves the tab open.
				if (instance != null && instance.DoWork() == true)
				{
					if (ParentFragment != null)
					{
						BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
						if (parentFragment != null)
						{
							//再描画のフラグをセットする。
							parentFragment.IsRecode = true;
						}
					}
					FinishFragmentEx();
				}
				Progress.Dismiss();
			}
			catch (Exception e)
			{
				// The dialog is dismissed even when the work throws, and then the error is shown.
				Progress.Dismiss();
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// Writes this tab's settings only when a sibling tab has already set IsRecode on the
		/// shared parent. Without that flag nothing is written.
		/// </summary>
		public override void OnDoWork()
		{
			try
			{
				if (ParentFragment != null)
				{
					BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
					if (parentFragment != null && parentFragment.IsRecode == true)
					{
						//落ちないように設定を書き込みしておく。
						CoordSelectSortAttributeView instance = Instance as CoordSelectSortAttributeView;
						if (instance != null)
						{
							instance.WriteParameter();
						}
					}
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	// CoordSelectSortOrderFragment
	public class CoordSelectSortOrderFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			// The point type is read from the extra while the view is created, because the order
			// view's constructor needs to know whether coordinates are being sorted. A Coord type
			// gives true; a missing extra falls back to TopoPoint and gives false.
			bool isCoord = GetSearchPointType() == CoordSelectModule.Type.Coord;
			return new CoordSelectSortOrderView(dataCenter, isCoord);
		}
		protected override void OnGetParcelableData()
		{
			try
			{
				base.OnGetParcelableData();
				CoordSelectSortOrderView instance = Instance as CoordSelectSortOrderView;
				if (instance != null)
				{
					// The type is read from the extra a second time here and also stored on the
					// view.
					instance.SearchPointType = GetSearchPointType();
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		CoordSelectModule.Type GetSearchPointType()
		{
			ParcelableData = GetParcelableExtraEx();
			if (ParcelableData != null)
			{
				return (CoordSelectModule.Type)(ParcelableData.Int);
			}
			return CoordSelectModule.Type.TopoPoint;
		}

		public override void OnStart()
		{
			try
			{
				base.OnStart();
				// The OK button is shown at every start, as in the other sort tabs.
				VisibleButtonOK = true;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// OKボタンをクリックした時の処理
		/// </summary>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);
				// Any order view starts the work; no parameter write is checked first.
				var instance = Instance as CoordSelectSortOrderView;
				if (instance != null)
				{
					Progress = new CustomProgressDialog(Activity);
					//プログレスのメッセージを作成中に変える。
					Progress.Message = AppResources.CommonMessage_ProgressCreating;
					Progress.Show(DoWork);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		private void DoWork()
		{
			try
			{
				var instance = Instance as CoordSelectSortOrderView;
				// Success marks the parent for redraw and finishes this tab; failure keeps it
				// open.
				if (instance != null && instance.DoWork() == true)
				{
					if (ParentFragment != null)
					{
						BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
						if (parentFragment != null)
						{
							//再描画のフラグをセットする。
							parentFragment.IsRecode = true;
						}
					}
					FinishFragmentEx();
				}
				Progress.Dismiss();
			}
			catch (Exception e)
			{
				// The dialog is closed on the error path too before the message is shown.
				Progress.Dismiss();
				MesBox.ShowUnexpected(e);
			}
		}

		public override void OnDoWork()
		{
			try
			{
				if (ParentFragment != null)
				{
					BaseTabFragment parentFragment = ParentFragment as BaseTabFragment;
					// The same guard as the attribute tab: parameters are written only when the
					// shared parent's IsRecode is already true.
					if (parentFragment != null && parentFragment.IsRecode == true)
					{
						//落ちないように設定を書き込みしておく。
						CoordSelectSortOrderView instance = Instance as CoordSelectSortOrderView;
						if (instance != null)
						{
							instance.WriteParameter();
						}
					}
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	//////////////////////////////////////////////////////////////

	// 重複点選択用
	public class CoordSelectDupulicateTabFragment : BaseTabFragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// The duplicate-point host offers a list tab and a map tab that both show the
				// points sharing one coordinate name.
				TabContent listFragment = new TabContent(typeof(CoordSelectDupulicateListFragment), AppResources.CommonItem_List);
				TabContent mapFragment = new TabContent(typeof(CoordSelectDupulicateMapFragmet), AppResources.CommonItem_Map);
				TabContentList.Add(listFragment);
				TabContentList.Add(mapFragment);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	// CoordSelectDupulicateListFragment
	public class CoordSelectDupulicateListFragment : BaseCoordSelectListFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The list view is built from GlobalData.DataCenter.
			return new CoordSelectDupulicateListView(GlobalData.DataCenter);
		}

		protected override void OnGetParcelableData()
		{
			try
			{
				base.OnGetParcelableData();
				// The coordinate name defaults to empty when there is no extra, and the list is
				// then filled by AddList with that name.
				string coordName = string.Empty;
				ParcelableData = GetParcelableExtraEx();
				if (ParcelableData != null)
				{
					coordName = ParcelableData.String;
				}
				(Instance as CoordSelectDupulicateListView).AddList(coordName);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var instance = Instance as CoordSelectDupulicateListView;
				// A tap counts only when the adapter item is a ViewObject and the view is of the
				// expected type; otherwise the tap is ignored.
				var viewObject = CustomFragmentAdapter.GetItem(sender,e) as ViewObject;
				if (instance != null && viewObject != null)
				{
					// 累距を取得
					Distance cumulativeDist = instance.GetCumulativeDist(viewObject);
					// The chosen point's cumulative distance goes into shared
					// GlobalData.SelectData. FinishEx then returns the same ParcelableData this
					// fragment received, so the caller gets the distance through global state, not
					// through the returned data.
					GlobalData.SelectData.CumulativeDist = cumulativeDist;
					FinishEx(ParcelableData);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}

	// CoordSelectDupulicateMapFragmet
	public class CoordSelectDupulicateMapFragmet : BaseSelectMapFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new CoordSelectDupulicateMapView(dataCenter);
		}

		public override void OnResume()
		{
			try
			{
				base.OnResume();
				// The extra is read again on every resume, and the point named in its String is
				// drawn on the map.
				ParcelableData = GetParcelableExtraEx();
				var instance = Instance as CoordSelectDupulicateMapView;
				if (ParcelableData != null && instance != null)
				{
					string coordName = ParcelableData.String;
					instance.DrawPoint(coordName);
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as CoordSelectDupulicateMapView;
				if (instance != null)
				{
					// The view's current CumulativeDist is copied into GlobalData.SelectData
					// before finishing with the incoming extra, matching the list tab's result.
					GlobalData.SelectData.CumulativeDist = instance.CumulativeDist;
					FinishEx(ParcelableData);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
		{
			try
			{
				base.OnCadControlEntityClicked(entList, me);
				var instance = Instance as CoordSelectDupulicateMapView;
				// A tap the view accepts as a selection confirms at once through the OK handler,
				// but only while IsTimered is false.
				if (instance != null && instance.SetEntitySelected(entList, me) == true)
				{
					if (IsTimered == false)
					{
						OnButtonOKClick(this, EventArgs.Empty);
					}
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	////////////////////////////////////////////////////////////////

	// MainMenuJobGNSSFragment
	public class MainMenuJobGNSSFragment : BaseMainMenuFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// SetInstance receives the data center, while the menu view itself is constructed
			// without it.
			SetInstance(dataCenter);
			return new MainMenuJobGNSSView();
		}

		/// <summary>
		/// リスト項目押下時の処理
		/// </summary>
		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var viewObject = CustomFragmentAdapter.GetItem(sender, e);
				// Job_Select is only the ref placeholder; when GetMenuItem fails, no case runs.
				var menuItem = MainMenuJobGNSSView.MenuItem.Job_Select;
				if (SelectItemData.GetMenuItem(viewObject, ref menuItem))
				{
					switch (menuItem)
					{
						// The numbers in these comments match the numbered summaries on the
						// handler methods below.
						case MainMenuJobGNSSView.MenuItem.Job_Select:               // 2:作業名選択
							Job_Select();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_RoadSelect:           // 3:路線選択
							Job_RoadSelect();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_CoordinateData:       // 4:座標値データ
							Job_CoordinateData();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_DesignData:           // 5:設計データ
							Job_DesignData();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_ObservationData:      // 6:観測データ
							Job_ObservationData();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_DataIO:               // 7:入出力
							Job_DataIO();
							break;
						case MainMenuJobGNSSView.MenuItem.Job_Log:                  // 8:ログ表示
							Job_Log();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 2:作業名選択
		/// </summary>
		void Job_Select()
		{
			//作業名選択画面を開く
			ActivityParents.StartActivityModule(typeof(JobManagerActivity));
		}

		/// <summary>
		/// 3:路線選択
		/// </summary>
		void Job_RoadSelect()
		{
			// Each menu entry hands its target activity type to MainMenuTool.DoWorkGNSS; the
			// entries differ only in the type and in the optional flags passed.
			MainMenuTool.DoWorkGNSS(typeof(RoadSelectActivity));
		}

		/// <summary>
		/// 4:座標値データ
		/// </summary>
		void Job_CoordinateData()
		{
			MainMenuTool.DoWorkGNSS(typeof(CoordEditActivity));
		}

		/// <summary>
		/// 5:設計データ
		/// </summary>
		void Job_DesignData()
		{
			// Design data is the only job entry here that passes explicit flags, true and false.
			MainMenuTool.DoWorkGNSS(typeof(RoadPlanSubMenuActivity), true, false);
		}

		/// <summary>
		/// 6:観測データ
		/// </summary>
		void Job_ObservationData()
		{
			MainMenuTool.DoWorkGNSS(typeof(DataEditSubMenuActivity));
		}

		/// <summary>
		/// 7:入出力
		/// </summary>
		void Job_DataIO()
		{
			MainMenuTool.DoWorkGNSS(typeof(DataExchangeSubMenuActivity));
		}

		/// <summary>
		/// 8:ログ表示
		/// </summary>
		void Job_Log()
		{
			MainMenuTool.DoWorkGNSS(typeof(LogActivity));
		}
	}

	// MainMenuSurveyGNSSFragment
	public class MainMenuSurveyGNSSFragment : BaseMainMenuFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// As in the job menu, SetInstance gets the data center and the returned measure view
			// does not.
			SetInstance(dataCenter);
			return new MainMenuMeasureGNSSView();
		}

		/// <summary>
		/// リスト項目押下時の処理
		/// </summary>
		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var viewObject = CustomFragmentAdapter.GetItem(sender, e);
				// Survey_BasicMeasure serves only as the ref placeholder for GetMenuItem.
				var menuItem = MainMenuMeasureGNSSView.MenuItem.Survey_BasicMeasure;
				if (SelectItemData.GetMenuItem(viewObject, ref menuItem))
				{
					switch (menuItem)
					{
						case MainMenuMeasureGNSSView.MenuItem.Survey_BasicMeasure:        // 基本測量
							Survey_BasicMeasure();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_FormCtrl:         // 形状管理測量
							Survey_FormCtrl();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_XSection:   // 横断測量
							Survey_XSection();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_Tsuikai:       // TS連携測量
							Survey_Tsuikai();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_Remote:      // 遠隔制御測量
							Survey_Remote();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_OffsetLine:     // 法線測量
							Survey_OffsetLine();
							break;
						case MainMenuMeasureGNSSView.MenuItem.Survey_AsBuilt:       // 完成図測量
							Survey_AsBuilt();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 基本測量
		/// </summary>
		async void Survey_BasicMeasure()
		{
			// Basic measurement is the only entry that awaits DoWorkGNSS and also passes two
			// delegates: func1 reports whether a GNSS receiver is connected, and func2 opens a
			// fragment of the given type.
			await MainMenuTool.DoWorkGNSS(typeof(SurveyBasicMeasureGNSSActivity), false, true, true, func1, func2);
		}
		async Task<bool> func1()
		{
			// Returns the result of GlobalData.CheckConnectedGNSS unchanged.
			return await GlobalData.CheckConnectedGNSS();
		}
		void func2(Type type)
		{
			// Opens the type supplied by DoWorkGNSS as a fragment of this menu.
			StartFragmentEx(type);
		}
		/// <summary>
		/// 形状管理測量
		/// </summary>
		void Survey_FormCtrl()
		{
			// Form control opens a sub-menu activity with flags true and false, the same pattern
			// as the design-data job entry.
			MainMenuTool.DoWorkGNSS(typeof(SurveyFormCtrlSubMenuActivity), true, false);
		}

		/// <summary>
		/// 横断測量
		/// </summary>
		void Survey_XSection()
		{
			// The cross-section, remote and offset-line entries all pass false and true.
			MainMenuTool.DoWorkGNSS(typeof(SurveyXSectionActivity), false, true);
		}

		/// <summary>
		/// TS連携測量
		/// </summary>
		void Survey_Tsuikai()
		{
		}

		/// <summary>
		/// 遠隔制御測量
		/// </summary>
		void Survey_Remote()
		{
			MainMenuTool.DoWorkGNSS(typeof(SurveyRemoteActivity), false, true);
		}
		/// <summary>
		/// 法線測量
		/// </summary>
		void Survey_OffsetLine()
		{
			MainMenuTool.DoWorkGNSS(typeof(SurveyOffsetActivity), false, true);
		}

		/// <summary>
		/// 完成図測量
		/// </summary>
		void Survey_AsBuilt()
		{
			// As-built survey passes true for both flags.
			MainMenuTool.DoWorkGNSS(typeof(SurveyAsBuiltActivity), true, true);
		}
	}

	// MainMenuStakeoutGNSSFragment
	public class MainMenuStakeoutGNSSFragment : BaseMainMenuFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The stakeout menu sets its instance from the data center the same way as the other
			// two menus.
			SetInstance(dataCenter);
			return new MainMenuStakeoutGNSSView();
		}

		/// <summary>
		/// リスト項目押下時の処理
		/// </summary>
		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var viewObject = CustomFragmentAdapter.GetItem(sender, e);
				// Stakeout_Coord is only the ref placeholder; no case runs when GetMenuItem fails.
				var menuItem = MainMenuStakeoutGNSSView.MenuItem.Stakeout_Coord;
				if (SelectItemData.GetMenuItem(viewObject, ref menuItem))
				{
					switch (menuItem)
					{
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_BatterRail:             // 丁張：路線指定
							Stakeout_BatterRail();
							break;
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_Road:               // 路線道丁張
							Stakeout_Road();
							break;
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_Coord:              // 座標丁張
							Stakeout_Coord();
							break;
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_Division:            // 等分割丁張
							Stakeout_Division();
							break;
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_Offset:              // オフセット丁張
							Stakeout_Offset();
							break;
						case MainMenuStakeoutGNSSView.MenuItem.Stakeout_Corner:                 // 出隅丁張
							Stakeout_Corner();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 丁張：路線指定
		/// </summary>
		void Stakeout_BatterRail()
		{
			// Route-based batter-rail and road stakeout pass true and true.
			MainMenuTool.DoWorkGNSS(typeof(BatterRailXSectionSelectActivity), true, true);
		}

		/// <summary>
		/// 路線道丁張
		/// </summary>
		void Stakeout_Road()
		{
			MainMenuTool.DoWorkGNSS(typeof(StakeoutRoadActivity), true, true);
		}

		/// <summary>
		/// 座標丁張
		/// </summary>
		void Stakeout_Coord()
		{
			// Coordinate, division, offset and corner stakeout each pass false and true.
			MainMenuTool.DoWorkGNSS(typeof(StakeoutCoordActivity), false, true);
		}

		/// <summary>
		/// 等分割丁張
		/// </summary>
		void Stakeout_Division()
		{
			MainMenuTool.DoWorkGNSS(typeof(StakeoutDivisionActivity), false, true);
		}

		/// <summary>
		/// オフセット丁張
		/// </summary>
		void Stakeout_Offset()
		{
			MainMenuTool.DoWorkGNSS(typeof(StakeoutOffsetActivity), false, true);
		}
		/// <summary>
		/// 出隅丁張
		/// </summary>
		void Stakeout_Corner()
		{
			MainMenuTool.DoWorkGNSS(typeof(StakeoutCornerActivity), false, true);
		}
	}
}
