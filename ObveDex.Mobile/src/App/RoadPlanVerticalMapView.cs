/*
 * Map view of the vertical alignment. It draws through a VerticalCadControl and has one setting, a
 * display rate chosen from four fixed values. Each draw passes the DataCenter to the control and
 * keeps that control, so later rate changes can reach it. The selected rate is applied on the
 * first draw, and after that only when the selection changes. If the selection changes before any
 * draw, nothing is applied until the first draw picks up the current choice.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class RoadPlanVerticalMapView : BaseRoadPlanDetailMapView
    {
        public enum RateType
        {
            A, B, C, D
        }

        /// <summary>
        /// Set once the rate has been applied on the first draw, so later redraws do not reset the
        /// control's rate.
        /// </summary>
        private bool m_Flag = false;

        public RoadPlanVerticalMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, CadControl.Type.Vertical)
        {
            // Starts at RateType.C ("1:5", rate 500). The handler is attached after that starting
            // value is set.
            ViewDisplayRate = new View_DisplayRate();
            ViewDisplayRate.TextMain = Resources.RoadManagerVertical_VRate;
            ViewDisplayRate.Item = RateType.C;
            ViewDisplayRate.SelectedChanged += new EventHandler(viewDisplayRate_SelectedChanged);
            ViewList.Add(ViewDisplayRate);

            LayoutType = LayoutType.Setting;
        }

        /// <summary>
        /// Any exception is reported in a message box and not rethrown.
        /// </summary>
        private void viewDisplayRate_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                SetDisplayRate(sender as View_DisplayRate, VerticalCadControl);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Maps the selection to an integer, for example C → 500, and passes it to the control.
        /// Unknown values fall back to 100. Returns false without acting when there is no control
        /// yet.
        /// </summary>
        private static bool SetDisplayRate(View_DisplayRate input, VerticalCadControl verticalCadControl)
        {
            if (input != null && verticalCadControl != null)
            {
                int rate = 100;
                switch (input.Item)
                {
                case RateType.A: rate = 100; break;
                case RateType.B: rate = 200; break;
                case RateType.C: rate = 500; break;
                case RateType.D: rate = 1000; break;
                default: rate = 100; break;
                }
                verticalCadControl.SetDisplayRate(rate);
                return true;
            }
            return false;
        }

        private VerticalCadControl VerticalCadControl { get; set; }

        public View_DisplayRate ViewDisplayRate { get; set; }

        #region BaseView override method
        /// <summary>
        /// This view adds no rows of its own.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            return true;
        }

        /// <summary>
        /// Controls that are not VerticalCadControl are ignored.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            var verticalCadControl = cadcontrol as VerticalCadControl;
            if (verticalCadControl != null)
                DrawVertical(DataCenter, Index, ref verticalCadControl);
        }

        private bool DrawVertical(DataCenter dataCenter, int index, ref VerticalCadControl verticalCadControl)
        {
            if (dataCenter != null && verticalCadControl != null)
            {
                VerticalCadControl = verticalCadControl;
                verticalCadControl.SetupData(dataCenter);
                if (!m_Flag)
                {
                    SetDisplayRate(ViewDisplayRate, verticalCadControl);
                    m_Flag = true;
                }
                return true;
            }
            return false;
        }

        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        public override void OnDeleteLayer(CadControl cadControl)
        {
        }
        #endregion BaseView override method

        /// <summary>
        /// Selection row holding the four rate options. The label for each option comes from
        /// ToString(RateType), so B is shown as "1:2" and maps to rate 200 in SetDisplayRate.
        /// </summary>
        public class View_DisplayRate : ViewObject
        {
            public View_DisplayRate()
            {
                StackList.Add(GetSelectItemData(RateType.A));
                StackList.Add(GetSelectItemData(RateType.B));
                StackList.Add(GetSelectItemData(RateType.C));
                StackList.Add(GetSelectItemData(RateType.D));
                ViewControlType = ViewControlType.Select;
            }

            private static SelectItemData GetSelectItemData(RateType rateType)
            {
                return new SelectItemData(rateType, ToString(rateType));
            }

            /// <summary>
            /// The getter casts the stored selection data back to RateType. The setter stores the
            /// value together with its label.
            /// </summary>
            public RateType Item
            {
                get
                {
                    return (RateType)SelectItemData.Data;
                }
                set
                {
                    SetData(value, ToString(value));
                }
            }

            public override String ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Unknown values show as "1:1", matching the fallback rate of 100.
            /// </summary>
            private static String ToString(RateType rateType)
            {
                switch (rateType)
                {
                case RateType.A: return "1:1";
                case RateType.B: return "1:2";
                case RateType.C: return "1:5";
                case RateType.D: return "1:10";
                default: return "1:1";
                }
            }
        }
    }
}
