using System.Threading.Tasks;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// The Tangent element method road setting view.
	/// </summary>
	public class RoadCenterLineInputBPElemView : BaseRoadCenterLineInputView
	{
		/// <summary>
		/// Collection of Data and text display.
		/// </summary>
		private RoadCenterLineInputBPElemView ()
		{
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="ObveDex.Mobile.App.RoadCenterLineInputBPElemView"/>
		/// class.
		/// </summary>
		/// <param name="dataCenter">Data center.</param>
		public RoadCenterLineInputBPElemView (DataCenter dataCenter) : base (dataCenter)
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
			// The running distance may be negative, down to -99999.99, so the start point can
			// carry a chainage below zero.
			this.ViewCumulativeDist.Min = -99999.99;
			this.ViewCumulativeDist.Max = 999999.99;
			this.ViewCumulativeDist.StackPath = StackTool.GetStackPath (null, "RoadCenterLine\\CumulativeDist");
			this.ViewList.Add (this.ViewCumulativeDist);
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
		/// Gets the view data.
		/// </summary>
		public override void OnGetViewData ()
		{
			RoadPointName roadPointName = new RoadPointName (this.DataCenter);
			// The text entered for the start point is parsed by RoadPointName, and the running
			// distance found in it replaces the distance field.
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
				// The first element point is the stored start point; when there is none,
				// ElementPnt stays null and saving adds a new start point.
				DbElementPnt dbElementPnt = Util.Find (RoadPlanCenterLineElementData.GetElementPntList (this.DataCenter, gmElementList), 0);
				this.ElementPnt = null;
				if (dbElementPnt != null) {
					this.ElementPnt = dbElementPnt;
					this.ViewCoordBP.Item = CoordinateControl.ConvertToSurveyCoordinate (dbElementPnt);
					this.ViewCumulativeDist.Item = this.DataCenter.Horizontal.CumulativeDist;
				}
			}
		}

		/// <summary>
		/// Do the work.
		/// </summary>
		/// <returns>The do work.</returns>
		public override Task<bool> OnDoWork ()
		{
			bool rs = DoWorkMain (this.DataCenter, this.ElementPnt, this.ViewCoordBP.Item, this.ViewCumulativeDist.Item);

			if (rs) {
				this.ViewCoordBP.WriteStack ();
				this.ViewCumulativeDist.WriteStack ();
			}

			var tcs = new TaskCompletionSource<bool> ();
			tcs.SetResult (rs);
			return tcs.Task;
		}

		/// <summary>
		/// Do the work main.
		/// </summary>
		/// <returns><c>true</c>, if work main was done, <c>false</c> otherwise.</returns>
		/// <param name="dataCenter">Data center.</param>
		/// <param name="editElemPnt">Element point being edited.</param>
		/// <param name="coordBP">Start point coordinate.</param>
		/// <param name="cumulativeDist">Cumulative dist.</param>
		static bool DoWorkMain (DataCenter dataCenter, DbElementPnt editElemPnt,
			SurveyCoordinate coordBP, Distance cumulativeDist)
		{
			CenterLineTool tool = new CenterLineTool (dataCenter);
			if (tool != null) {
				if (tool.CheckStartPoint (coordBP, cumulativeDist)) {
					//Passing coordinate data to calculation program and penetrating.
					if (tool.AddStartPoint (editElemPnt, coordBP, cumulativeDist, Angle.DataEmpty, Distance.DataEmpty)) {
						// Saving the start point moves the whole line, so it is recalculated at
						// once by the method the alignment uses.
						if (dataCenter.Horizontal.Method == HorizontalMethod.Element) {
							return ElementCalc.CalcCenterLine (tool);
						} else {
							return BearingDistCalc.CalcCenterLine (tool);
						}
					}
				}
			}

			return false;
		}
	}
}
