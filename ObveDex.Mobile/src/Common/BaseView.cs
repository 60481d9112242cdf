/*
 * Abstract base for a screen model. Subclasses fill a title, an optional top list and the main
 * list of view objects with their layouts, and implement OnInitialzeView. The base constructor
 * supplies a top-list background color and a fresh MapInfo.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ObveDex.Mobile.Common
{
	public abstract class BaseView
	{
        public string ViewTitle { get; protected set; }
        public List<BaseViewObject> ViewListTop { get; protected set; }
        public List<BaseViewObject> ViewList { get; protected set; }
		public int ViewListHeight { get; set; }

		/// <summary>
		/// Creates ViewList on first use so callers need not; a null collection still leaves an
		/// empty list in place.
		/// </summary>
		public void ViewListAddRange<T>(List<T> collection)
			where T : BaseViewObject
		{
			if (this.ViewList == null) {
				this.ViewList = new List<BaseViewObject>();
			}

			if (collection != null) {
                this.ViewList.AddRange(collection);
			}
	    }

        public LayoutType LayoutType { get; protected set; }
        public LayoutType LayoutTypeTop { get; protected set; }

        public Color ViewListTopBackColor { get; internal set; }

        public MapInfo MapInfo { get; set; }

		/// <summary>
		/// View Control Specific Model
		/// 
		/// 1. Easily return object to calling routine
		/// 2. Easily combine Menu and Select Ui display routine
		/// </summary>
        public virtual List<SelectItemData> PopupMenu { get; set; }

        public virtual List<SelectItemData> OptionMenuDatas { get; set; }

		public abstract void OnInitialzeView();

		public BaseView ()
		{
            this.ViewListTopBackColor = Color.FromArgb(0xdd, 0xdd, 0xdd);
            this.MapInfo=new MapInfo();
		}
	}
}
