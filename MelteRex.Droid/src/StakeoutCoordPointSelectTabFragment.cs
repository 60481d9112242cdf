/*
 * Coordinate stakeout point selection, with a tab host that holds a list tab and a map tab. Both
 * tabs hide the station setup option menu when the instrument style is GNSS. Each checks the
 * chosen coordinate against the current station with StakeoutTools.CheckSelectCoord, stores a new
 * StakeoutInfo for it in GlobalData.StakeoutLogic, and opens the measure screen through
 * StartFragmentMeaasureEx, which is given both a total station and a GNSS measure fragment type.
 * Their option menus handle SO detail selection and the sort settings screen, and pass every other
 * item to the base class.
 */
using System;
using Android.OS;
using Android.Views;
using Android.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// StakeoutCoordPointSelectTabのフラグメント
	/// </summary>
	public class StakeoutCoordPointSelectTabFragment : BaseTabFragment
	{
		/// <summary>
		/// 画面を作成したとき
		/// </summary>
		/// <param name="savedInstanceState"></param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
                base.OnCreate(savedInstanceState);

                // タブのコンテンツを作成する
                TabContent content01 = new TabContent(typeof(StakeoutCoordPointSelectListFragment), AppResources.CommonItem_List);
				TabContent content02 = new TabContent(typeof(StakeoutCoordPointSelectMapFragment), AppResources.CommonItem_Map);
				TabContentList.Add(content01);
				TabContentList.Add(content02);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 再開されたとき
		/// </summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();
				// The title is set on every resume, so it is restored when the user returns from
				// another screen.
				SetTitle(AppResources.CommonMenuItem_CoordSelect);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}

	/// <summary>
	/// StakeoutCoordPointSelectListのフラグメント
	/// </summary>
	public class StakeoutCoordPointSelectListFragment : BaseCoordSelectListFragment
	{
		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			return new StakeoutCoordPointSelectListView(dataCenter);
		}

		/// <summary>
		/// 引数から取得するデータ
		/// </summary>
		protected override void OnGetParcelableData()
		{
			try
			{
				base.OnGetParcelableData();

				var instance = this.Instance as StakeoutCoordPointSelectListView;
				if (instance != null)
				{
                    // GNSSの場合は、使用できないようにする
                    instance.UseStationSetupOptionMenu = !ConnectInstrumnetStylePrmIO.IsGNSS;
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// リストがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			try
			{
                var viewObject = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                // A null result, for whatever reason, ends the click without storing anything or
                // navigating.
                var surveyCoordinate = this.GetSurveyCoordinate(viewObject);

				if (surveyCoordinate != null)
				{
					// If the coordinate fails the check against the current station, the previous
					// StakeoutInfo is kept and no screen opens.
					if (StakeoutTools.CheckSelectCoord(surveyCoordinate, GlobalData.DataCenter.CurrentStation))
					{
                        // BackPageType is not changed here, so it keeps whatever value the shared
                        // logic already holds (StakeoutCoordActivity sets it to the point select
                        // tab).
                        GlobalData.StakeoutLogic.StakeoutInfo = new StakeoutInfo(surveyCoordinate);

                        // The await sits inside the try, so exceptions raised after it resumes are
                        // still shown by MesBox rather than escaping the async void handler.
                        await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), true, false);
                    }
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 画面の遷移(座標 詳細画面)
		/// </summary>
		/// <param name="data"></param>
		protected override void StartCoordEditDetailFragment(ParcelableData data)
		{
			// Coordinate detail requests from the base list open the stakeout-specific detail
			// fragment with the same parcel data.
			this.StartFragmentEx(typeof(StakeoutCoordPointDetailFragment), data);
        }

        /// <summary>
        /// オプションメニューの選択処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as StakeoutCoordPointSelectListView;

                // The starting value only fills the ref argument; the comparison runs only when
                // GetMenuItem returns true.
                StakeoutCoordPointSelectListView.OptionMenuItem id1 = StakeoutCoordPointSelectListView.OptionMenuItem.SODetailSelction;
                if (SelectItemData.GetMenuItem(sender, ref id1))
                {
                    if (id1 == StakeoutCoordPointSelectListView.OptionMenuItem.SODetailSelction)
                    {
                        this.StartFragmentEx(typeof(StakeoutCoordPointSOSelectTabFragment));
                        return;
                    }
                }

                // Reached only when the sender was not the SO detail item. Settings opens the sort
                // list tab with the view's search point type as an int and Bool set to true.
                BaseCoordSelectListView.OptionMenuItem id2 = BaseCoordSelectListView.OptionMenuItem.Settings;
                if (SelectItemData.GetMenuItem(sender, ref id2))
                {
                    if (id2 == BaseCoordSelectListView.OptionMenuItem.Settings)
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.Int = (int)instance.SearchPointType;
                        parcelableData.Bool = true;

                        this.StartFragmentEx(typeof(CoordSelectSortListTabFragment), parcelableData);
                        return;
                    }
                }

                // Items handled above return early and never reach the base handler; every other
                // item does.
                base.OnOptionsItemSelected(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// StakeoutCoordPointSelectMapのフラグメント
    /// </summary>
    public class StakeoutCoordPointSelectMapFragment : CoordSelectMapFragment
	{
		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			return new StakeoutCoordPointSelectMapView(dataCenter);
		}

		/// <summary>
		/// 引数から取得するデータ
		/// </summary>
		protected override void OnGetParcelableData()
		{
			try
			{
				base.OnGetParcelableData();

				var instance = this.Instance as StakeoutCoordPointSelectMapView;
				if (instance != null)
				{
                    // GNSSの場合は、使用できないようにする
                    instance.UseStationSetupOptionMenu = !ConnectInstrumnetStylePrmIO.IsGNSS;
                }
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// OKボタンがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
                // Cast to the CoordSelectMapView base type, because only its Coordinate property
                // is read here.
                var instance = this.Instance as CoordSelectMapView;

                if ((instance != null) && (instance.Coordinate != null))
				{
					// OK also requires GlobalData.SelectData.SurveyCoordinates to be non-null,
					// although the coordinate itself comes from the map view; otherwise the press
					// does nothing.
					if (GlobalData.SelectData.SurveyCoordinates != null)
					{
						if (StakeoutTools.CheckSelectCoord(instance.Coordinate, GlobalData.DataCenter.CurrentStation))
						{
							GlobalData.StakeoutLogic.StakeoutInfo = new StakeoutInfo(instance.Coordinate);

                            await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), true, false);
                        }
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

        /// <summary>
        /// オプションメニューの選択処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as StakeoutCoordPointSelectMapView;

                // Same two-step menu dispatch as the list tab, using the map view's enum types.
                StakeoutCoordPointSelectMapView.OptionMenuItem id11 = StakeoutCoordPointSelectMapView.OptionMenuItem.SODetailSelction;
                if (SelectItemData.GetMenuItem(sender, ref id11))
                {
                    if (id11 == StakeoutCoordPointSelectMapView.OptionMenuItem.SODetailSelction)
                    {
                        this.StartFragmentEx(typeof(StakeoutCoordPointSOSelectTabFragment));
                        return;
                    }
                }

                BaseCoordSelectMapView.OptionMenuItem id12 = BaseCoordSelectMapView.OptionMenuItem.Settings;
                if (SelectItemData.GetMenuItem(sender, ref id12))
                {
                    if (id12 == BaseCoordSelectMapView.OptionMenuItem.Settings)
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.Int = (int)instance.SearchPointType;
                        parcelableData.Bool = true;

                        this.StartFragmentEx(typeof(CoordSelectSortListTabFragment), parcelableData);
                        return;
                    }
                }

                base.OnOptionsItemSelected(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
