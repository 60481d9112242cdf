/*
 * Builds the form for creating a new road, with three inputs: road name, pitch distance and
 * horizontal input method. OnInitialzeView fills the pitch and method from stored settings through
 * RoadSelectPrmIO, falling back to its DefaultValue members. Create checks the name, then asks
 * RoadManager to create the road. Only after a successful create does it store the chosen method
 * in the DataCenter and write both choices back, so they become the next defaults. Edit is a
 * separate static path that checks a renamed road against existing names before calling
 * RoadManager.Edit.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路の新規設定
    /// </summary>
    public class RoadSelectNewView : BaseView
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public RoadSelectNewView()
            : base()
        {
            // ViewList holds the three input objects in the order they are added below: name,
            // pitch, input method.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.RoadManagerCreate_Title;

            // 道路名
            ViewRoadName = new ViewString();
            ViewRoadName.TextMain = Properties.Resources.RoadManagerRoad_Name;
            ViewRoadName.TextData = string.Empty;
            ViewList.Add(ViewRoadName);

            ViewPitch = new ViewDistance();
            ViewPitch.TextMain = Properties.Resources.RoadManagerHorizontal_PitchIntervalSub;
            // The lower bound of 0.001 keeps a zero pitch out of the allowed range, and the upper
            // bound is 999.99.
            ViewPitch.Min = 0.001;
            ViewPitch.Max = 999.99;
            ViewList.Add(ViewPitch);

            // 入力方式
            ViewHorizontalMethod = new ViewHorizontalMethod();
            ViewHorizontalMethod.TextMain = Properties.Resources.CommonDetail_InputMethod;
            ViewList.Add(ViewHorizontalMethod);

        }

        /// <summary>Viewの文字列要素</summary>
        public ViewString ViewRoadName { get; set; }

        public ViewDistance ViewPitch { get; set; }

        public ViewHorizontalMethod ViewHorizontalMethod { get; set; }

        /// <summary>新規作成</summary>
        public bool Create(DataCenter dataCenter)
        {
            // An empty name is rejected here, before RoadManager is called, so no road is created
            // and nothing is written to settings.
            if (string.IsNullOrEmpty(ViewRoadName.Item))
            {
                MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_InputRoadName);
                return false;
            }

            var checkType = RoadManager.Create(dataCenter, ViewRoadName.Item, ViewPitch.Item, this.ViewHorizontalMethod.Item);
            switch (checkType)
            {
                // Exsit and Error are handled the same way: both show the same-name warning and
                // return false.
                case RoadManager.RoadNameCompareType.Exsit:
                case RoadManager.RoadNameCompareType.Error:
                    {
                        MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_SameRoadName);
                        return false;
                    }
                case RoadManager.RoadNameCompareType.Success:
                    {
                        // The method is stored and the settings are written only on success, so a
                        // failed attempt leaves the saved defaults unchanged.
                        dataCenter.Horizontal.Method = this.ViewHorizontalMethod.Item;

                        RoadSelectPrmIO prm = new RoadSelectPrmIO();
                        prm.Pitch = ViewPitch.Item;
                        prm.HorizontalMethod = ViewHorizontalMethod.Item;
                        prm.Write();
                        return true;
                    }
            }
            // Any other comparison result, such as SameName, returns false without a message.
            return false;
        }

        /// <summary>編集</summary>
        public static bool Edit(DataCenter dataCenter, DbAlignment alignment, string roadName)
        {
            // Only Success goes on to RoadManager.Edit. SameName returns true without calling it,
            // and every other result warns and returns false.
            switch (RoadManager.IsSamaRoad(dataCenter, alignment, roadName))
            {
                case RoadManager.RoadNameCompareType.Success:
                    break;
                case RoadManager.RoadNameCompareType.Exsit:
                    MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_SameRoadName);
                    return false;
                case RoadManager.RoadNameCompareType.SameName:
                    return true;
                case RoadManager.RoadNameCompareType.Error:
                    MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_SameRoadName);
                    return false;
                default:
                    MesBox.ShowWarning(Properties.Resources.RoadManagerMessage_SameRoadName);
                    return false;
            }

            return RoadManager.Edit(dataCenter, alignment, roadName);
        }

        /// <summary>
        /// Loads the last saved pitch and method into the inputs. Settings that were never written
        /// come back as DefaultValue, which is a pitch of 20 and IPCoord.
        /// </summary>
        public override void OnInitialzeView()
        {
            RoadSelectPrmIO prm = new RoadSelectPrmIO();
            prm.Read();

            // デフォルト
            ViewPitch.Item = prm.Pitch;
            ViewHorizontalMethod.Item = prm.HorizontalMethod;
        }
    }

    /// <summary>
    /// A select control offering four HorizontalMethod choices. Each item pairs the enum value with
    /// its localized text from ToString(HorizontalMethod).
    /// </summary>
    public class ViewHorizontalMethod : ViewObject
    {
        public ViewHorizontalMethod()
        {
            base.StackList.Add(GetSelectItemData(HorizontalMethod.IPCoord));
            base.StackList.Add(GetSelectItemData(HorizontalMethod.IPAngDist));
            base.StackList.Add(GetSelectItemData(HorizontalMethod.BearingDist));
            base.StackList.Add(GetSelectItemData(HorizontalMethod.Element));

            base.ViewControlType = ViewControlType.Select;
        }

        private static SelectItemData GetSelectItemData(HorizontalMethod type)
        {
            return new SelectItemData(type, ToString(type));
        }

        public HorizontalMethod Item
        {
            // The getter casts the selected item's data back to the enum. The setter selects by
            // value and passes the matching text.
            get { return (DBManager.HorizontalMethod)base.SelectItemData.Data; }
            set { SetData(value, ToString(value)); }
        }

        public override string ToString()
        {
            return base.SelectItemData.Text;
        }

        /// <summary>
        /// Any value not listed falls back to the IPCoord text, which matches the stored default.
        /// </summary>
        public static string ToString(HorizontalMethod type)
        {
            switch (type)
            {
                case HorizontalMethod.IPCoord:
                    return Properties.Resources.RoadManagerHorizontal_InputMethodIPCD;
                case HorizontalMethod.IPAngDist:
                    return Properties.Resources.RoadManagerHorizontal_InputMethodIPAD;
                case HorizontalMethod.BearingDist:
                    return Properties.Resources.RoadManagerHorizontal_InputMethodAngleDistance;
                case HorizontalMethod.Element:
                    return Properties.Resources.RoadManagerHorizontal_InputMethodElement;
            }
            return Properties.Resources.RoadManagerHorizontal_InputMethodIPCD;
        }

        /// <summary>
        /// Gives the display text of the method currently set on the DataCenter's horizontal
        /// alignment.
        /// </summary>
        public static string ToString(DataCenter dataCenter)
        {
            return ToString(dataCenter.Horizontal.Method);
        }
    }

    /// <summary>道路セレクトの設定キー</summary>
    class RoadSelectPrmIO {
        /// <summary>
        /// The settings key path and the two value names under it, used by both Read and Write.
        /// </summary>
        const string m_Key = @"Settings\RoadManagerCreate";
        const string m_PitchReg = "Pitch";
        const string m_HorizontalMethodReg = "HorizontalMethod";

        /// <summary>ピッチ</summary>
        public Distance Pitch { get; set; }

        /// <summary>入力方式</summary>
        public HorizontalMethod HorizontalMethod { get; set; }

        public void Read()
        {
            Pitch = RegistryMgr.GetValue<Distance>(m_Key, m_PitchReg, DefaultValue.Pitch);
            HorizontalMethod = RegistryMgr.GetValue<HorizontalMethod>(m_Key, m_HorizontalMethodReg, DefaultValue.HorizontalMethod);
        }
        /// <summary>
        /// Each SetValue call also receives the matching DefaultValue member.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<Distance>(m_Key, m_PitchReg, Pitch, DefaultValue.Pitch);
            RegistryMgr.SetValue<HorizontalMethod>(m_Key, m_HorizontalMethodReg, HorizontalMethod, DefaultValue.HorizontalMethod);
        }

        /// <summary>デフォルト値</summary>
        private class DefaultValue
        {
            /// <summary>
            /// The integer 20 is assigned to a Distance here.
            /// </summary>
            public static readonly Distance Pitch = 20;
            public static readonly HorizontalMethod HorizontalMethod = HorizontalMethod.IPCoord;
        }
    }
}
