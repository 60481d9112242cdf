/*
 * Edits and saves the text that is put in front of point names when measuring cross-section
 * coordinates. OnInitialzeView loads the stored value into the ViewString, and DoWork writes the
 * edited value back. The options menu offers station setup only when IsGNSS is false.
 */
namespace ObveDex.Mobile.App
{
	using System.Collections.Generic;
	using ObveDex.Mobile.Common;

	public class SurveyXSectionCoordSettingsView : BaseView
	{
		#region Enumeration
		/// <summary>
		/// StationSetup is an alias of Station, so both names have the same value and either one
		/// matches the menu item added below.
		/// </summary>
		public enum OptionMenuItem
		{
			Station,
			// Names the Android screens use.
			StationSetup = Station,
		}
		#endregion

		#region Constructor
		public SurveyXSectionCoordSettingsView()
		{
			Initialize();
		}
		#endregion
		#region Properties
		public ViewString ViewAddString { get; private set; }
		#endregion
		#region Functions
		private void Initialize()
		{
			ViewList = new List<BaseViewObject>();
			ViewTitle = Properties.Resources.Menu_Survey_XSection_Coord;
			LayoutType = LayoutType.Normal;

			ViewAddString = new ViewString();
			ViewAddString.TextMain = Properties.Resources.CommonDetail_AddPointName;
			ViewAddString.StackPath = StackTool.GetStackPath(null, @"XSecCoord\AddString");
			ViewList.Add(ViewAddString);
		}

		public override void OnInitialzeView()
		{
			XSecCoordMeasurePrmIO io = new XSecCoordMeasurePrmIO();
			io.Read();
			ViewAddString.Item = io.AddString;
		}

		public void DoWork()
		{
			// Save parameter
			XSecCoordMeasurePrmIO io = new XSecCoordMeasurePrmIO();
			
			// Reading first means Write sends back every value that was loaded, changed only in
			// AddString.
			io.Read();

			io.AddString = ViewAddString.Item;

			io.Write();
			ViewAddString.WriteStack();
		}
		#endregion
		#region 測定方法
		public override List<SelectItemData> OptionMenuDatas
		{
			get
			{
				List<SelectItemData> datas = new List<SelectItemData>();
				// When IsGNSS is true the getter returns an empty list.
				if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
				{
					SelectItemData.AddMenuItem(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref datas);
				}
				return datas;
			}
		}
		#endregion
	}
}
