/*
 * Handles the first step of the angle-distance calculation, where the user picks how the angle is
 * given and enters the reference points, and also stores all of the function's parameters.
 * CogoAngleDistancePrmIO reads and writes the angle way and the four offsets as named values under
 * one key through RegistryMgr, passing a default for each. Both views read the stored values
 * before writing them back, so each view keeps what the other one stored.
 * CogoAngleDistanceCoordView copies the chosen mode and points into the shared
 * CogoAngleDistanceLogic, shows or hides the second point as the mode changes, and checks the
 * points in DoWork. View_AngleWay is the two-choice selector for the mode.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static ObveDex.Mobile.Common.Calculation.BasicCalc2D;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// AngleDistance存储参数管理类
    /// </summary>
    internal class CogoAngleDistancePrmIO
    {
        /// <summary>
        /// These are the value names under RegKeyName; Read and Write use only these names, so
        /// values stored under any other name are never read.
        /// </summary>
        private const string RegAngleWay   = "AngleWay";
        private const string RegOffsetHA   = "OffsetHA";
        private const string RegOffsetdHA  = "OffsetdHA";
        private const string RegOffsetLength  = "OffsetLength";
        private const string RegOffsetdHeight = "OffsetdHeight";

        /// <summary>
        /// 角度方式
        /// </summary>
        public AngleWay AngleWay { set; get; }

        /// <summary>
        /// 预算偏移值（水平角）
        /// </summary>
        public Angle OffsetHA { set; get; }

        /// <summary>
        /// 预算偏移值（水平角差）
        /// </summary>
        public Angle OffsetdHA { set; get; }

        /// <summary>
        /// 预算偏移值（水平距离）
        /// </summary>
        public Distance OffsetLength { set; get; }

        /// <summary>
        /// 预算偏移值（高度）
        /// </summary>
        public Distance OffsetdHeight { set; get; }

        /// <summary>
        /// 读取所有存储值
        /// </summary>
        public void Read()
        {
            // Each read passes the matching DefaultValue entry together with the key and the name.
            AngleWay = RegistryMgr.GetValue(RegKeyName, RegAngleWay, DefaultValue.AngleWay);
            
            OffsetHA = RegistryMgr.GetValue(RegKeyName, RegOffsetHA, DefaultValue.OffsetHA);
            OffsetdHA = RegistryMgr.GetValue(RegKeyName, RegOffsetdHA, DefaultValue.OffsetdHA);

            OffsetLength = RegistryMgr.GetValue(RegKeyName, RegOffsetLength, DefaultValue.OffsetLength);
            OffsetdHeight = RegistryMgr.GetValue(RegKeyName, RegOffsetdHeight, DefaultValue.OffsetdHeight);
        }

        /// <summary>
        /// 写入所有存储值
        /// </summary>
        public void Write()
        {
            // All five values are written on every call, so callers Read first to make the values
            // they do not touch go back exactly as they were stored.
            RegistryMgr.SetValue(RegKeyName, RegAngleWay, AngleWay, DefaultValue.AngleWay);
            
            RegistryMgr.SetValue(RegKeyName, RegOffsetHA, OffsetHA, DefaultValue.OffsetHA);
            RegistryMgr.SetValue(RegKeyName, RegOffsetdHA, OffsetdHA, DefaultValue.OffsetdHA);

            RegistryMgr.SetValue(RegKeyName, RegOffsetLength, OffsetLength, DefaultValue.OffsetLength);
            RegistryMgr.SetValue(RegKeyName, RegOffsetdHeight, OffsetdHeight, DefaultValue.OffsetdHeight);
        }

        /// <summary>
        /// All five values share this single key.
        /// </summary>
        private static string RegKeyName
        {
            get { return @"App\CogoAngleDistance"; }
        }

        /// <summary>
        /// 默认值类
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Defaults are HA mode, zero angles, a distance of 5 and an empty height difference,
            /// so the height field starts blank.
            /// </summary>
            public static readonly AngleWay AngleWay = AngleWay.HA;
            public static readonly Angle OffsetHA = 0;
            public static readonly Angle OffsetdHA = 0;
            public static readonly Distance OffsetLength = 5;
            public static readonly Distance OffsetdHeight = Distance.DataEmpty;
        }
    }

    /// <summary>
    /// Angle - Distance - From 的视图类
    /// </summary>
    public class CogoAngleDistanceCoordView : BaseReferencePositionView
    {
        /// <summary>
        /// 计算角度距离功能的数据类
        /// </summary>
        private CogoAngleDistanceLogic Data { get;  set; }

        /// <summary>
        /// 在各参数界面共享一个数据类
        /// </summary>
        /// <param name="data"> 计算角度距离功能的数据类 </param>
        public CogoAngleDistanceCoordView(CogoAngleDistanceLogic data)
        {
            // data must not be null, because its DataCenter is read right away and a null data
            // would throw a NullReferenceException.
            Data = data;
            Initialize(data.DataCenter);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="dataCenter"> </param>
        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.MainMenu_Cogo_AngDist;
            LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;

            /////////////////////////////////////// 测点偏移方式

            ViewAngleWay = new View_AngleWay();
            // The mode selector is added first, so it sits above the two point fields.
            ViewAngleWay.TextMain = Properties.Resources.CogoAngDist_WayCalcCoord;
            
            ViewList.Add(ViewAngleWay);   

            /////////////////////////////////////// 端点1

            ViewCoordP1 = new ViewSurveyCoordinate(dataCenter);
            // P1 gets no label here; angleWay_CreateControl gives it one that matches the mode.
            ViewCoordP1.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP1");

            ViewList.Add(ViewCoordP1);

            /////////////////////////////////////// 端点2

            ViewCoordP2 = new ViewSurveyCoordinate(dataCenter);
            // P2's label is fixed with the number 2; only its visibility changes with the mode.
            ViewCoordP2.TextMain = string.Format(Properties.Resources.CogoInterSection_End_PX, 2);
            ViewCoordP2.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP2");

            ViewList.Add(ViewCoordP2);
        }

        /// <summary>
        /// 设置事件
        /// </summary>
        public void SetEvent()
        {
            // The labels and P2's visibility are brought in line with the current selection before
            // the handler is attached. Each call adds one more handler, so calls should be paired
            // with UnSetEvent to keep the handler from running twice.
            if (ViewAngleWay != null)
            {
                angleWay_CreateControl();
                ViewAngleWay.SelectedChanged += angleWay_SelectedChanged;
            }
        }

        /// <summary>
        /// 解除事件
        /// </summary>
        public void UnSetEvent()
        {
            if (ViewAngleWay != null)
            {
                ViewAngleWay.SelectedChanged -= angleWay_SelectedChanged;
            }
        }

        /// <summary>
        /// 选中项更改事件
        /// </summary>
        private void angleWay_SelectedChanged(object sender, EventArgs e)
        {
            // An exception is shown through MesBox.ShowUnexpected instead of leaving the event
            // handler.
            try
            {
                angleWay_CreateControl();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 选中项的值改变时更改控制显示
        /// </summary>
        private void angleWay_CreateControl()
        {
            // An AngleWay other than HA or dHA, such as the -1 that Item returns for a selection
            // that is not an AngleWay, leaves labels and visibility unchanged.
            switch (ViewAngleWay.Item)
            {
                case AngleWay.HA:
                    ViewCoordP1.TextMain = string.Format(Properties.Resources.CogoInterSection_Vertex_Coord_X, 1);
                    ViewCoordP2.Visible = false;
                    break;
                case AngleWay.dHA:
                    ViewCoordP1.TextMain = string.Format(Properties.Resources.CogoInterSection_Start_PX, 1);
                    ViewCoordP2.Visible = true;
                    break;
            }
        }

        /// <summary> 方式选择项 </summary>
        public View_AngleWay ViewAngleWay { get; private set; }

        /// <summary> 端点1坐标项 </summary>
        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }

        /// <summary> 端点2坐标项 </summary>
        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }

        /// <summary>
        /// 视图的业务处理
        /// </summary>
        /// <returns> </returns>
        public bool DoWork()
        {
            CogoAngleDistanceLogic data = Data;

            // The mode and points are saved to storage before the check, so they are kept even
            // when the check fails.
            GetViewData(ref data);

            bool result = CheckInputData(data);

            if (result)
            {
                // Both stacks are written after a successful check, including P2 in HA mode, where
                // P2 is hidden.
                ViewCoordP1.WriteStack();
                ViewCoordP2.WriteStack();
            }

            return result;
        }

        /// <summary>
        /// 从视图获取值
        /// </summary>
        /// <param name="data">  </param>
        private void GetViewData(ref CogoAngleDistanceLogic data)
        {
            // Reading first keeps the stored offsets, which this view does not edit, intact when
            // Write runs below.
            CogoAngleDistancePrmIO ioClass = new CogoAngleDistancePrmIO();
            ioClass.Read();

            if (data != null)
            {
                AngleWay angleWay = ViewAngleWay.Item;
                
                // For an AngleWay outside these two cases, data and the stored mode stay as they
                // were, but the values read are still written back.
                switch (angleWay)
                {

                    // In HA mode only P1 is copied, and any earlier P2 in data is left as it was.
                    case ObveDex.Mobile.App.AngleWay.HA:
                        ioClass.AngleWay = data.AngleWay = ViewAngleWay.Item;
                        data.CoordP1.Copy(ViewCoordP1.Item);
                        break;
                    case ObveDex.Mobile.App.AngleWay.dHA:
                        ioClass.AngleWay = data.AngleWay = ViewAngleWay.Item;
                        data.CoordP1.Copy(ViewCoordP1.Item);
                        data.CoordP2.Copy(ViewCoordP2.Item);
                        break;
                }

                ioClass.Write();
            }
        }

        /// <summary>
        /// 坐标数据校验
        /// </summary>
        /// <param name="data">  </param>
        /// <returns>  </returns>
        private static bool CheckInputData(CogoAngleDistanceLogic data)
        {
            // Null data fails the check; HA needs a selected P1, dHA needs P1 and P2 both selected
            // and not equal, and any other mode passes.
            if (data != null)
            {
                switch (data.AngleWay)
                {
                    case ObveDex.Mobile.App.AngleWay.HA:
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                        {
                            return false;
                        }
                        break;
                    case ObveDex.Mobile.App.AngleWay.dHA:
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                        {
                            return false;
                        }
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP2))
                        {
                            return false;
                        }
                        if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2))
                        {
                            return false;
                        }
                        break;
                }

                return true;
            }
            return false;
        }

        #region 初始化处理

        /// <summary>
        /// 初始化视图显示值 
        /// </summary>
        public override void OnInitialzeView()
        {
            CogoAngleDistancePrmIO ioClass = new CogoAngleDistancePrmIO();
            ioClass.Read();

            CogoAngleDistanceLogic data = Data;
            if (data != null)
            {
                // Only points already entered in data are pushed to the view, so an empty point
                // does not replace the view's remembered coordinates.
                if (!data.CoordP1.IsEmpty())
                {
                    ViewCoordP1.Item = data.CoordP1;
                }

                if (!data.CoordP2.IsEmpty())
                {
                    ViewCoordP2.Item = data.CoordP2;
                }

                // The mode comes from storage and is set after the points, both in the shared data
                // and in the selector.
                ViewAngleWay.Item = data.AngleWay = ioClass.AngleWay;
            }
        }

        /// <summary>
        /// 获取视图显示值
        /// </summary>
        public override void OnGetViewData()
        {
            // Copies the view into the data and into storage without the check that DoWork runs.
            CogoAngleDistanceLogic data = Data;
            GetViewData(ref data);
        }

        #endregion

        #region 视图列表内部类

        /// <summary>
        /// 角度方式视图准备类
        /// </summary>
        public class View_AngleWay : ViewObject
        {
            /// <summary>
            /// 单选组初始化处理
            /// </summary>
            public View_AngleWay()
            {
                // The selector offers HA and dHA, each shown with its resource text.
                ViewControlType = ViewControlType.Select;
                StackList.Add(new SelectItemData(AngleWay.HA, ToString(AngleWay.HA)      ));
                StackList.Add(new SelectItemData(AngleWay.dHA, ToString(AngleWay.dHA)));
            }

            /// <summary>
            /// 单选组重写值类型
            /// </summary>
            public new AngleWay Item
            {
                set
                {
                    // The display text is derived from the value, so the two always agree.
                    SetData(value, ToString(value));
                }
                get
                {
                    // When the selected data is not an AngleWay, -1 is returned, which matches
                    // neither HA nor dHA, so switches on it take no case.
                    if (SelectItemData.Data.GetType() == typeof(AngleWay))
                    {
                        return (AngleWay)SelectItemData.Data;
                    }

                    return (AngleWay)(-1);
                }
            }

            /// <summary>
            /// 值变化时，存储修改后的值
            /// </summary>
            /// <typeparam name="T">  </typeparam>
            /// <param name="item">  </param>
            protected override void OnStackListAdd<T>(T item)
            {
                // Null items are skipped; any other item is cast to AngleWay and added with its
                // display text.
                object data = item;
                if (data != null)
                {
                    AngleWay angleWay = (AngleWay)data;
                    SelectItemData newItem = new SelectItemData(data,
                        ToString(angleWay));
                    StackList.Add(newItem);
                }
            }

            /// <summary>
            /// 获取选择文字
            /// </summary>
            /// <returns>  </returns>
            public override string ToString()
            {
                // Overrides object.ToString with the selected entry's text; the static overload
                // below takes an AngleWay instead.
                return SelectItemData.Text;
            }

            /// <summary>
            /// Maps a mode to its resource text; any other value gives an empty string.
            /// </summary>
            private static string ToString(AngleWay type)
            {
                switch(type)
                {

                    case ObveDex.Mobile.App.AngleWay.HA:
                        return Properties.Resources.CogoAngDist_WayCalcCoord_HA;
                    case ObveDex.Mobile.App.AngleWay.dHA:
                        return Properties.Resources.CogoAngDist_WayCalcCoord_dHA;
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion
    }
}
