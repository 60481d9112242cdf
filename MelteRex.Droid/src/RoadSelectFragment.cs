/*
 * Lists roads and routes each choice to its next step. Tapping a row stores it in SelectData and
 * in the view, and initialises the horizontal data. If there is at most one cross-section type,
 * DoWork runs under a progress dialog and then ends the module. With several types,
 * XSectTypeSelectFragment opens so the user can pick one. The row menu also sets SelectData, and
 * it feeds the detail, edit and delete actions. The New button opens RoadSelectNewFragment. A
 * returned result with Int 1024 refreshes the list and switches to the centre-line input activity.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using static ObveDex.Mobile.App.RoadSelectNewView;
using static ObveDex.Mobile.App.RoadSelectView;
using Android.Widget;
using Android.Views;
using Android.Content;

namespace MelteRex.Droid
{
    /// <summary>
    /// The fragment's Instance is expected to be a RoadSelectView. Each handler casts it with as
    /// and skips its work when the cast fails.
    /// </summary>
    public class RoadSelectFragment : BaseFragment
    {
        /// <summary>
        /// Holds the last row picked by a tap or a row menu. The menu actions read it later, so it
        /// must be set before they run.
        /// </summary>
        private View_RoadSelect SelectData { get; set; }

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // A new view is created through JobLogic each time, unlike the road-plan screens,
            // which reuse a shared view.
            return GlobalData.JobLogic.CreateRoadSelectView();
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                this.ParcelableData = this.GetParcelableExtra();

                if (this.ParcelableData != null)
                {
                    // The Bool flag in the launching parcel disables the back key (None) when
                    // true, and makes back finish the module when false. Without a parcel, the
                    // base default is kept.
                    this.BackKeyMode = (this.ParcelableData.Bool)
                                            ? BaseDependOnOSFragment.BackKeyType.None
                                            : BaseDependOnOSFragment.BackKeyType.Finish;
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // The New button is shown only when DataCenter and its JobInfo are both present
                // and the job type is Normal. The caption is set either way.
                bool isVisible = IsJobTypeNormal(GlobalData.DataCenter);
                this.VisibleButtonOK = isVisible;
                this.ButtonOKCaption = AppResources.CommonCaption_New;
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        //ジョブタイプがNormalであるかを判定する
        private static bool IsJobTypeNormal(DataCenter dataCenter)
        {
            // Null checks return false, so a missing DataCenter or JobInfo hides the New button
            // instead of throwing.
            if (dataCenter == null) return false;
            if (dataCenter.JobInfo == null) return false;

            return dataCenter.JobInfo.JobType == JobType.Normal;
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;

                // The tapped row is resolved from the adapter. A row that is not a View_RoadSelect
                // leaves SelectData null, and nothing else happens.
                this.SelectData = CustomFragmentAdapter.GetItem(sender, e) as View_RoadSelect;

                if (this.SelectData != null &&
                    instance != null)
                {
                    instance.ViewRoadSelect = this.SelectData;

                    // The view receives both the row and its horizontal before any cross-section
                    // work starts, so DoWork operates on this road.
                    instance.InitialzeHorizontal(this.SelectData.Horizontal.HorizontalID, this.SelectData);

                    // Null or empty type lists run DoWork without setting a type. Exactly one type
                    // is applied automatically. Any larger count, for example 3, hands the choice
                    // to XSectTypeSelectFragment.
                    if (this.SelectData.ListXSectType == null ||
                        this.SelectData.ListXSectType.Count == 0)
                    {
                        Progress = new CustomProgressDialog(this.Activity);
                        Progress.Message = RoadSelectView.RoadManagerMessage_Progress;
                        Progress.Show(this.DoWork);
                    }
                    else if (this.SelectData.ListXSectType.Count == 1)
                    {
                        // The single available type is chosen for the user before the same
                        // progress-dialog work runs.
                        instance.ViewXSectType.Item = this.SelectData.ListXSectType[0];
                        Progress = new CustomProgressDialog(this.Activity);
                        Progress.Message = RoadSelectView.RoadManagerMessage_Progress;
                        Progress.Show(this.DoWork);
                    }
                    else
                    {
                        // The type-selection fragment then runs its own DoWork, which uses
                        // JobLogic.RoadSelectView.
                        this.StartFragment(typeof(XSectTypeSelectFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// Runs as the progress-dialog callback. The dialog is dismissed on both success and
        /// failure, but the module finishes only when the view's DoWork completes without throwing.
        /// </summary>
        private void DoWork()
        {
            try
            {
                (this.Instance as RoadSelectView).DoWork();
                Progress.Dismiss();
                this.FinishModule();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// 道路選択から、画面移動する場合はDBの切り替わりを行うのを忘れないこと。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;
                // The row is found from the menu button's position in ListView, so SelectData
                // refers to the row whose menu was opened before any popup action reads it.
                this.SelectData = CustomFragmentAdapter.GetItem(this.ListView, sender) as View_RoadSelect;

                var menu = new CustomPopupMenu(this.Activity, sender);


                if (instance != null)
                {
                    // The popup is shown only when the view is available. Its items come from the
                    // view's PopupMenu, and the click wiring is added by SetPopupMenuClick.
                    menu.Show(this.SetPopupMenuClick(instance.PopupMenu));
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// アクションメニューボタンをクリックした時の処理を行うイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // The Detail default is overwritten by the out argument. An unrecognised sender
                // dispatches nothing.
                PopupMenuItem menuItem = PopupMenuItem.Detail;

                if (sender.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case PopupMenuItem.Detail:
                            this.ItemMenuClick_Detail(this, EventArgs.Empty); break;

                        case PopupMenuItem.Edit:
                            this.ItemMenuClick_Edit(this, EventArgs.Empty); break;

                        case PopupMenuItem.Delete:
                            this.ItemMenuClick_Delete(this, EventArgs.Empty); break;
                    }
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// [新規]ボタンをクリックした時の処理を行うイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                // Opens the creation screen. Its result comes back through OnActivityResult.
                this.StartFragment(typeof(RoadSelectNewFragment));
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 子Activityが終了した時に値を受け取る処理を行います。
        /// </summary>
        /// <param name="data">子Activityの終了結果(返却されたbundle)</param>
        /// <remarks>子Activityが終了した時の処理を記述してください。</remarks>
        public override void OnActivityResult(BaseDependOnOSFragment.ResultData data)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;

                base.OnActivityResult(data);

                ParcelableData pData = this.GetResultExtra(data);

                // Only a result whose Int is 1024 is acted on. Any other result, or none at all,
                // leaves the screen unchanged.
                if(pData != null && pData.Int == 1024)
                {
                    if (instance != null)
                    {
                        instance.OnInitialzeView();
                        this.ReinitializeControls(instance);
                        // The list is refreshed first, then this module finishes, and then the
                        // parent activity starts the centre-line input screen.
                        this.FinishModule();
                        this.ActivityParents.StartActivityModule(typeof(RoadCenterLineInputActivity));
                    }
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// 選択した項目の詳細情報を表示する
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;

                if (this.SelectData != null &&
                    instance != null)
                {
                    ParcelableData pData = new ParcelableData();

                    // The selected road's HorizontalID is passed as ID. RoadSelectDetailFragment
                    // copies it into its view, and uses 0 when no parcel arrives.
                    pData.ID = this.SelectData.Horizontal.HorizontalID;

                    this.StartFragment(typeof(RoadSelectDetailFragment), pData);
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// 選択した項目の名称を編集する
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;

                if (this.SelectData != null &&
                   instance != null)
                {
                    //編集用ダイアログを作成する
                    CustomInputDialog dialog = new CustomInputDialog(this.Activity);
                    dialog.Title = AppResources.CommonItem_RoadName;
                    // The dialog is prefilled with the selected alignment's current name.
                    dialog.SetData(this.SelectData.Alignment.Name, 1,
                        32, typeof(string));

                    dialog.ButtonOKClick += (_s, _e) =>
                    {
                        // The dialog closes only when Edit reports success, after the list has
                        // been reloaded. On failure it stays open so the text can be corrected.
                        if (Edit(GlobalData.DataCenter, this.SelectData.Alignment, dialog.Text))
                        {
                            instance.OnInitialzeView();
                            this.ReinitializeControls(instance);
                            dialog.Dismiss();
                        }
                    };
                    dialog.Show();
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// 選択した項目を削除する
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                RoadSelectView instance = this.Instance as RoadSelectView;

                if (this.SelectData != null &&
                    instance != null)
                {
                    // The view's Delete result is awaited, and the list is reloaded only when it
                    // returns true. Because the method is async void, an exception thrown after
                    // the await is still caught by the surrounding try.
                    if (await instance.Delete(this.SelectData))
                    {
                        instance.OnInitialzeView();
                        this.ReinitializeControls(instance);
                    }
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
    }
}
