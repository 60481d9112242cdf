using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// The Element method road setting view.
	/// </summary>
	public class RoadCenterLineInputElementView : BaseRoadCenterLineInputView
	{
		/// <summary>
		/// Collection of Data and text display.
		/// </summary>
		private RoadCenterLineInputElementView ()
		{

		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="ObveDex.Mobile.App.RoadCenterLineInputElementView"/>
		/// class.
		/// </summary>
		/// <param name="dataCenter">Data center.</param>
		public RoadCenterLineInputElementView (DataCenter dataCenter) : base (dataCenter)
		{
			Initialize (dataCenter);
		}

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		/// <param name="dataCenter">Data center.</param>
		private void Initialize (DataCenter dataCenter)
		{
			this.ViewList = new List<BaseViewObject> ();
			this.ViewTitle = ViewHorizontalMethod.ToString (dataCenter);

			//Top view.
			this.ViewListTop = new List<BaseViewObject> ();
			ViewDetail viewPrePrimePoint = new ViewDetail ();
			viewPrePrimePoint.TextMain = Resources.RoadManagerRoad_PrePrimePoint;
			viewPrePrimePoint.TextMainWeight = 2f;
			viewPrePrimePoint.TextDataWeight = 3f;
			this.ViewListTop.Add (viewPrePrimePoint);

			this.ViewCoord = new ViewSurveyCoordinate (dataCenter);
			this.ViewCoord.TextMain = Resources.RoadManagerRoad_EndPrimePoint;
			this.ViewCoord.Dimention = Dimention.Dimention_2D;
			this.ViewCoord.StackPath = StackTool.GetStackPath (dataCenter, "RoadCenterLine\\CoordEP");
			this.ViewList.Add (this.ViewCoord);

			this.ViewLineElementType = new ViewLineElementType ();
			this.ViewLineElementType.TextMain = Resources.CommonDetail_InputMethod;
			this.ViewLineElementType.TextDataWeight = 1.5f;
			this.ViewList.Add (this.ViewLineElementType);

			this.ViewR1 = new ViewDistance ();
			this.ViewR1.TextMain = Resources.RoadManagerRoad_StartRadius;
			this.ViewR1.Min = 0;
			this.ViewR1.Max = 999999.99;
			this.ViewR1.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\Radius1");
			this.ViewList.Add (this.ViewR1);

			this.ViewA = new ViewDistance ();
			this.ViewA.TextMain = Resources.RoadManagerRoad_ClothoidParameter;
			this.ViewA.IsAddUnit = false;
			this.ViewA.Min = 0;
			this.ViewA.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\A1");
			this.ViewList.Add (this.ViewA);

			this.ViewR2 = new ViewDistance ();
			this.ViewR2.TextMain = Resources.RoadManagerRoad_EndRadius;
			this.ViewR2.Min = 0;
			this.ViewR2.Max = 999999.99;
			this.ViewR2.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\Radius2");
			this.ViewList.Add (this.ViewR2);

			// The handler is attached before the default type is set, so assigning Line here runs
			// it once and hides the radius and clothoid fields on first display.
			this.ViewLineElementType.SelectedChanged += typeSlectedChanged;
			this.ViewLineElementType.Item = CenterLineTool.InputElementType.Line;
		}

		/// <summary>
		/// Raises the item slected changed event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void typeSlectedChanged (object sender, EventArgs e)
		{
			// Only the fields the chosen type uses stay visible; hidden fields keep their values
			// and are still passed on to the check and save calls.
			switch (this.ViewLineElementType.Item) {
				case CenterLineTool.InputElementType.Line:
					this.ViewR1.Visible = false;
					this.ViewA.Visible = false;
					this.ViewR2.Visible = false;
					break;
				case CenterLineTool.InputElementType.CurveRight:
				case CenterLineTool.InputElementType.CurveLeft:
					// A curve has one radius, so the R1 field is relabelled as plain radius; the
					// clothoid branch sets the start-radius label back again.
					this.ViewR1.TextMain = Resources.CommonRoad_Radius;
					this.ViewR1.Visible = true;
					this.ViewA.Visible = false;
					this.ViewR2.Visible = false;
					break;
				case CenterLineTool.InputElementType.ClothoidRight:
				case CenterLineTool.InputElementType.ClothoidLeft:
					this.ViewR1.TextMain = Resources.RoadManagerRoad_StartRadius;
					this.ViewR1.Visible = true;
					this.ViewA.Visible = true;
					this.ViewR2.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="ObveDex.Mobile.DBManager.DbElementPnt"/> edit.
		/// </summary>
		/// <value>The coord edit.</value>
		private DbElementPnt CoordEdit { get; set; }

		/// <summary>
		/// Gets the view line element type.
		/// </summary>
		/// <value>The view line element type.</value>
		public ViewLineElementType ViewLineElementType { get; private set; }

		/// <summary>
		/// Gets the view coordinate.
		/// </summary>
		/// <value>The view coordinate.</value>
		public ViewSurveyCoordinate ViewCoord { get; private set; }

		/// <summary>
		/// Gets the view r1.
		/// </summary>
		/// <value>The view r1.</value>
		public ViewDistance ViewR1 { get; private set; }

		/// <summary>
		/// Gets the view a.
		/// </summary>
		/// <value>The view a.</value>
		public ViewDistance ViewA { get; private set; }

		/// <summary>
		/// Gets the view r2.
		/// </summary>
		/// <value>The view r2.</value>
		public ViewDistance ViewR2 { get; private set; }

		/// <summary>
		/// Raises the initialze view event.
		/// </summary>
		public override void OnInitialzeView ()
		{
			// The edit path runs only when an element ID is set and Index is -1; any other Index
			// means a new element is inserted at that position, and the fields start from zero.
			int id = this.ID;
			int index = this.Index;

			// Fields are reset first so that values from an element shown earlier do not carry
			// over when the lookup below finds nothing.
			this.ViewCoord.Item = new SurveyCoordinate ();
			this.ViewR1.Item = 0;
			this.ViewA.Item = 0;
			this.ViewR2.Item = 0;
			this.CoordEdit = null;

			//PrePrimePoint
			this.ViewListTop [0].TextData = GetPrePrimePoint (this.DataCenter, id);

			//Edit
			if (id > 0 && index == -1) {
				DbGmElement element = DbGmElement.SearchDB (this.DataCenter.DBConnection, id);
				if (element != null) {
					DbElementPnt dbElementPnt = DbElementPnt.SearchDB (this.DataCenter.DBConnection, element.EndPntID);
					this.ViewCoord.Item = CoordinateControl.ConvertToSurveyCoordinate (dbElementPnt);
					// The stored end point is kept so that saving updates this point rather than
					// adding a new one.
					this.CoordEdit = dbElementPnt;
					switch (element.LineType) {
						case LineElementType.StraightLine:
							this.ViewLineElementType.Item = CenterLineTool.InputElementType.Line;
							break;
						case LineElementType.CurveLine:
							this.ViewR1.Item = element.R1;
							// CW maps to the right-hand type and any other direction to the
							// left-hand type.
							this.ViewLineElementType.Item = (element.Direction == DirectionType.CW) ? 
								CenterLineTool.InputElementType.CurveRight : CenterLineTool.InputElementType.CurveLeft;
							break;
						case LineElementType.ClothoidCurveLine:
							this.ViewR1.Item = element.R1;
							// A is read through Value, so a clothoid row saved without a parameter
							// would fail here.
							this.ViewA.Item = element.A.Value;
							this.ViewR2.Item = element.R2;
							this.ViewLineElementType.Item = (element.Direction == DirectionType.CW) ? 
								CenterLineTool.InputElementType.ClothoidRight : CenterLineTool.InputElementType.ClothoidLeft;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the pre prime point.
		/// </summary>
		/// <returns>The pre prime point.</returns>
		/// <param name="dataCenter">Data center.</param>
		/// <param name="id">Identifier.</param>
		internal static string GetPrePrimePoint (DataCenter dataCenter, int id)
		{
			if (dataCenter != null) {
				// The preceding point is the end point of the element before this one. When ID is
				// 0 a new element goes after the last one, so the last element's end point is
				// shown.
				List<DbGmElement> gmElemList = DbGmElement.GetGmElementListFromDB (dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

				if (id == 0) {
					if (gmElemList != null) {
						return GetGmElemEndElemPointName (dataCenter, gmElemList, gmElemList.Count - 1);
					} else {
						return GetBeginPointName (dataCenter);
					}
				} else {
					if (gmElemList != null) {
						// FindIndex returns -1 when the ID is missing, so index - 1 becomes -2;
						// that lookup, like index 0 minus one, is expected to fall through to the
						// begin point.
						int index = gmElemList.FindIndex (input => input.GmElementID == id);
						if (Util.Find (gmElemList, (index - 1)) != null) {
							return GetGmElemEndElemPointName (dataCenter, gmElemList, index - 1);
						} else {
							return GetBeginPointName (dataCenter);
						}
					}
				}
			}
			// An empty string is returned when there is no data center, or when an ID is set but
			// no element list can be read.
			return string.Empty;
		}

		/// <summary>
		///		Geometric element endpoint name acquisition
		/// </summary>
		/// <param name="dataCenter">Data center.</param>
		/// <returns>The GM point name.</returns>
		static string GetGmElemEndElemPointName (DataCenter dataCenter, List<DbGmElement> gmElemList, int gmIndex)
		{
			if (dataCenter != null && gmElemList != null) {
				DbGmElement gmElement = Util.Find (gmElemList, gmIndex);
				if (gmElement != null) {
					DbElementPnt dbElementPnt = DbElementPnt.SearchDB (dataCenter.DBConnection, gmElement.EndPntID);
					if (dbElementPnt != null) {
						return dbElementPnt.PointCtrl.PointName;
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the begin point name.
		/// </summary>
		/// <returns>The begin point name.</returns>
		/// <param name="dataCenter">Data center.</param>
		static string GetBeginPointName (DataCenter dataCenter)
		{
			if (dataCenter != null) {
				List<DbElementPnt> elemPntList = DbElementPnt.GetElementPntListFromDB (dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
				if (elemPntList != null) {
					// The first stored point of the horizontal alignment is taken to be its begin
					// point.
					DbElementPnt dbElementPnt = Util.Find (elemPntList, 0);
					if (dbElementPnt != null) {
						return dbElementPnt.PointCtrl.PointName;
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Do the work.
		/// </summary>
		/// <returns>The do work.</returns>
		public override Task<bool> OnDoWork ()
		{
			bool rs = false;
			int index = this.Index;

			// Index -1 means add or edit; CoordEdit is null when adding and holds the stored end
			// point when editing.
			if (index == -1) {
				rs = DoWorkAddEditMain (this.DataCenter, this.CoordEdit, this.ViewLineElementType.Item,
					this.ViewCoord.Item, this.ViewR1.Item, this.ViewA.Item, this.ViewR2.Item);
			} else {
				rs = DoWorkInsertMain (this.DataCenter, this.ViewLineElementType.Item,
					this.ViewCoord.Item, this.ViewR1.Item, this.ViewA.Item, this.ViewR2.Item, index);
			}

			// Entered values are written to the input history only after a successful save, so
			// rejected input is never stored.
			if (rs) {
				this.ViewCoord.WriteStack ();
				this.ViewA.WriteStack ();
				this.ViewR1.WriteStack ();
				this.ViewR2.WriteStack ();
			}

			// The work runs synchronously; the result is wrapped in an already completed task to
			// fit the async override.
			var tcs = new TaskCompletionSource<bool> ();
			tcs.SetResult (rs);
			return tcs.Task;
		}

		/// <summary>
		/// Do the work main.
		/// </summary>
		/// <returns><c>true</c>, if work main was done, <c>false</c> otherwise.</returns>
		/// <param name="dataCenter">Data center.</param>
		/// <param name="elemPnt">Element point.</param>
		/// <param name="type">Type.</param>
		/// <param name="coord">Coordinate.</param>
		/// <param name="r1">R1.</param>
		/// <param name="a">Clothoid parameter.</param>
		/// <param name="r2">R2.</param>
		static bool DoWorkAddEditMain (DataCenter dataCenter, DbElementPnt elemPnt,
			                              CenterLineTool.InputElementType type, SurveyCoordinate coord, Distance r1,
			                              Distance a, Distance r2)
		{
			CenterLineTool tool = new CenterLineTool (dataCenter);
			if (tool != null) {
				// Validation runs first, so nothing is written when any input is rejected.
				if (tool.CheckElementAddData (elemPnt, type, coord, r1, a, r2)) {
					if (tool.AddElementData (elemPnt, type, coord, r1, a, r2)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Do the work insert main.
		/// </summary>
		/// <returns>The do work insert main.</returns>
		/// <param name="dataCenter">Data center.</param>
		/// <param name="type">Type.</param>
		/// <param name="coord">Coordinate.</param>
		/// <param name="r1">R1.</param>
		/// <param name="a">Clothoid parameter.</param>
		/// <param name="r2">R2.</param>
		/// <param name="index">Index.</param>
		static bool DoWorkInsertMain (DataCenter dataCenter, CenterLineTool.InputElementType type,
			                             SurveyCoordinate coord, Distance r1, Distance a, Distance r2, int index)
		{
			CenterLineTool tool = new CenterLineTool (dataCenter);
			if (tool != null) {
				// An insert always creates a new point, so no existing point is passed.
				if (tool.CheckElementAddData (null, type, coord, r1, a, r2)) {
					if (tool.InsertElementData (null, type, coord, r1, a, r2, index)) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the view data.
		/// </summary>
		public override void OnGetViewData ()
		{
		}
	}
}
