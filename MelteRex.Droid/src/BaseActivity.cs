/*
 * Base for the app's Android activities: it ties each screen to the shared BaseApplication, hosts
 * fragments in a single content container and passes ParcelableData between screens under a key
 * made from the type's full name. StartActivityModule writes the current activity into a static
 * slot, and the launched activity's OnCreate copies it into ActivityParents. FinishModule later
 * uses that link to return to the parent. OnCreate, OnStart and OnResume each point MesBox, the
 * application and TSControl at the current activity, and OnCreate assigns DisplayID from the
 * application's counter. ParcelableData writes a fixed field list to a Parcel, and its creator
 * reads the fields back in the same order.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System;
using static ObveDex.Mobile.App.JobSelectView;
using Type = System.Type;

namespace MelteRex.Droid
{
    [Activity()]
    public abstract class BaseActivity : AppCompatActivity
    {
        #region クラス変数
        /// <summary> 一時保管用親アクティビティ </summary>
        static Activity ActivityParentsTemp = null;
        #endregion

        #region プロパティ
        /// <summary>
        /// The as-cast yields null when the application object is not a BaseApplication, which is
        /// why the lifecycle hooks test the result before using it.
        /// </summary>
        public BaseApplication GlobalData
        {
            get
            {
                return Application as BaseApplication;
            }
        }
        /// <summary> ステータスバー </summary>
        public StatusBarWidget StatusBar { get; private set; }
        /// <summary> 現在のフラグメント </summary>
        public BaseDependOnOSFragment CurrentFragment { get; set; }
        /// <summary> 親アクティビティ </summary>
        private Activity ActivityParents { get; set; }
        /// <summary>表示ID</summary>
        private int DisplayID = 0;
        /// <summary> ApplicationTitle </summary>
        public abstract string ApplicationTitle { get; }
        #endregion

        #region メソッド
        /// <summary>アクティビティ呼出し</summary>
        public void StartActivityModule(Type activityType)
        {
            // Records this activity in the shared static slot, which the started activity copies
            // into its own ActivityParents during OnCreate; that link lets FinishModule there
            // return here. The request code is this activity's DisplayID.
            ActivityParentsTemp = this;
            Android.Content.Intent intent = new Android.Content.Intent(this, activityType);
            StartActivityForResult(intent, DisplayID);
        }
        /// <summary>アクティビティ呼出し</summary>
        public void StartActivityModule(Type activityType, ParcelableData value)
        {
            ActivityParentsTemp = this;
            Android.Content.Intent intent = new Android.Content.Intent(this, activityType);

            // Without a value the intent carries no extra, and GetParcelableExtraActivity in the
            // started activity returns null. The key is the type's full name, so both sides must
            // use typeof(ParcelableData).ToString().
            if (value != null)
            {
                string name = typeof(ParcelableData).ToString();
                intent.PutExtra(name, value);
            }
            StartActivityForResult(intent, DisplayID);
        }
        /// <summary>
        /// Builds the fragment by reflection, so fragmentType needs a public parameterless
        /// constructor and must derive from BaseDependOnOSFragment or the cast throws; a null type
        /// does nothing. The value, when given, travels as a Parcelable argument under name.
        /// </summary>
        private void StartFragment(Type fragmentType, Android.OS.IParcelable value, string name)
        {
            if (fragmentType != null)
            {
                BaseDependOnOSFragment fragment = (BaseDependOnOSFragment)Activator.CreateInstance(fragmentType);
                fragment.ActivityParents = this;

                Android.Support.V4.App.FragmentTransaction fragtransc = SupportFragmentManager.BeginTransaction();
                if (value != null)
                {
                    Bundle data = new Bundle();
                    data.PutParcelable(name, value);
                    fragment.Arguments = data;
                }
                // The tag is the fragment's type name; the screens it starts replace it in the same container.
                fragtransc.Add(Resource.Id.Module_Content_Fragment, fragment, fragmentType.ToString());
                fragtransc.Commit();
            }
        }

        /// <summary> 初期画面を起動して返す </summary>
        protected void StartFragment(Bundle bundle, Type fragmentType)
        {
            // A non-null bundle means the activity is being recreated from saved state, where the
            // fragment manager restores fragments already added, so no second copy is added here.
            if (bundle == null)
            {
                StartFragment(fragmentType, null, string.Empty);
            }
        }
        /// <summary> データを渡してフラグメント起動して返す</summary>
        protected void StartFragment(Bundle bundle, Type fragmentType, ParcelableData value)
        {
            if (bundle == null)
            {
                // Same key as StartActivityModule uses for intent extras, so a fragment reads its
                // argument under typeof(ParcelableData).ToString().
                string name = typeof(ParcelableData).ToString();
                StartFragment(fragmentType, value, name);
            }
        }
        /// <summary> アクティビティ終了 </summary>
        public void FinishModule()
        {
            // 親アクティビティを呼び戻す
            if (ActivityParents != null)
            {
                // With ClearTop, if the parent is still in the task, the activities above it, this
                // one included, are closed rather than a further copy being stacked on top; with
                // no recorded parent the activity just finishes.
                Android.Content.Intent intent = new Android.Content.Intent(this, ActivityParents.GetType());
                intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                StartActivity(intent);
            }
            else
            {
                Finish();
            }
        }
        /// <summary> アクティビティを終了して結果返却データをセットする </summary>
        public bool Finish(ParcelableData value)
        {
            return Finish(value, typeof(ParcelableData).ToString());
        }
        /// <summary> アクティビティを終了して結果返却データをセットする </summary>
        public bool Finish(Android.OS.IParcelable value, Type type)
        {
            // type.ToString() is the full type name; for example typeof(ParcelableData) gives
            // MelteRex.Droid.ParcelableData, the key the one-argument overload uses. A null type
            // throws.
            return Finish(value, type.ToString());
        }
        /// <summary> アクティビティを終了して結果返却データをセットする </summary>
        public bool Finish(Android.OS.IParcelable value, string name)
        {
            // A null or empty key makes the call a no-op returning false, with no result set and
            // the activity left open. Otherwise the result is Ok even when value is null, in which
            // case the intent simply has no extra.
            if (!string.IsNullOrEmpty(name))
            {
                Android.Content.Intent intent = new Android.Content.Intent();
                if (value != null)
                {
                    intent.PutExtra(name, value);
                }
                SetResult(Android.App.Result.Ok, intent);
                Finish();
                return true;
            }
            return false;
        }
        /// <summary> アクティビティを開始したアクティビティから渡されたパラメータを返します </summary>
        public ParcelableData GetParcelableExtraActivity()
        {
            return GetParcelableExtraActivity(typeof(ParcelableData).ToString()) as ParcelableData;
        }
        /// <summary> アクティビティを開始したアクティビティから渡されたパラメータを返します </summary>
        public Java.Lang.Object GetParcelableExtraActivity(Type type)
        {
            return GetParcelableExtraActivity(type.ToString());
        }
        /// <summary> アクティビティを開始したアクティビティから渡されたパラメータを返します </summary>
        public Java.Lang.Object GetParcelableExtraActivity(string name)
        {
            // Returns null for an empty key, a missing intent or a missing extra; in the
            // one-argument overload the as-cast also yields null when the stored object is not a
            // ParcelableData.
            if (!string.IsNullOrEmpty(name))
            {
                Android.Content.Intent intent = Intent;
                if (intent != null && intent.HasExtra(name))
                {
                    return intent.GetParcelableExtra(name);
                }
            }
            return null;
        }
        #endregion

        #region Overrideメソッド
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // Every activity derived from this class is locked to portrait before the base
                // setup runs.
                RequestedOrientation = ScreenOrientation.Portrait;
                MesBox.Activity = this;
                BaseApplication application = GlobalData;
                if (application != null)
                {
                    application.Activity = this;
                    if (application.TSControl != null)
                    {
                        application.TSControl.Activity = this;
                    }
                    MesBox.TSControl = application.TSControl;
                    // DisplayID starts at 0, so each new instance takes the application's counter
                    // and advances it: a counter of 3 gives this activity 3 and leaves 4 for the
                    // next one.
                    if (DisplayID == 0)
                    {
                        DisplayID = application.DisplayID;
                        application.DisplayID++;
                    }
                }
                // Picks up the launcher recorded by StartActivityModule; an activity not started
                // that way receives whichever activity last wrote the slot, or null.
                ActivityParents = ActivityParentsTemp;
                base.OnCreate(bundle);
                SetContentView(Resource.Layout.MainLayout);
                Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
                // The status bar widget sits inside the toolbar from MainLayout; it receives the
                // application's TSControl and GNSSControl and opens hardware screens when tapped.
                StatusBarWidget statusBarWidget = toolbar.FindViewById<StatusBarWidget>(Resource.Id.statusbar);
                statusBarWidget.TSControl = (Application as BaseApplication).TSControl;
                statusBarWidget.GNSSControl = (Application as BaseApplication).GNSSControl;
                statusBarWidget.Click += Statusbar_Click;
                StatusBar = statusBarWidget;
                SetSupportActionBar(toolbar);

                // Restores the title saved by OnSaveInstanceState under the same "title" key.
                if (bundle != null)
                {
                    SupportActionBar.Title = bundle.GetString("title");
                }
            }
            catch (Exception ex)
            {
                // Lifecycle exceptions are shown through MesBox instead of being rethrown, here
                // and in the other overrides.
                MesBox.ShowUnexpected(ex);
            }
        }
        private void Statusbar_Click(object sender, EventArgs e)
        {
            // Outside GNSS mode, HardwareControlActivity opens only when a TSControl exists, the
            // current screen is neither hardware activity, recorder mode is off and IsShowHardWare
            // is false. The flag is set before starting, so a later tap sees it set and opens
            // nothing.
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                if (GlobalData.TSControl != null && GetType() != typeof(HardwareControlActivity) && GetType() != typeof(HardwareControlBellerioActivity) &&
                    !TSControl.IsDataRecorderMode && !(Application as BaseApplication).IsShowHardWare)
                {
                    (Application as BaseApplication).IsShowHardWare = true;
                    StartActivityModule(typeof(HardwareControlActivity));
                }
            }
            else
            {
                // In GNSS mode the only checks are that a GNSSControl exists and that the current
                // screen is not already the GNSS hardware screen.
                if (GlobalData.GNSSControl != null && GetType() != typeof(HardwareControlGNSSActivity))
                {
                    StartActivityModule(typeof(HardwareControlGNSSActivity));
                }
            }
        }
        protected override void OnStart()
        {
            try
            {
                // Repeats the pointing done in OnCreate so that an activity coming back to the
                // front becomes the target of MesBox, the application and TSControl again; the
                // status bar also receives the current controls.
                MesBox.Activity = this;
                BaseApplication application = GlobalData;
                if (application != null)
                {
                    application.Activity = this;
                    if (application.TSControl != null)
                    {
                        application.TSControl.Activity = this;
                        MesBox.TSControl = application.TSControl;
                    }
                    StatusBar.TSControl = application.TSControl;
                    MesBox.TSControl = application.TSControl;
                    StatusBar.GNSSControl = application.GNSSControl;
                }

                // When a job database path is set, every screen except StartActivity writes that
                // path through JobReturnPrmIO, and StartActivity writes an empty name instead;
                // with no path nothing is written.
                string path = GlobalData.JobLogic.FullPathDB;
                if (!string.IsNullOrEmpty(path))
                {
                    if (GetType() != typeof(StartActivity))
                    {
                        JobReturnPrmIO.WriteJobName(path);
                    }
                    else
                    {
                        JobReturnPrmIO.WriteJobName(string.Empty);
                    }
                }
                base.OnStart();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnResume()
        {
            try
            {
                // Points the shared objects at this activity once more on resume, covering a
                // return from another activity that had taken them over.
                MesBox.Activity = this;
                BaseApplication application = GlobalData;
                if (application != null)
                {
                    application.Activity = this;
                    if (application.TSControl != null)
                    {
                        application.TSControl.Activity = this;
                    }
                    MesBox.TSControl = application.TSControl;
                }
                base.OnResume();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnDestroy()
        {
            try
            {
                // The first collection queues finalizers, WaitForPendingFinalizers runs them, and
                // the second collection reclaims what those finalizers released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            try
            {
                base.OnSaveInstanceState(outState);
                // Stores the current action bar title so OnCreate can put it back after
                // recreation.
                outState.PutString("title", SupportActionBar.Title);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override void OnBackPressed()
        {
            try
            {
                // The current fragment's BackKeyMode decides: Back closes the parent fragment when
                // there is one, otherwise the fragment itself; Finish ends the module through the
                // fragment; None and unknown values swallow the key. The default back behaviour
                // runs only when there is no current fragment.
                if (CurrentFragment != null)
                {
                    switch (CurrentFragment.BackKeyMode)
                    {
                        case BaseDependOnOSFragment.BackKeyType.Back:
                            if (CurrentFragment.ParentFragment != null)
                            {
                                CurrentFragment.ParentFragment.FinishFragment();
                            }
                            else
                            {
                                CurrentFragment.FinishFragment();
                            }
                            break;
                        case BaseDependOnOSFragment.BackKeyType.Finish:
                            CurrentFragment.FinishModule();
                            break;
                        case BaseDependOnOSFragment.BackKeyType.None:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries a fixed set of values between screens as an Android Parcelable. Each constructor
    /// resets every field through Initialize and then sets the one it is given.
    /// </summary>
    public class ParcelableData : Java.Lang.Object, Android.OS.IParcelable
    {
        #region 公開プロパティ
        /// <summary> bool型 </summary>
        public bool Bool { get; set; } = false;
        /// <summary> 文字型 </summary>
        public string String { get; set; } = string.Empty;
        /// <summary> int型 </summary>
        public int Int { get; set; } = 0;
        /// <summary> ID </summary>
        public int ID { get; set; } = 0;
        /// <summary> インデックス </summary>
        public int Index { get; set; } = -1;
        /// <summary> 座標ID </summary>
        public int CoordID { get; set; } = 0;
        /// <summary> 距離型 </summary>
        public ObveDex.Mobile.Common.Distance Distance { get; set; } = ObveDex.Mobile.Common.Distance.DataEmpty;
        /// <summary> 角度型 </summary>
        public Angle Angle { get; set; } = Angle.DataEmpty;
        /// <summary> 気圧型 </summary>
        public Pressure Pressure { get; set; } = Pressure.DataEmpty;
        /// <summary> 温度型 </summary>
        public Temperature Temperature { get; set; } = Temperature.DataEmpty;
        /// <summary> DataCenter </summary>
        private DataCenter DataCenter { get; set; }
        #endregion

        #region 公開インターフェイス
        /// <summary> 初期化処理 </summary>
        private void Initialize()
        {
            // Matches the property initializers: Index starts at -1, the other numbers at 0, the
            // measurements at their DataEmpty values.
            Bool = false;
            Distance = ObveDex.Mobile.Common.Distance.DataEmpty;
            Angle = Angle.DataEmpty;
            Pressure = Pressure.DataEmpty;
            Temperature = Temperature.DataEmpty;
            String = string.Empty;
            Int = 0;
            ID = 0;
            Index = -1;
            CoordID = 0;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData()
        {
            Initialize();
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(string value)
        {
            Initialize();
            String = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(ObveDex.Mobile.Common.Distance value)
        {
            Initialize();
            Distance = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(Angle value)
        {
            Initialize();
            Angle = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(Pressure value)
        {
            Initialize();
            Pressure = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(Temperature value)
        {
            Initialize();
            Temperature = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(int value)
        {
            Initialize();
            Int = value;
        }
        /// <summary> コンストラクタ </summary>
        public ParcelableData(bool value)
        {
            Initialize();
            Bool = value;
        }
        /// <summary>
        /// 0 tells Android the parcel holds no special objects such as file descriptors.
        /// </summary>
        public int DescribeContents()
        {
            return 0;
        }
        #endregion

        #region IParcelable実装
        /// <summary>
        /// Writes String, then Int, ID, Index and CoordID, then the flag as an int via
        /// Util.BoolToInt, then the four measurements as doubles. CreateFromParcel reads in exactly
        /// this order, so adding or moving a field means changing both together.
        /// </summary>
        public void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags)
        {
            dest.WriteString(String);
            dest.WriteInt(Int);
            dest.WriteInt(ID);
            dest.WriteInt(Index);
            dest.WriteInt(CoordID);
            int value = Util.BoolToInt(Bool);
            dest.WriteInt(value);
            dest.WriteDouble((double)Distance);
            dest.WriteDouble((double)Angle);
            dest.WriteDouble((double)Pressure);
            dest.WriteDouble((double)Temperature);
        }
        /// <summary>
        /// ExportField publishes the returned creator as the static CREATOR field that Android
        /// looks up when rebuilding a ParcelableData from a parcel.
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static Android.OS.IParcelableCreator GetCreator()
        {
            return new CardParcelableCreator();
        }
        private class CardParcelableCreator : Java.Lang.Object, Android.OS.IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Android.OS.Parcel source)
            {
                // Reads in the order WriteToParcel wrote; any mismatch would shift every later
                // value.
                string sourceString = source.ReadString();
                int sourceInt = source.ReadInt();
                int sourceID = source.ReadInt();
                int sourceIndex = source.ReadInt();
                int coordID = source.ReadInt();
                int value = source.ReadInt();
                double distance = source.ReadDouble();
                double angle = source.ReadDouble();
                double pressure = source.ReadDouble();
                double temperature = source.ReadDouble();
                ParcelableData data = new ParcelableData();
                data.String = sourceString;
                data.Int = sourceInt;
                data.ID = sourceID;
                data.Index = sourceIndex;
                data.CoordID = coordID;
                data.Bool = Util.IntToBool(value);
                // Explicit casts turn the doubles back into the measurement types, reversing the
                // casts in WriteToParcel.
                data.Distance = (Distance)distance;
                data.Angle = (Angle)angle;
                data.Pressure = (Pressure)pressure;
                data.Temperature = (Temperature)temperature;
                return data;
            }
            /// <summary>
            /// Returns an array of nulls of the requested size.
            /// </summary>
            public Java.Lang.Object[] NewArray(int size)
            {
                return new Java.Lang.Object[size];
            }
        }
        #endregion
    }
}
