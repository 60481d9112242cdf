/*
 * View-object types a screen puts in its lists: a two-option record selector, a title row, a
 * label/value detail row, coordinate pickers and a distance editor. The pickers and the editor
 * keep their choices in StackList as SelectItemData and persist history through the inherited
 * StackTool. WriteStack turns the current Item into a string, and OnGetStackItem turns a stored
 * string back into a list entry, returning null when it cannot.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
	public class ViewRecordType : ViewObject
	{
		/// <summary>
		/// Reads back the RecordType stored as selection data; the setter stores it together with
		/// its display text.
		/// </summary>
		public RecordType Item {
			get {
				return (RecordType)SelectItemData.Data;
			}
			set {
				SetData (value, ToString (value));
			}
		}

		public ViewRecordType ()
		{
			StackList.Add (new SelectItemData (RecordType.None, ToString (RecordType.None)));
			StackList.Add (new SelectItemData (RecordType.Recored, ToString (RecordType.Recored)));
			this.ViewControlType = ViewControlType.Select;
		}

		public override string ToString ()
		{
			return SelectItemData.Text;
		}

		/// <summary>
		/// Recored maps to one label, and every other value, None included, maps to the other.
		/// </summary>
		static string ToString (RecordType type)
		{
			if (type == RecordType.Recored) {
				return "記録する";
			}
			return "記録しない";
		}
	}

	public class ViewTitle : BaseViewObject
	{
		public ViewTitle ()
		{
			Initialize ();
		}

		private void Initialize ()
		{
			this.ViewControlType = ViewControlType.Title;
		}
	}

	public class ViewDetail : BaseViewObject
	{
		public bool TripleColumn { get; set; }

		public ViewDetail ()
		{
			Initialize ();
		}

		void Initialize ()
		{
			TextSub = string.Empty;
			this.ViewControlType = ViewControlType.Detail;
			TripleColumn = false;
		}

		public ViewDetail (Android.Graphics.Drawables.Drawable image, string item)
		{
			Initialize ();
			this.Image = image;
			TextMain = item;
		}

		public ViewDetail (Android.Graphics.Drawables.Drawable image, string item, EventHandler function)
		{
			Initialize ();
			this.Image = image;
			TextMain = item;
			this.SelectedChanged += new EventHandler (function);
		}

		public ViewDetail (string titleText, string item)
		{
			Initialize ();
			TextMain = titleText;
			TextData = item;
		}

		public ViewDetail (string titleText, bool item)
		{
			Initialize ();
			TextMain = titleText;
			TextData = ViewBool.ToString (item);
		}

		public ViewDetail (string titleText, Distance item)
		{
			Initialize ();
			TextMain = titleText;
			TextData = AppResources.ToString (item);
		}

		public ViewDetail (string titleText, double item)
		{
			Initialize ();
			TextMain = titleText;
			// Shows three decimals; for example, 1.23456 shows as "1.235".
			TextData = item.ToString ("F3");
		}

		public ViewDetail (string titleText, Angle item)
		{
			Initialize ();
			TextMain = titleText;
			TextData = AppResources.ToString (item);
		}

		public ViewDetail (string titleText, DateTime item)
		{
			Initialize ();
			TextMain = titleText;
			// Shown in the device's local time zone.
			TextData = item.ToLocalTime ().ToString ();
		}
	}

	public class ViewGNSSCoordinate : ViewSurveyCoordinate
	{
		public CoordInputType InputType { get; set; }

		public ViewGNSSCoordinate ()
		{
			InputType = CoordInputType.Coordinate;
		}
	}

	public class ViewSurveyCoordinate : ViewObject
	{
		private StackTool m_StackTool;

		public SurveyCoordinate Item {
			get {
				return SelectItemData.Data as SurveyCoordinate;
			}
			set {
				SetData (value);
			}
		}

		public CoordSelectModule.Type SearchPointType { get; set; }

		public Dimention Dimention { get; set; }

		public CoordSelectModule.PopupMenuItem PopupMenuItem { get; set; }

		public DataCenter DataCenter { get; set; }

		/// <summary>
		/// Setting a path resets the selection to an empty coordinate when the first entry in
		/// StackList holds a saved point, meaning one with a nonzero CoordID.
		/// </summary>
		public override string StackPath {
			get {
				return base.StackPath;
			}
			set {
				base.StackPath = value;
				SelectItemData stoneItem = Util.Find<SelectItemData> (StackList, 0);
				if (stoneItem != null) {
					SurveyCoordinate targetCoord = stoneItem.Data as SurveyCoordinate;
					if (targetCoord != null) {
						if (targetCoord.CoordID != 0) {
							SetData (new SurveyCoordinate ());
						}
					}
				}
			}
		}

		public ViewSurveyCoordinate ()
		{
			Initialize ();
		}

		public ViewSurveyCoordinate (DataCenter dataCenter)
		{
			Initialize ();
			DataCenter = dataCenter;
		}

		void Initialize ()
		{
			// Selection range is 1 to 32, set through the inherited Min and Max.
			this.Min = 1;
			this.Max = 32;
			Item = new SurveyCoordinate (Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
			this.ViewControlType = ViewControlType.Coordinate;
            this.ImageItemMenu = AppResources.GetImage (global::ObveDex.Mobile.App.Resource.Drawable.Icon_More);
			this.SearchPointType = CoordSelectModule.Type.AllPoint;
			this.PopupMenuItem = CoordSelectModule.PopupMenuItem.New | CoordSelectModule.PopupMenuItem.Select;
			this.Dimention = Dimention.Dimention_3D;
			this.m_StackTool = new StackTool (StackDataType.Nomal);
		}

		public ViewSurveyCoordinate (List<SurveyCoordinate> list)
		{
			Initialize ();
			AddRange (list);
		}

		/// <summary>
		/// Selects coord and reorders StackList. It drops the placeholder entry titled
		/// "&lt;未選択&gt;" and any older entry for the same CoordID, then inserts coord before the
		/// first entry without a Click handler, or at 0 when the list is empty. If every entry has
		/// a handler, FindIndex gives -1 and nothing is inserted.
		/// </summary>
		public void SetData (SurveyCoordinate coord)
		{
			if (coord != null) {
				SetData (coord, coord.PointName);

				int baseIndex = StackList.FindIndex ((SelectItemData input) => {
					return input.Text == "<未選択>";
				});

				if (0 <= baseIndex && baseIndex < StackList.Count) {
					StackList.RemoveAt (baseIndex);
				}

				baseIndex = StackList.FindIndex ((SelectItemData input) => {
					SurveyCoordinate item = input.Data as SurveyCoordinate;
					if (item == null) {
						return false;
					}
					return item.CoordID == coord.CoordID;
				});

				if (0 <= baseIndex && baseIndex < StackList.Count) {
					StackList.RemoveAt (baseIndex);
				}

				if (0 < StackList.Count) {
					baseIndex = StackList.FindIndex ((SelectItemData input) => {
						return input.Click == null;
					});
				} else {
					baseIndex = 0;
				}

				if (0 <= baseIndex) {
					SelectItemData data = new SelectItemData (coord, coord.PointName);
					StackList.Insert (baseIndex, data);

					baseIndex = StackList.FindIndex ((SelectItemData input) => {
						SurveyCoordinate item = input.Data as SurveyCoordinate;
						if (item == null) {
							return false;
						}
						if (!item.Coordinate.N.HasValue && !item.Coordinate.E.HasValue && !item.Coordinate.Z.HasValue) {
							return true;
						}
						return false;
					});

					// An entry whose N, E and Z are all empty, if found below the top, is moved to
					// index 0 as a fresh blank entry with no text, which keeps the blank choice
					// first.
					if (1 <= baseIndex && baseIndex < StackList.Count) {
						StackList.RemoveAt (baseIndex);
						data = new SelectItemData (new SurveyCoordinate (
							Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty),
							                     string.Empty);
						StackList.Insert (0, data);
					}
				}
			}
		}

		public override void WriteStack ()
		{
			// Only points with a positive CoordID are remembered, stored as the ID text.
			if (Item.CoordID > 0) {
				StackTool.AddStack (Item.CoordID.ToString ());
				StackTool.WriteStack ();
			}
		}

		public override SelectItemData OnGetStackItem (string item)
		{
			// A non-numeric string, or an ID that no longer finds a point, yields null.
			try {
				int id = int.Parse (item);

				SurveyCoordinate coord = CoordinateControl.SearchCoordinateByID (DataCenter, id);
				if (coord != null) {
					return new SelectItemData (coord, coord.PointName);
				}
			} catch {
			}

			return null;
		}
	}

	public class ViewDistance : ViewObject
	{
		bool m_IsDspMilli;

		/// <summary>
		/// With IsDspMilli the stored value is in millimetres while Item stays in metres. Setting
		/// 1.5 stores 1500, shown with "mm", and reading divides back to 1.5.
		/// </summary>
		public Distance Item {
			get {
				double temp = System.Convert.ToDouble (SelectItemData.Data);
				if (IsDspMilli) {
					return temp / 1000;
				}
				return temp;
			}
			set {
				Distance temp = value;
				if (IsDspMilli) {
					temp = value * 1000;
				}

				SetData (temp, AppResources.ToString (temp, IsAddUnit, UnitString, Round));
			}
		}

		public Distance Min {
			get {
				return (Distance)base.Min;
			}
			set {
				base.Min = value;
			}
		}

		public Distance Max {
			get {
				return (Distance)base.Max;
			}
			set {
				base.Max = value;
			}
		}

		public bool IsAddUnit { get; set; }

		public double Round { get; set; }

		/// <summary>
		/// Changes only the unit text; a value already stored is not rescaled, so set this before
		/// Item.
		/// </summary>
		public bool IsDspMilli {
			get {
				return m_IsDspMilli;
			}
			set {
				m_IsDspMilli = value;
				if (m_IsDspMilli) {
					UnitString = "mm";
				} else {
					UnitString = "m";
				}
			}
		}

		public ViewDistance ()
		{
			Item = Distance.DataEmpty;
			Initialize ();
		}

		public ViewDistance (Distance item)
		{
			// Item is assigned before Initialize, so its first text is formatted while IsAddUnit
			// and Round still hold their defaults.
			Item = item;
			Initialize ();
		}

		public ViewDistance (Distance item, List<Distance> list)
		{
			Item = item;
			AddRange (list);
			Initialize ();
		}

		public ViewDistance (List<Distance> list)
		{
			AddRange (list);
			Initialize ();
		}

		void Initialize ()
		{
			// Default input bounds are plus or minus 9999999.99, and the unit is shown by default.
			Min = -9999999.99;
			Max = 9999999.99;
			this.ViewControlType = ViewControlType.Edit;
			IsAddUnit = true;
			Round = -1;
		}

		public override void WriteStack ()
		{
			StackTool.AddStack (Item.ToString ("M8"));
			StackTool.WriteStack ();
		}

		public override SelectItemData OnGetStackItem (string item)
		{
			try {
				Distance data = Distance.Parse (item);
				string temp = string.Empty;
				if (!IsDspMilli) {
					temp = RoundEx.ToString (data, ConstantData.DistanceUnit, ConstantData.DistanceMeasureRound, false);
				} else {
					// In millimetre mode the text is the truncated whole millimetres; for example,
					// a stored "0.0125" becomes 12.5 with the text "12".
					temp = ((int)(data * 1000)).ToString ();
					data = data * 1000;
				}
				return new SelectItemData (data, temp);
			} catch {
			}
			return null;
		}
	}
}
