using System.Threading.Tasks;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using System;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// The Tangent angle + distance method road setting view.
	/// </summary>
	public class RoadCenterLineInputBPAngleView : BaseRoadCenterLineInputView
	{
		/// <summary>
		/// Collection of Data and text display.
		/// </summary>
		private RoadCenterLineInputBPAngleView ()
		{

		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="ObveDex.Mobile.App.RoadCenterLineInputBPAngleView"/>
		/// class.
		/// </summary>
		/// <param name="dataCenter">Data center.</param>
		public RoadCenterLineInputBPAngleView (DataCenter dataCenter) : base (dataCenter)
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

			this.ViewCoordBP = new ViewSurveyCoordinate (dataCenter);
			this.ViewCoordBP.TextMain = Resources.RoadManagerRoad_StartPrimePoint;
			this.ViewCoordBP.Dimention = Dimention.Dimention_2D;
			this.ViewCoordBP.StackPath = StackTool.GetStackPath (dataCenter, "RoadCenterLine\\CoordBP");
			this.ViewList.Add (this.ViewCoordBP);

			this.ViewCumulativeDist = new ViewDistance ();
			this.ViewCumulativeDist.TextMain = Resources.CommonRoad_Cumulative;
			// The running distance may be negative, down to -99999.99.
			this.ViewCumulativeDist.Min = -99999.99;
			this.ViewCumulativeDist.Max = 999999.99;
			this.ViewCumulativeDist.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\CumulativeDist");
			this.ViewList.Add (this.ViewCumulativeDist);

			this.ViewAngle = new ViewAngle ();
			this.ViewAngle.TextMain = Resources.RoadManagerRoad_BPtoIPAngle;
			this.ViewAngle.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\BPIPAngle");
			this.ViewList.Add (this.ViewAngle);

			this.ViewDistance = new ViewDistance ();
			this.ViewDistance.TextMain = Resources.RoadManagerRoad_BPtoIPLength;
			// The length must be above zero; 0.001 is the smallest value accepted.
			this.ViewDistance.Min = 0.001;
			this.ViewDistance.Max = 9999.99;
			this.ViewDistance.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\IPLength");
			this.ViewList.Add (this.ViewDistance);

		}

		/// <summary>
		/// Gets or sets the <see cref="ObveDex.Mobile.DBManager.DbElementPnt"/> edit.
		/// </summary>
		/// <value>The coord edit.</value>
		private DbElementPnt ElementPnt { get; set; }

		/// <summary>
		/// Gets the view coordinate BP.
		/// </summary>
		/// <value>The view coordinate BP.</value>
		public ViewSurveyCoordinate ViewCoordBP { get; private set; }

		/// <summary>
		/// Gets the view cumulative distance.
		/// </summary>
		/// <value>The view cumulative dist.</value>
		public ViewDistance ViewCumulativeDist { get; private set; }

		/// <summary>
		/// Gets the view angle.
		/// </summary>
		/// <value>The view angle.</value>
		public ViewAngle ViewAngle { get; private set; }

		/// <summary>
		/// Gets the view distance.
		/// </summary>
		/// <value>The view distance.</value>
		public ViewDistance ViewDistance { get; private set; }

		/// <summary>
		/// Gets the view data.
		/// </summary>
		public override void OnGetViewData ()
		{
			RoadPointName roadPointName = new RoadPointName (this.DataCenter);
			// The start point text is parsed, and the running distance found in it replaces the
			// distance field.
			roadPointName.ToString (this.ViewCoordBP.TextData);
			this.ViewCumulativeDist.Item = roadPointName.CumulativeDist;
		}

		/// <summary>
		/// Raises the initialze view event.
		/// </summary>
		public override void OnInitialzeView ()
		{
			if (this.DataCenter != null) {
				List<DbGmElement> gmElementList = RoadPlanCenterLineGmElementData.GetGmElementList (this.DataCenter);
				DbElementPnt dbElementPnt = Util.Find (RoadPlanCenterLineElementData.GetElementPntList (this.DataCenter, gmElementList), 0);
				this.ElementPnt = null;
				// Bearing and length are cleared before loading, so a new alignment opens with
				// zero in both.
				this.ViewAngle.Item = 0;
				this.ViewDistance.Item = 0;

				if (dbElementPnt != null) {
					this.ElementPnt = dbElementPnt;
					this.ViewCoordBP.Item = CoordinateControl.ConvertToSurveyCoordinate (dbElementPnt);
					this.ViewCumulativeDist.Item = this.DataCenter.Horizontal.CumulativeDist;
					// The stored bearing and length belong to the alignment, not to the point, so
					// they are read from Horizontal.
					this.ViewAngle.Item = this.DataCenter.Horizontal.TangentAngle;
					this.ViewDistance.Item = this.DataCenter.Horizontal.LengthToIP;
				}
			}
		}

		/// <summary>
		/// Do the work.
		/// </summary>
		/// <returns>The do work.</returns>
		public override async Task<bool> OnDoWork ()
		{
			// The result is awaited because the recalculation here is asynchronous, unlike the
			// element method.
			bool rs = await DoWorkMain (this.DataCenter, this.ElementPnt, this.ViewCoordBP.Item,
				this.ViewCumulativeDist.Item, this.ViewAngle.Item, this.ViewDistance.Item);

			if (rs) {
				this.ViewCoordBP.WriteStack ();
				this.ViewCumulativeDist.WriteStack ();
				this.ViewDistance.WriteStack ();
				this.ViewAngle.WriteStack ();
			}

			return rs;
		}

		/// <summary>
		/// Do the work main.
		/// </summary>
		/// <returns><c>true</c>, if work main was done, <c>false</c> otherwise.</returns>
		/// <param name="dataCenter">Data center.</param>
		/// <param name="editElemPnt">Element point being edited.</param>
		/// <param name="coordBP">Start point coordinate.</param>
		/// <param name="cumulativeDist">Cumulative dist.</param>
		/// <param name="angle">Angle.</param>
		/// <param name="distance">Distance.</param>
		async static Task<bool> DoWorkMain (DataCenter dataCenter, DbElementPnt editElemPnt, SurveyCoordinate coordBP,
			Distance cumulativeDist, Angle angle, Distance distance)
		{
			CenterLineTool tool = new CenterLineTool (dataCenter);
			if (tool != null) {
				if (tool.CheckStartPoint (coordBP, cumulativeDist)) {
					if (tool.AddStartPoint (editElemPnt, coordBP, cumulativeDist, angle, distance)) {
						// Generated data is written to the database only after the recalculation
						// succeeds.
						if (await IPCalc.CalcCenterLine (tool)) {
							return IPCalc.CreateDataAddToDB (tool);
						}
					}
				}
			}

			return false;
		}
	}
}
