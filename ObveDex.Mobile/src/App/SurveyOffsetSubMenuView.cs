/*
 * Builds the offset-survey submenu with a line offset entry and a curve offset entry, each tagged
 * with a MenuItem value. OnInitialzeView fills ViewList in place.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyOffsetSubMenuView : BaseView
	{
		public SurveyOffsetSubMenuView ()
		{
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Survey_Offset;
        }
        /// <summary>
        /// The local refers to the same list object as ViewList, so the clear and the adds below
        /// act on ViewList itself.
        /// </summary>
        public override void OnInitialzeView()
		{
			List<BaseViewObject> menuItemList = ViewList;
			AddMenuItem(ref menuItemList);
		}
		public enum MenuItem
		{
			/// <summary>
			/// 直線補正入力
            /// </summary>
            LineOffset,
			/// <summary>
			/// 曲線補正入力
			/// </summary>
			CurveOffset
		}

		private static void AddMenuItem(ref List<BaseViewObject> list)
		{
		    // A null ViewList gets nothing. Both branches add the same two entries in the same
		    // order with the same labels; only the icons change with GNSS.
		    if (list == null) return;
		    list.Clear();
		    if (!ConnectInstrumnetStylePrmIO.IsGNSS)
		    {
                ListTool.AddMenuItem(Resource.Drawable.SurveyOffsetLine, Properties.Resources.SurveyOffsetSubMenu_Line, MenuItem.LineOffset, ref list);
                ListTool.AddMenuItem(Resource.Drawable.SurveyOffsetArc, Properties.Resources.SurveyOffsetSubMenu_Curve, MenuItem.CurveOffset, ref list);
            }
            else
            {
                ListTool.AddMenuItem(Resource.Drawable.SurveyOffsetLineGNSS, Properties.Resources.SurveyOffsetSubMenu_Line, MenuItem.LineOffset, ref list);
                ListTool.AddMenuItem(Resource.Drawable.SurveyOffsetArcGNSS, Properties.Resources.SurveyOffsetSubMenu_Curve, MenuItem.CurveOffset, ref list);
            }
        }
    }
}
