/*
 * Builds the settings screen shown before measuring cross-section width points: the section name
 * on top, then selectors for point type, direction and measure way, and a stake height field.
 * OnInitialzeView fills the selectors from the stored settings and the loaded XSecWidthData, and
 * OnGetViewData writes the user's choices back to both the data object and the stored settings.
 * Each nested view class wraps a select control whose items carry an enum value and its resource
 * text. Picking a turning point is checked against the data at once and reverted when no more can
 * be created.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	public class BaseSurveyXSectionWidthPointTypeView : BaseReferencePositionView
	{
		public BaseSurveyXSectionWidthPointTypeView(XSecWidthData xSecData)
		{
			XSecData = xSecData;
            Initialize();
		}

		private void Initialize()
		{
			// The name row goes into ViewListTop and the four editable rows go into ViewList, in
			// the order they are added.
			ViewList = new List<BaseViewObject>();
			ViewTitle = Resources.SurveyXSectionWidth_MeasureSettings;
			LayoutType = LayoutType.Normal;
			ViewListTop = new List<BaseViewObject>();

			ViewXSectionName = new ViewDetail();
			ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;
			ViewListTop.Add(ViewXSectionName);

			ViewPointType = new View_PointType();
			ViewPointType.TextMain = Resources.SurveyXSectionWidth_PointType;
			ViewPointType.SelectedChanged += new EventHandler(pointType_SelectedChanged);
			ViewList.Add(ViewPointType);

			ViewDirection = new View_Direction();
			ViewDirection.TextMain = Resources.SurveyXSectionWidth_Direction;
			ViewList.Add(ViewDirection);

			ViewMeasureWay = new View_MeasureWay();
			ViewMeasureWay.TextMain = Resources.CommonDetail_MeasureWay;
			ViewList.Add(ViewMeasureWay);

			ViewStakeHeight = new ViewDistance();
			ViewStakeHeight.TextMain = Resources.DataEditXSecWidth_DetailStakeHeight2;
			// Stake height is limited to -9.99 through 99.99, and the field may be left empty.
			ViewStakeHeight.Min = (Distance)(-9.99);
			ViewStakeHeight.Max = (Distance)99.99;
			ViewStakeHeight.AcceptEmpty = true;
			ViewList.Add(ViewStakeHeight);
		}

		private void pointType_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				// Choosing a turning point asks XSecData.CreateTPNumber for a new number. When it
				// returns false, a warning is shown and the selection goes back to the first list
				// item, which is Regular because the constructor adds it first. Any exception is
				// reported rather than thrown out of the event.
				if (ViewPointType.Item == XSectionPointType.TurningPoint && !XSecData.CreateTPNumber())
				{
					MesBox.ShowWarning(Resources.SurveyXSectionWidthMessage_NoMoreCreateTP);
					ViewPointType.SelectFirstStackList();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public Common.ViewDetail ViewXSectionName { get; private set; }
		public View_PointType ViewPointType { get; private set; }
		public View_Direction ViewDirection { get; private set; }
		public ViewDistance ViewStakeHeight { get; private set; }
        public View_MeasureWay ViewMeasureWay { get; set; }

		protected XSecWidthData XSecData { get; set; }

		public override void OnInitialzeView()
		{
			ViewXSectionName.TextData = XSecData.XMeasurePnts.Name;
			// AddCenterPointType must run before InitializeView, because InitializeView restores a
			// stored point type only if the list contains it; a stored Center with no added Center
			// item falls back to Regular.
			AddCenterPointType();
			InitializeView();
		}
		private void AddCenterPointType()
		{
			XSectionBSPoint xBSPos = XSecData.XSectionBSPoint;
			// A Center option is offered only when the backsight point isn't the center and the
			// calculated center isn't already among the measured points; with a Center backsight
			// nothing is added.
			if (xBSPos != XSectionBSPoint.Center)
			{
				var calc = new XSecWidthCalc(XSecData.DataCenter);
				XMeasurePnt center = calc.FindCenter(XSecData.XMeasurePnts);
				if (!XSecWidthCalc.IsExistCenter(XSecData.XMeasurePnts, center))
				{
					ViewPointType.AddSelectItemCenter();
				}
			}
		}
		private void InitializeView()
		{
			var prm = new BaseSurveyXSectionWidthPointTypePrmIO();
			prm.Read();

			// For example, a stored TurningPoint is found and kept, while a stored Center is
			// replaced by Regular when no Center item was added.
			SelectItemData find = ViewPointType.StackList.Find(input => (XSectionPointType)input.Data == prm.XSectionPointType);
			ViewPointType.Item = (find != null ? prm.XSectionPointType : XSectionPointType.Regular);

			// The direction items depend on the instrument position: InitializeStackList rebuilds
			// the list and selects its first item, and then the stored side picks the matching
			// item.
			if (ViewDirection.Visible)
			{
				ViewDirection.InitializeStackList(XSecData.InstrumentPosition);
				// Only the left or right side of the stored value is kept. With the instrument on
				// the left, a stored BSLeft becomes InstrumentLeft; with any other position, a
				// stored InstrumentLeft becomes BSLeft. A value outside the four cases leaves the
				// first item selected.
				switch (prm.Direction)
				{
					case Direction.BSLeft:
					case Direction.InstrumentLeft:
						ViewDirection.Item = (XSecData.InstrumentPosition == InstrumentPosition.Left ? Direction.InstrumentLeft : Direction.BSLeft);
						break;

					case Direction.BSRight:
					case Direction.InstrumentRight:
						ViewDirection.Item = (XSecData.InstrumentPosition == InstrumentPosition.Left ? Direction.InstrumentRight : Direction.BSRight);
						break;
				}
			}

			if (ViewMeasureWay.Visible)
			{
				ViewMeasureWay.Item = prm.XSectionMeasureWay;
			}
		}

		public override void OnGetViewData()
		{
			// A property can't be passed by ref, so the reference is copied into a local first.
			XSecWidthData dat = XSecData; //props not accept as ref
			GetViewData(ref dat);
		}
		protected void GetViewData(ref XSecWidthData data)
		{
			// The settings are read first so that any value this method doesn't set keeps its
			// stored value when Write runs.
			var prm = new BaseSurveyXSectionWidthPointTypePrmIO();
			prm.Read();

			if (data != null)
			{
				// A single chained assignment sets the point type on both the data object and the
				// stored settings.
				prm.XSectionPointType = data.XSectionPointType = ViewPointType.Item;
				data.HeightStake = ViewStakeHeight.Item;
				if (ViewDirection.Visible)
				{
					prm.Direction = ViewDirection.Item;
					// Both left-side choices map to First_Left and both right-side choices map to
					// First_Right, whatever the instrument position.
					switch (ViewDirection.Item)
					{
						case Direction.BSLeft:
						case Direction.InstrumentLeft:
							data.LeftSideFirst = XSecWidthCalc.RightLeft.First_Left;
							break;

						case Direction.BSRight:
						case Direction.InstrumentRight:
							data.LeftSideFirst = XSecWidthCalc.RightLeft.First_Right;
							break;
					}
				}

				if (ViewMeasureWay.Visible)
					data.XSectionMeasureWay = ViewMeasureWay.Item;

				// Write is reached only when data is not null; with null data nothing is stored.
				prm.Write();
			}
		}
		/// <summary>
		/// The values are BSRight 0, BSLeft 1, InstrumentRight 2 and InstrumentLeft 3. BackRight is
		/// a second name for 0, so a switch can't list it beside BSRight.
		/// </summary>
		public enum Direction
		{
			BSRight,
			BSLeft,
			InstrumentRight,
			InstrumentLeft,
			BackRight = BSRight,
		}

		#region View_PointType Class
		/// <summary>
		/// A select control for the point type, pre-filled with Regular, Continue and TurningPoint
		/// in that order; Center enters the list only through AddSelectItemCenter.
		/// </summary>
		public class View_PointType : ViewObject
		{
			public View_PointType()
			{
                ViewControlType = ViewControlType.Select;

                StackList.Add(GetSelectItemData(XSectionPointType.Regular));
                StackList.Add(GetSelectItemData(XSectionPointType.Continue));
                StackList.Add(GetSelectItemData(XSectionPointType.TurningPoint));
            }

			private static SelectItemData GetSelectItemData(XSectionPointType type)
			{
				return new SelectItemData(type, ToString(type));
			}

			public XSectionPointType Item
			{
				get
				{
					// Returns Error when the selected item's data is of another type.
					if (SelectItemData.Data.GetType() == typeof(XSectionPointType))
					{
						return (XSectionPointType)SelectItemData.Data;
					}
					return XSectionPointType.Error;
				}
				set
				{
                    SetData(value, ToString(value));
				}
			}
            /// <summary>
            /// Items added through the generic path are wrapped with their resource text; a null
            /// item is skipped.
            /// </summary>
            protected override void OnStackListAdd<T>(T item)
            {
                object dat = item;
                if (dat != null)
                {
                    var type = (XSectionPointType)dat;
                    var data = new SelectItemData(dat, ToString(type));

                    StackList.Add(data);
                }
            }

			public override string ToString()
			{
				return SelectItemData.Text;
			}
			/// <summary>
			/// A type with no case, such as Error, gets an empty string.
			/// </summary>
			private static string ToString(XSectionPointType type)
			{
				switch (type)
				{
					case XSectionPointType.Regular:
						return (Resources.SurveyXSectionWidth_PointTypeRegular);
					case XSectionPointType.TurningPoint:
						return (Resources.SurveyXSectionWidth_PointTypeTurningPoint);
					case XSectionPointType.Continue:
						return (Resources.SurveyXSectionWidth_PointTypeContinious);
					case XSectionPointType.Center:
						return (Resources.SurveyXSectionWidth_PointTypeCenter);
					default:
						return string.Empty;
				}
			}

			/// <summary>
			/// Center is added at most once; repeated calls leave the list unchanged.
			/// </summary>
			public void AddSelectItemCenter()
			{
                if (StackList != null)
                {
                    SelectItemData find = StackList.Find(input => (XSectionPointType)input.Data == XSectionPointType.Center);
                    if (find == null)
                    {
                        StackList.Add(GetSelectItemData(XSectionPointType.Center));
                    }
                }
            }
		}
		#endregion

		#region View_Direction Class
		/// <summary>
		/// A select control for the direction; it starts empty and gets its two items from
		/// InitializeStackList.
		/// </summary>
		public class View_Direction : ViewObject
		{
			public View_Direction()
			{
				ViewControlType = ViewControlType.Select;
			}

			private static SelectItemData GetSelectItemData(Direction type)
			{
				return new SelectItemData(type, ToString(type));
			}

			public Direction Item
			{
				get
				{
					if (SelectItemData.Data.GetType() == typeof(Direction))
					{
						return (Direction)SelectItemData.Data;
					}
					// -1 is not a named Direction, so callers get an out-of-range value when the
					// selected data is of another type.
					return (Direction)(-1);
				}
				set
				{
                    SetData(value, ToString(value));
				}
			}

			public void InitializeStackList(InstrumentPosition position)
			{
                // The list is cleared first so that repeated calls don't stack items. Position
                // Other gets the backsight pair, and any other position gets the instrument pair.
                StackList.Clear();
			
                if (position == InstrumentPosition.Other)
				{
                    StackList.Add(GetSelectItemData(Direction.BSRight));	// BSRight,
                    StackList.Add(GetSelectItemData(Direction.BSLeft));		// BSLeft,
				}
				else
				{
                    StackList.Add(GetSelectItemData(Direction.InstrumentRight));	// InstrumentRight,
                    StackList.Add(GetSelectItemData(Direction.InstrumentLeft));		// InstrumentLeft,
				}
				SelectFirstStackList();
			}
            protected override void OnStackListAdd<T>(T item)
            {
                object dat = item;
                if (dat != null)
                {
                    var type = (Direction)dat;
                    var data = new SelectItemData(dat, ToString(type));

                    StackList.Add(data);
                }
            }

			public override string ToString()
			{
				return SelectItemData.Text;
			}
			private static string ToString(Direction type)
			{
				switch (type)
				{
					case Direction.BSRight:
						return Resources.SurveyXSectionWidth_DirectionBSRight;
					case Direction.BSLeft:
						return Resources.SurveyXSectionWidth_DirectionBSLeft;
					case Direction.InstrumentRight:
						return Resources.SurveyXSectionWidth_DirectionInstrumentRight;
					case Direction.InstrumentLeft:
						return Resources.SurveyXSectionWidth_DirectionInstrumentLeft;
					default:
						return string.Empty;
				}
			}
		}
		#endregion

        #region View_MeasureWay Class
        /// <summary>
        /// A select control for the measure way, pre-filled with Normal and Continiuos.
        /// </summary>
        public class View_MeasureWay : ViewObject
        {
            public View_MeasureWay()
            {
                ViewControlType = ViewControlType.Select;

                StackList.Add(GetSelectItemData(XSectionMeasureWay.Normal));
                StackList.Add(GetSelectItemData(XSectionMeasureWay.Continiuos));
            }

            private static SelectItemData GetSelectItemData(XSectionMeasureWay type)
            {
                return new SelectItemData(type, ToString(type));
            }

            public XSectionMeasureWay Item
            {
                get
                {
                    if (SelectItemData.Data.GetType() == typeof(XSectionMeasureWay))
                    {
                        return (XSectionMeasureWay)SelectItemData.Data;
                    }
                    return XSectionMeasureWay.Error;
                }
                set
                {
                    SetData(value, ToString(value));
                }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }
            private static string ToString(XSectionMeasureWay type)
            {
                // Only Continiuos has its own text; Normal and every other value, including Error,
                // fall through to the Normal text.
                switch (type)
                {
                    case XSectionMeasureWay.Normal:
                        break;

                    case XSectionMeasureWay.Continiuos:
                        return Resources.CommonDetail_MeasureWayContinious;
                }
                return Resources.CommonDetail_MeasureWayNormal;
            }
        }
        #endregion
    }
}
