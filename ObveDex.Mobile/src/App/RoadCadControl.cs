/*
 * Draws a road alignment, its cross sections and their composed points on a CAD canvas in named
 * layers, and turns picks on those layers back into section or point data. SetupRoadData rebuilds
 * the road layers from the database in a fixed order, because later steps read the lists that
 * earlier ones fill. Section drawing and section picking share CallBackMain, which walks the
 * sections in the current alignment's station range. It hands each one to a callback whose
 * behaviour depends on the shared m_DrawType field. The Draw* view methods borrow layers and
 * section lists from the DataCenter's road control, hide every layer, then show their own.
 */
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Views;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
namespace ObveDex.Mobile.App
{

	public class RoadCadControl : BaseCadControl
	{
		/// <summary>
		/// Created on first use by SetupRoadData, ClearRoadData or DrawFormContrlData.
		/// SelectedFormControlData reads it without creating it, so one of those must have run
		/// before a point pick is resolved.
		/// </summary>
		private FormCtrlControl m_RecordControl;
		/// <summary>
		/// Draws only the instrument station layer. That layer is created in the constructor, so
		/// UnDrawStation can hide it even before DrawStation has drawn anything.
		/// </summary>
		private CadDraw m_CadDraw;
		private CadIconEntity m_CadIconEntity;
		private CadPointEntity m_CadPointEntity;

		/// <summary>
		/// Mode shared by the callbacks run through CallBackMain and by the selection code. Every
		/// caller sets it just before walking sections. It decides which layer a new entity goes to
		/// and which section list a pick is matched against.
		/// </summary>
		private DrawType m_DrawType;

		/// <summary>
		/// Layer names double as keys. CheckSelectedEntity and SelectedFormControlData find picked
		/// entities by comparing an entity's layer with these strings, so renaming one changes what
		/// can be picked.
		/// </summary>
		private const string Const_CenterLineLayerName = "CenterLine";
		internal const string Const_CoordinateEMLayerName = "CoordinateEM";
		internal const string Const_CoordinateMidLayerName = "CoordinateMid";
		internal const string Const_CoordinateIPLayerName = "CoordinateIP";

		private const string Const_XSectionCtrlLayerName = "XSectionCtrl";
		private const string Const_XSectionAllLayerName = "XSectionAll";
		private const string Const_ComposedPntsPointCtrlLayerName = "ComposedPntsPointCtrl";
		private const string Const_ComposedPntsIconCtrlLayerName = "ComposedPntsIconCtrl";
		private const string Const_ComposedPntsPointAllLayerName = "ComposedPntsPointAll";
		private const string Const_ComposedPntsIconAllLayerName = "ComposedPntsIconAll";
		private const string Const_InstrumentLayerName = "StationRoadMap";
		private const string Const_ElementLayerName = "Element";



		public RoadCadControl ()
		{
			Initialize ();
		}


		private void Initialize ()
		{
			m_CadDraw = new CadDraw (this);
			m_CadDraw.CreateLayer (Const_InstrumentLayerName);
		}

		/// <summary>
		/// レイヤーの表示状態の切り替え
		/// </summary>
		public bool VisibleRoadLayer {
			// Setter only; it applies the same value to all ten road layers. Through
			// VisibleXSectionAll it also creates the all-sections layer if missing and resets
			// section line colors, and through VisibleXSectionCtrl it resets control section
			// colors. The other setters do nothing for layers that do not exist.
			set {
				VisibleCenterLine = value;
				VisibleXSectionAll = value;
				VisibleComposedPntsPointAll = value;
				VisibleComposedPntsIconAll = value;
				VisibleXSectionCtrl = value;
				VisibleComposedPntsPointCtrl = value;
				VisibleComposedPntsIconCtrl = value;
				VisibleCoordinateEM = value;
				VisibleCoordinateMid = value;
				VisibleCoordinateIP = value;
			}
		}


		/// <summary>
		/// セットアップで利用したクラスのメンバの中で再描画に必要なもののみを退避する
		/// </summary>
		/// <param name="instance">Instance.</param>
		/// <param name="input">Input.</param>
		internal override void SetInstanceCoordinate (DataCenter instance, RoadCadControl input)
		{
			// Only the center line layer and the element, intermediate and intersection point
			// layers are taken over here; section and composed-point layers come from SetInstance.
			// The layer objects are assigned as references, not recreated.
			base.SetInstanceCoordinate (instance, input);
			LayerCenterLine = input.LayerCenterLine;
			LayerCoordinateMid = input.LayerCoordinateMid;
			LayerCoordinateIP = input.LayerCoordinateIP;
			LayerCoordinateEM = input.LayerCoordinateEM;
		}


		/// <summary>
		/// 平面座標要素を描画する
		/// </summary>
		/// <param name="elem">Elem.</param>
		/// <param name="layer">Layer.</param>
		protected void DrawElementLine (DbGmElement elem, CadLayer layer)
		{
			// Uses color 0 and width 1, so the width branch in the overload below is skipped and
			// each line keeps its default width.
			DrawElementLine (elem, 0, 1, layer);
		}

		/// <summary>
		/// 平面座標要素を描画する
		/// </summary>
		/// <param name="elem">Elem.</param>
		/// <param name="color">Color.</param>
		/// <param name="width">Width.</param>
		/// <param name="layer">Layer.</param>
		private void DrawElementLine (DbGmElement elem, int color, int width, CadLayer layer)
		{
			// Without a DataCenter there is no connection to look up the end points, so nothing is
			// drawn.
			if (DataCenter == null) {
				return;
			}
			// The element stores only point IDs, so both end coordinates are read from the
			// database on each call.
			var s = DbCoordinate.SearchDB (DataCenter.DBConnection, elem.StartPntID);
			var e = DbCoordinate.SearchDB (DataCenter.DBConnection, elem.EndPntID);
			var p1 = s.CoordValue;
			var p2 = e.CoordValue;
			// Each of the three line types has its own drawing routine; any other LineType value
			// draws nothing.
			switch (elem.LineType) {
			case LineElementType.StraightLine:
				{
					var line = DrawStraightLine (p1, p2, color, layer);
					// A width of 1 leaves the entity's default. Any other value, such as 4 for the
					// highlighted element in SetupElementData, is written onto the drawn entity
					// when drawing returned one.
					if (width != 1 && line != null) {
						line.LineWidth = width;
					}
					break;
				}
				
			case LineElementType.CurveLine:
				{
					var circle = DrawCurveLine (elem, p1, p2, color, layer);
					if (width != 1 && circle != null) {
						circle.LineWidth = width;
					}
					break;
				}
				
			case LineElementType.ClothoidCurveLine:
				{
					var clothoid = DrawClothoidLine (elem, p1, p2, color, layer);

					if (width != 1 && clothoid != null) {
						clothoid.LineWidth = width;
					}
					break;
				}
				
			}
		}


		/// <summary>
		/// 平面座標要素を座標と共に描画する
		/// </summary>
		/// <param name="elem">Elem.</param>
		/// <param name="color">Color.</param>
		/// <param name="width">Width.</param>
		/// <param name="writeStartPoint">If set to <c>true</c> write start point.</param>
		/// <param name="layer">Layer.</param>
		protected void DrawElementLineAndCoordinate (DbGmElement elem, int color, int width, bool writeStartPoint, CadLayer layer, ref DbCoordinate coordStart, ref DbCoordinate coordEnd)
		{
			// The coordinates are looked up again after drawing so they can be handed back through
			// the ref parameters. With no DataCenter the refs keep the values the caller passed
			// in.
			if (DataCenter != null) {
				DrawElementLine (elem, color, width, layer);
				var coordinate = DbCoordinate.SearchDB (DataCenter.DBConnection, elem.StartPntID);
				var coordinate_1 = DbCoordinate.SearchDB (DataCenter.DBConnection, elem.EndPntID);
				coordStart = coordinate;
				coordEnd = coordinate_1;

				// The end point is always drawn but the start point only on request, so a chain of
				// connected elements draws each shared point once. SetupElementData asks for the
				// start only on its first element or where the chain is broken.
				if (writeStartPoint) {				
					DrawCoordinate (coordinate, layer);
				}
				
				DrawCoordinate (coordinate_1, layer);
			}
		}

		/// <summary>
		/// 座標リストのCallback
		/// </summary>
		/// <returns>The coordinate.</returns>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public CadEntity DrawCoordinate (Object sender, CoordinateControlList.CadDrawEventArgs e)
		{
			// Routes each coordinate kind to its own layer. Benchmarks, control points and
			// user-defined points go to base class layers, and element and intermediate points go
			// to this class's layers. Any other kind draws nothing and returns null.
			switch (e.Type) {
			case CoordinateControlList.Type.DbBenchMark:
				return DrawCoordinate (e.Data.DbBenchMark, LayerCoordinateBM);
				
			case CoordinateControlList.Type.DbControlPoint:
				return DrawCoordinate (e.Data.DbControlPoint, LayerCoordinateCP);
				
			case CoordinateControlList.Type.DbCoordinate:
				return DrawCoordinate (e.Data.DbCoordinate, LayerCoordinateUDF);
				
			case CoordinateControlList.Type.DbElementPnt:
				return DrawCoordinate (e.Data.DbElementPnt, LayerCoordinateEM);
				
			case CoordinateControlList.Type.DbIntermediatePnt:
				return DrawCoordinate (e.Data.DbIntermediatePnt, LayerCoordinateMid);
				
			default:
				break;
			}

			return null;
		}
		#region  路線データ
		/// <summary>
		/// The list behind this property is replaced by reference in SetInstance, so after that
		/// call it is the same list object as the source control's.
		/// </summary>
		public List<XSectionData> XSectionDataAll {
			get { return m_XSectionDataAll; }
		}

		/// <summary>
		/// Filled while sections are drawn in XSectionAll mode, so it holds only sections that were
		/// in range, had composed points and passed IsUseTheBuildForm. Each entry carries its drawn
		/// line entity.
		/// </summary>
		List<XSectionData> m_XSectionDataAll = new List<XSectionData> ();
		/// <summary>
		/// Subset of the list above holding the control sections, built by SetXSectionCtrl.
		/// </summary>
		List<XSectionData> m_XSectionDataCtrl = new List<XSectionData> ();
		/// <summary>
		/// Line entities drawn in XSectionCtrl mode, in drawing order; SetupXSectionCtrl pairs them
		/// with m_XSectionDataCtrl by index.
		/// </summary>
		List<CadLineEntity> m_XSectionEntityCtrl = new List<CadLineEntity> ();
	
		internal List<XSectionData> XSectionDataCtrl {
			get { return m_XSectionDataCtrl; }
		}

		/// <summary>
		/// レイヤー削除
		/// </summary>
		internal void DeletaLayer_Road ()
		{
			// Each delete step is skipped when its layer is already null, so this can run on a
			// control that has never been set up.
			DeleteLayer_CenterLine ();
			DeleteLayer_XSectionCtrl ();
			DeleteLayer_XSectionAll ();
			DeleteLayer_ComposedPntsPointCtrl ();
			DeleteLayer_ComposedPntsIconCtrl ();
			DeleteLayer_ComposedPntsPointAll ();
			DeleteLayer_ComposedPntsIconAll ();
			DeleteLayer_CoordinateEM ();
			DeleteLayer_CoordinateMid ();
			DeleteLayer_CoordinateIP ();
			
		}

		private void DeleteLayer_CenterLine ()
		{
			if (LayerCenterLine != null) {
				DeleteLayer (LayerCenterLine.Name);
				LayerCenterLine = null;
			}
		}

		private void DeleteLayer_XSectionCtrl ()
		{
			// The section list is cleared together with its layer, so it never holds entities from
			// a deleted layer.
			if (LayerXSectionCtrl != null) {
				DeleteLayer (LayerXSectionCtrl.Name);
				LayerXSectionCtrl = null;
				m_XSectionDataCtrl.Clear ();
			}
		}

		private void DeleteLayer_XSectionAll ()
		{
			if (LayerXSectionAll != null) {
				DeleteLayer (LayerXSectionAll.Name);
				LayerXSectionAll = null;
				m_XSectionDataAll.Clear ();
			}
		}

		private void DeleteLayer_ComposedPntsPointCtrl ()
		{
			if (LayerComposedPntsPointCtrl != null) {
				DeleteLayer (LayerComposedPntsPointCtrl.Name);
				LayerComposedPntsPointCtrl = null;
			}
		}

		private void DeleteLayer_ComposedPntsIconCtrl ()
		{
			if (LayerComposedPntsIconCtrl != null) {
				DeleteLayer (LayerComposedPntsIconCtrl.Name);
				LayerComposedPntsIconCtrl = null;
			}
		}

		private void DeleteLayer_ComposedPntsPointAll ()
		{	
			if (LayerComposedPntsPointAll != null) {
				DeleteLayer (LayerComposedPntsPointAll.Name);
				LayerComposedPntsPointAll = null;
			}
		}

		private void DeleteLayer_ComposedPntsIconAll ()
		{
			if (LayerComposedPntsIconAll != null) {
				DeleteLayer (LayerComposedPntsIconAll.Name);
				LayerComposedPntsIconAll = null;
			}
		}

		internal void DeleteLayer_CoordinateEM ()
		{
			if (LayerCoordinateEM != null) {
				DeleteLayer (LayerCoordinateEM.Name);
				LayerCoordinateEM = null;
			}
		}

		internal void DeleteLayer_CoordinateMid ()
		{
			if (LayerCoordinateMid != null) {
				DeleteLayer (LayerCoordinateMid.Name);
				LayerCoordinateMid = null;
			}
		}

		internal void DeleteLayer_CoordinateIP ()
		{
			if (LayerCoordinateIP != null) {
				DeleteLayer (LayerCoordinateIP.Name);
				LayerCoordinateIP = null;
			}
		}

		/// <summary>
		/// レイヤー作製
		/// </summary>
		internal void CreateLayer_Road ()
		{
			// Each create step runs only when its layer is null, so calling this twice keeps the
			// first layers; SetupRoadData deletes before creating to get fresh ones.
			CreateLayer_CenterLine ();
			CreateLayer_XSectionCtrl ();
			CreateLayer_XSectionAll ();
			CreateLayer_ComposedPntsPointCtrl ();
			CreateLayer_ComposedPntsIconCtrl ();
			CreateLayer_ComposedPntsPointAll ();
			CreateLayer_ComposedPntsIconAll ();
			CreateLayer_CoordinateEM ();
			CreateLayer_CoordinateMid ();
			CreateLayer_CoordinateIP ();
			
		}
		internal CadLayer LayerCenterLine { get; set; }

		private void CreateLayer_CenterLine ()
		{
			if (LayerCenterLine == null) {
				LayerCenterLine = CreateCadLayer (Const_CenterLineLayerName, false);
				AddLayer (LayerCenterLine);
			}
		}

		internal CadLayer LayerXSectionCtrl { get; set; }

		private void CreateLayer_XSectionCtrl ()
		{
			if (LayerXSectionCtrl == null) {
				LayerXSectionCtrl = CreateCadLayer (Const_XSectionCtrlLayerName, false);
				AddLayer (LayerXSectionCtrl);
			}
		}

		internal CadLayer LayerXSectionAll { get; set; }

		private void CreateLayer_XSectionAll ()
		{
			if (LayerXSectionAll == null) {
				LayerXSectionAll = CreateCadLayer (Const_XSectionAllLayerName, false);
				AddLayer (LayerXSectionAll);
			}
		}

		internal CadLayer LayerComposedPntsPointCtrl { get; set; }

		private void CreateLayer_ComposedPntsPointCtrl ()
		{
			if (LayerComposedPntsPointCtrl == null) {
				LayerComposedPntsPointCtrl = CreateCadLayer (Const_ComposedPntsPointCtrlLayerName, false);
				AddLayer (LayerComposedPntsPointCtrl);
			}
		}

		internal CadLayer LayerComposedPntsIconCtrl { get; set; }

		private void CreateLayer_ComposedPntsIconCtrl ()
		{
			if (LayerComposedPntsIconCtrl == null) {
				LayerComposedPntsIconCtrl = CreateCadLayer (Const_ComposedPntsIconCtrlLayerName, false);
				AddLayer (LayerComposedPntsIconCtrl);
			}
		}

		internal CadLayer LayerComposedPntsPointAll { get; set; }

		private void CreateLayer_ComposedPntsPointAll ()
		{
			if (LayerComposedPntsPointAll == null) {
				LayerComposedPntsPointAll = CreateCadLayer (Const_ComposedPntsPointAllLayerName, false);
				AddLayer (LayerComposedPntsPointAll);
			}
		}

		internal CadLayer LayerComposedPntsIconAll { get; set; }

		private void CreateLayer_ComposedPntsIconAll ()
		{
			if (LayerComposedPntsIconAll == null) {
				LayerComposedPntsIconAll = CreateCadLayer (Const_ComposedPntsIconAllLayerName, false);
				AddLayer (LayerComposedPntsIconAll);
			}
		}

		internal void CreateLayer_CoordinateEM ()
		{	
			if (LayerCoordinateEM == null) {
				LayerCoordinateEM = CreateCadLayer (Const_CoordinateEMLayerName, false);
				AddLayer (LayerCoordinateEM);
			}
		}

		internal void CreateLayer_CoordinateMid ()
		{	
			if (LayerCoordinateMid == null) {
				LayerCoordinateMid = CreateCadLayer (Const_CoordinateMidLayerName, false);
				AddLayer (LayerCoordinateMid);
			}
		}

		internal void CreateLayer_CoordinateIP ()
		{	
			if (LayerCoordinateIP == null) {
				LayerCoordinateIP = CreateCadLayer (Const_CoordinateIPLayerName, false);
				AddLayer (LayerCoordinateIP);
			}
		}

		protected CadLayer LayerCoordinateEM { get; set; }

		protected CadLayer LayerCoordinateMid { get; set; }

		protected CadLayer LayerCoordinateIP { get; set; }

		/// <summary>
		/// 中心線レイヤー
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleCenterLine {
            set {
                if (LayerCenterLine != null) {
                    LayerCenterLine.Visible = value;
                    EditLayer(LayerCenterLine);
                }
            }
        }

		/// <summary>
		/// 出来形管理用計測点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleXSectionAll
        {
            // Reads false when the layer was never created, rather than throwing.
            get
            {
	            if (LayerXSectionAll == null) {
		            return false;				
	            }
	            return LayerXSectionAll.Visible;
            }
            set
            {
	            // Unlike the other visibility setters, this one first creates the layer if it is
	            // missing, so setting it always reaches a layer.
	            CreateLayer_XSectionAll();

                if (LayerXSectionAll != null)
                {
                    LayerXSectionAll.Visible = value;
                    EditLayer(LayerXSectionAll);
					// Showing or hiding the layer also restores the normal colors. This undoes the
					// black print colors and any highlight set by SetSelectedXSectionColor.
					InitXSectionColor(XSectionDataAll);
                }
            }
        }

		/// <summary>
		/// レイヤー内のレイアウトの色を変更する
		/// 赤い出来形管理用測定点=1
		/// それ以外=0
		/// </summary>
		/// <param name="input">Input.</param>
		private void InitXSectionColor (List<XSectionData> input)
		{
			// Control sections get color 1 and all others 0. A null list is ignored, but each item
			// must already have its line entity.
			if (input != null) {
				foreach (var item in input) {
					item.XSectionEntity.ColorNumber = (item.XSection.ControlSect == true) ? 1 : 0;
					EditEntity (item.XSectionEntity);
				}
			}

		}

		/// <summary>
		/// 出来形管理横断
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleXSectionCtrl
        {
            set
            {
                if (LayerXSectionCtrl != null)
                {
                    LayerXSectionCtrl.Visible = value;
                    EditLayer(LayerXSectionCtrl);
					InitXSectionColor (XSectionDataCtrl);
                }
            }
        }

        /// <summary>
        /// Print variant: it toggles the same layer, but sets every section line to color 0 instead
        /// of highlighting control sections.
        /// </summary>
        public bool VisibleXSectionAllForPrint
        {
            set
            {
                if (LayerXSectionAll != null)
                {
                    LayerXSectionAll.Visible = value;
                    EditLayer(LayerXSectionAll);
					InitXSectionColorBlack (XSectionDataAll);
                }
            }
        }

		/// <summary>
		/// Unlike InitXSectionColor there is no null check on the list, and each item needs its
		/// line entity.
		/// </summary>
		private void InitXSectionColorBlack (List<XSectionData> input)
		{
			foreach (var item in input) {
				item.XSectionEntity.ColorNumber = 0;
				EditEntity (item.XSectionEntity);
			}
		}


		/// <summary>
		/// 全体出来形管理点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        internal bool VisibleComposedPntsPointAll
        {
            set
            {
                if (LayerComposedPntsPointAll != null)
                {
                    LayerComposedPntsPointAll.Visible = value;
                    EditLayer(LayerComposedPntsPointAll);
                }
            }
        }

		/// <summary>
		/// 全体出来形管理点のマーク
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        internal bool VisibleComposedPntsIconAll
        {
            set
            {
                if (LayerComposedPntsIconAll != null)
                {
                    LayerComposedPntsIconAll.Visible = value;
                    EditLayer(LayerComposedPntsIconAll);
                }
            }
        }

		/// <summary>
		/// 出来形管理用の点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        internal bool VisibleComposedPntsPointCtrl
        {
            set
            {
                if (LayerComposedPntsPointCtrl != null)
                {
                    LayerComposedPntsPointCtrl.Visible = value;
                    EditLayer(LayerComposedPntsPointCtrl);
                }
            }
        }

		/// <summary>
		/// 出来形管理用の点のマーク
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleComposedPntsIconCtrl
        {
            set
            {
                if (LayerComposedPntsIconCtrl != null)
                {
                    LayerComposedPntsIconCtrl.Visible = value;
                    EditLayer(LayerComposedPntsIconCtrl);
                }
            }
        }

		/// <summary>
		/// 平面要素点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        internal bool VisibleCoordinateEM
        {
            set
            {
                if (LayerCoordinateEM != null)
                {
                    LayerCoordinateEM.Visible = value;
                    EditLayer(LayerCoordinateEM);
                }
            }
        }

		/// <summary>
		/// 中間点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleCoordinateMid
        {
            set
            {
                if (LayerCoordinateMid != null)
                {
                    LayerCoordinateMid.Visible = value;
                    EditLayer(LayerCoordinateMid);
                }
            }
        }

		/// <summary>
		/// 交点
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool VisibleCoordinateIP
        {
            set
            {
                if (LayerCoordinateIP != null)
                {
                    LayerCoordinateIP.Visible = value;
                    EditLayer(LayerCoordinateIP);
                }
            }
        }

		/// <summary>
		/// The order of steps matters. SetXSectionCtrl filters m_XSectionDataAll, which
		/// SetupXSectionAll fills. SetupXSectionCtrl and both composed-point steps read the lists
		/// built before them.
		/// </summary>
		public void SetupRoadData (DataCenter instance)
		{
			// With road checking on, a selected alignment with a nonzero ID is required; otherwise
			// nothing is changed.
			if (!Check (instance, true)) {
				return;
			}
			if (m_RecordControl == null) {
				m_RecordControl = new FormCtrlControl (instance);
			}
			
			// Deleting before creating gives fresh, empty road layers, since the create steps skip
			// layers that already exist.
			DeletaLayer_Road ();			
			CreateLayer_Road ();
			SetupCenterLine (instance.Horizontal.HorizontalID, LayerCenterLine, LayerCoordinateEM);
			SetupXSectionAll ();
			SetXSectionCtrl ();
			SetupXSectionCtrl ();
			SetComposedPntsAll ();
			SetComposedPntsCtrl ();
			SetCoordinateEM (this.DataCenter, LayerCoordinateEM);
			SetIntermediatePnt (this.DataCenter, LayerCoordinateMid);
			SetInterSectionPnt (this.DataCenter, LayerCoordinateIP);
			// After all layers are drawn, the saved sort settings decide which map entities stay
			// visible. Point sizes are adjusted last so they cover every point added above.
			var sortItemData = new SortItemData ();
			sortItemData.ReadSortType (this.DataCenter);
			this.DataCenter.SetVisibleMapEntitiy (sortItemData);
			AdjustPointSize();
		}


		/// <summary>
		/// An already set DataCenter is kept; the instance is adopted only when none is set, though
		/// the road check always looks at the instance passed in. A null instance fails.
		/// </summary>
		private bool Check (DataCenter instance, bool roadChack)
		{
			if (instance != null) {
				if (roadChack) {
					if (instance.Horizontal == null || instance.Horizontal.HorizontalID == 0) {
						return false;
					}
				}
				if (DataCenter == null) {
					DataCenter = instance;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 中心線リストにより描画
		/// </summary>
		/// <param name="horizontalID">Horizontal I.</param>
		/// <param name="layerCenterLine">Layer center line.</param>
		/// <param name="layerCoordinateEM">Layer coordinate EM.</param>
        private void SetupCenterLine(int horizontalID, CadLayer layerCenterLine, CadLayer layerCoordinateEM)
		{
			List<DbGmElement> list = DbGmElement.GetGmElementListFromDB (DataCenter.DBConnection, horizontalID);
			if (list != null) {
				//開封あるいは始点から終点の順にソートしてから描画
				list.Sort (DbGmElement.CompareByCumulativeDist);
				for (int i = 0; i < list.Count; i++) {
					// Elements are sorted by cumulative distance, so this cut-off can stop the
					// loop. Example: with an alignment cumulative distance of 500, the first
					// element above 10,500 (500 + 10 * 1000) and every element after it are
					// skipped.
					if (list [i].CumulativeDist > DataCenter.Horizontal.CumulativeDist + 10 * 1000) {
						break;
					}
					DrawElementLine (list [i], layerCenterLine);
				}
			}

			// Element points and intersection points both go to the element point layer and are
			// recorded in PointEntities; null drawing results are not recorded.
			var listElemPnt = DbElementPnt.GetElementPntListFromDB (DataCenter.DBConnection, horizontalID);
			if (listElemPnt != null) {
				for (int j = 0; j < listElemPnt.Count; j++) {
					CadPointEntity point = DrawPoint (listElemPnt [j], layerCoordinateEM);
					if (point != null) {
						PointEntities.Add (point);
					}
				}
			}
			
			var listPIData = DbPI.GetPIListFromDB (DataCenter.DBConnection, horizontalID);
			if (listPIData != null) {
				foreach (DbPI pi in listPIData) {
					CadPointEntity pntEnt = DrawPoint (pi.CoordValue, pi.PointCtrl.PointName, pi.PI_ID, layerCoordinateEM, pi.PointCtrl.FCode);
					
					if (pntEnt != null) {
						PointEntities.Add (pntEnt);
					}
				}
			}
		}

		/// <summary>
		/// The temporary XSectionData objects built here have no build form and no entity. The
		/// entries that end up in m_XSectionDataAll are new ones created in AddToCadCtrl_XSection,
		/// one per section actually drawn.
		/// </summary>
		public void SetupXSectionAll ()
		{
			// Cleared first because drawing appends to it; an empty query result leaves it empty.
			m_XSectionDataAll.Clear ();
			//全横断取得
			List<XSection> list = XSectionControlEx.GetXSectionListWithoutCoordinate (DataCenter, DataCenter.XSectType);
			if (list == null || list.Count == 0) {
				return;
			}

			List<XSectionData> xSectionList = new List<XSectionData> ();
			foreach (var item in list) {
				XSectionData data = new XSectionData (item, null);
				xSectionList.Add (data);
			}
			
			m_DrawType = DrawType.XSectionAll;			
			CallBackMain (xSectionList, null, CallBack_AddEntityXSection);
			
		}


		/// <summary>
		/// 出来形管理用データ作製
		/// </summary>
		private void SetXSectionCtrl ()
		{
			// Runs after SetupXSectionAll, since it reads the list that method fills. The copies
			// keep each source entry's cached build form, so SetBuildForm reuses it rather than
			// reading the section's again.
			this.m_XSectionDataCtrl.Clear ();
			this.m_XSectionEntityCtrl.Clear ();
			foreach (var item in XSectionDataAll) {
				
				if (item.XSection.ControlSect) {
					
					var conXSection = new XSectionData (item.XSection, item.BuildForm);
					m_XSectionDataCtrl.Add (conXSection);
				}
			}
		}


		/// <summary>
		/// 新規制作した出来形管理用のXSectionDataを使って横断図を描画
		/// </summary>
		private void SetupXSectionCtrl ()
		{
			if (this.m_XSectionDataCtrl == null || this.m_XSectionDataCtrl.Count == 0) {
				return;
			}

			this.m_DrawType = DrawType.XSectionCtrl;
			this.CallBackMain (this.m_XSectionDataCtrl, null, CallBack_AddEntityXSection);
			
			// Pairs entities and data by position. This holds only when every control section
			// produced exactly one line entity, in list order.
			for (int i = 0; i < this.XSectionDataCtrl.Count; i++) {
				this.XSectionDataCtrl [i].XSectionEntity = m_XSectionEntityCtrl [i];
			}
		}




		private void SetComposedPntsAll ()
		{	
			if (m_XSectionDataAll == null || m_XSectionDataAll.Count == 0) {
				return;
			}
			
			// Reuses the build forms cached in each entry during section drawing.
			m_DrawType = DrawType.ComposedPntsAll;
			CallBackMain (m_XSectionDataAll, null, CallBack_AddEntityXSection);
		}

		private void SetComposedPntsCtrl ()
		{
			if (m_XSectionDataCtrl == null || m_XSectionDataCtrl.Count == 0) {
				return;
			}
			
			m_DrawType = DrawType.ComposedPntsCtrl;
			CallBackMain (m_XSectionDataCtrl, null, CallBack_AddEntityXSection);
		}

		/// <summary>
		/// Element, intersection and intermediate points come from lists already held by the
		/// DataCenter, not from a new database query. Each drawn point is also recorded in
		/// PointEntities.
		/// </summary>
		private void SetCoordinateEM (DataCenter instance, CadLayer layer)
		{
			foreach (var item in instance.CoordinateControlList.ListEM) {
				CadPointEntity pnt = DrawCoordinate (item, layer);
				if (pnt != null) {
					PointEntities.Add (pnt);
				}
			}	
		}

		private void SetInterSectionPnt (DataCenter instance, CadLayer layer)
		{
			foreach (var item in instance.CoordinateControlList.ListIP) {
				CadPointEntity pnt = DrawCoordinate (item, layer);
				if (pnt != null) {
					PointEntities.Add (pnt);
				}
			}	
		}

		private void SetIntermediatePnt (DataCenter instance, CadLayer layer)
		{
			foreach (var item in instance.CoordinateControlList.ListMid) {
				CadPointEntity pnt = DrawCoordinate (item, layer);
				if (pnt != null) {
					PointEntities.Add (pnt);
				}
			}	
		}


		/// <summary>
		/// 横断用コールバック
		/// </summary>
		/// <param name="xSections">X sections.</param>
		/// <param name="e">E.</param>
		/// <param name="callBack">Call back.</param>
		private void CallBackMain (List<XSectionData> xSections, CadControl.SelectEntityEventArgs e, DrawXSectionMainDelegate callBack)
		{
			// Both bounds are rounded the same way as each section's distance, so comparisons at
			// the ends use matching values. A section is visited only when start <= distance <=
			// end. Example: cumulative distance 100 and length 250 give the inclusive range 100 to
			// 350.
			Distance start = RoundCalc.Round (DataCenter.Horizontal.CumulativeDist);
			Distance end = RoundCalc.Round (DataCenter.Horizontal.CumulativeDist + DataCenter.Horizontal.Length);
			// One callback data object is reused for every section, so a callback must not keep it
			// after returning.
			XSectionCallBackData input = new XSectionCallBackData ();
			for (int i = 0; i < xSections.Count; i++) {
				Distance cumulativeDist = RoundCalc.Round (xSections [i].XSection.DbXSection.CumulativeDist);
				//システムルート座標の出力はセットしない
				if (start <= cumulativeDist && cumulativeDist <= end) {
					if (callBack != null) {
						SetBuildForm (xSections [i], input);
						input.Set (xSections [i].XSection, e);
						// A true return ends the walk at the first match and plays the pick sound.
						// The drawing callback always returns false, so drawing visits every
						// section in range.
						if (callBack (input)) {
							Sound.Play (Sound.CommonSound.Pic);
							break;
						}
					}
				}

			}
		}

		/// <summary>
		/// 出来形管理用の横断値に対して（XSectionData）に対して構成点情報をセットする
		/// この時、１つのXSectionに対して構成点情報は1回のみセットする
		/// </summary>
		/// <param name="xSectionData">X section data.</param>
		private void SetBuildForm (XSectionData xSectionData, XSectionCallBackData input)
		{
			// The build form is read from the section only the first time and cached on the
			// XSectionData; later walks over the same entry pass the cached list.
			if (xSectionData.BuildForm == null) {
				xSectionData.BuildForm = xSectionData.XSection.BuildForm;						
				input.BuildForm = xSectionData.XSection.BuildForm;
			} else {
				input.BuildForm = xSectionData.BuildForm;
			}
		}

		private bool CallBack_AddEntityXSection (XSectionCallBackData input)
		{					
			// Sections excluded by IsUseTheBuildForm draw nothing in any mode.
			if (IsUseTheBuildForm (input)) {	
				switch (m_DrawType) {
				case DrawType.XSectionAll:
					{
						XSection xSec = input.XSection;
						// Only this mode fills the section's selected data through
						// XSectionControlEx before drawing. The calls below read input.XSection,
						// so they see changes made inside that object but not a replaced
						// reference.
						SetSelectedXSectionData (input, ref xSec);

						AddToCadCtrl_XSection (input);					
						AddToCadCtrl_XSectionName (input.XSection);
					}
					break;
				case DrawType.ComposedPntsAll: 
					{
						AddToCadCtrl_ControlPoint (input.XSection);
					}
					break;
					
				case DrawType.XSectionCtrl:
					{
						AddToCadCtrl_XSection (input);	
						AddToCadCtrl_XSectionName (input.XSection);
					}
					break;
				case DrawType.ComposedPntsCtrl: 
					{
						AddToCadCtrl_ControlPoint (input.XSection);
					}
					break;
				case DrawType.ComposedPntsIcon:
					{
						AddToCadCtrl_ControlPntIcon (input.XSection);
					}
					break;					
				}				
			}
			// Always false, so CallBackMain never stops early while drawing.
			return false;
		}

		#region  横断図、構成点データ作成

		/// <summary>
		/// 横断データをCadControlに追加
		/// </summary>
		/// <param name="input">Input.</param>
		private void AddToCadCtrl_XSection (XSectionCallBackData input)
		{			
			// Sections without composed points draw no line and are not added to
			// m_XSectionDataAll.
			if (input.XSection.ComposedPoints.Count > 0) {				
				ComposedPoint startP;
				ComposedPoint endP;
				startP = endP = input.XSection.ComposedPoints [0];	
				
				foreach (var pnt in input.XSection.ComposedPoints) {
					// The line runs from the composed point with the smallest CLLength to the one
					// with the largest. Example: CLLength values -5, 0 and 7 give a line from the
					// -5 point to the 7 point. On ties the later point wins, because Math.Min and
					// Math.Max return the same value for both.
					if (Math.Min (pnt.CLLength, startP.CLLength) == pnt.CLLength) {
						startP = pnt;
					}
					if (Math.Max (pnt.CLLength, endP.CLLength) == pnt.CLLength) {
						endP = pnt;						
					}					
				}
				
				CadLineEntity xSectionEntity = new CadLineEntity (startP.Coordinate, endP.Coordinate);		
				
				// Control sections are drawn in color 1 from the start, matching what
				// InitXSectionColor restores.
				if (input.XSection.ControlSect) {
					xSectionEntity.ColorNumber = 1;
				}
				
				switch (m_DrawType) {
				case DrawType.XSectionAll: 
					{					
						xSectionEntity.Layer = LayerXSectionAll.Name;
						// The build form ID stored as the handle is what picks and
						// SetSelectedXSectionColor later match against.
						xSectionEntity.DataHandle = input.XSection.BuildFormID;					
						
						//CadControlにAdd							
						AddEntity (xSectionEntity);
						
						var data = new XSectionData (input.XSection, input.BuildForm);
						data.XSectionEntity = xSectionEntity;
						m_XSectionDataAll.Add (data);						
					}
					break;			
				case DrawType.XSectionCtrl: 
					{					
						xSectionEntity.Layer = LayerXSectionCtrl.Name;
						xSectionEntity.DataHandle = input.XSection.BuildFormID;					
						
						//CadControlにAdd							
						AddEntity (xSectionEntity);
						
						//下でコーディネートが設定されたCadLineEntityを設定するために追加しておく
						m_XSectionEntityCtrl.Add (xSectionEntity);					
					}	
					break;	
				}
			}
		}

		/// <summary>
		/// 横断データの名前をCadControlに追加
		/// </summary>
		/// <param name="xSec">X sec.</param>
		private void AddToCadCtrl_XSectionName (XSection xSec)
		{
			if (xSec.ComposedPoints.Count == 0) {
				return;
			}
			// The label sits at the first composed point in list order, offset by (5, -18), with
			// no symbol and handle 0.
			CadPointEntity pntEnt = new CadPointEntity (xSec.ComposedPoints [0].Coordinate, xSec.Name, string.Empty);
			if (m_DrawType == DrawType.XSectionAll) {
				pntEnt.Layer = LayerXSectionAll.Name;
			} else {
				pntEnt.Layer = LayerXSectionCtrl.Name;
			}
			pntEnt.Symbol = null;
			pntEnt.DataHandle = 0;
			pntEnt.NameOffset = new System.Drawing.Point (5, -18);
			AddEntity (pntEnt);
		}

		/// <summary>
		/// 構成点をCadControlに追加
		/// </summary>
		/// <param name="xSec">X sec.</param>
		private void AddToCadCtrl_ControlPoint (XSection xSec)
		{
			// Each point's handle is its index in ComposedPoints, and a later composed-point pick
			// passes that on as the index. Points on the control layer are unnamed; points on the
			// all layer are named with their code.
			for (int i = 0; i < xSec.ComposedPoints.Count; i++) {
				CadPointEntity pntEnt = null;
				if (m_DrawType == DrawType.ComposedPntsCtrl) {
					pntEnt = new CadPointEntity (xSec.ComposedPoints [i].Coordinate, string.Empty, string.Empty);
					pntEnt.Layer = LayerComposedPntsPointCtrl.Name;
				} else {
					pntEnt = new CadPointEntity (xSec.ComposedPoints [i].Coordinate, xSec.ComposedPoints [i].Code, string.Empty);
					pntEnt.Layer = LayerComposedPntsPointAll.Name;
				}
				pntEnt.DataHandle = i;
				AddEntity (pntEnt);
			}
		}

		/// <summary>
		/// 構成点のマークをCadControlに追加
		/// </summary>
		/// <param name="xSection">X section.</param>
		private void AddToCadCtrl_ControlPntIcon (XSection xSection)
		{	
			if (xSection != null && xSection.ComposedPoints != null) {
				int idx = 0;
				foreach (var item in xSection.ComposedPoints) {
					// Control points become icons, green when already measured and red otherwise,
					// with the composed point ID as handle. Other points become plain unnamed
					// points whose handle is their position in the list. A missing image skips the
					// icon, but the position counter still advances.
					if (item.Control) {
						Drawable img;
						if (item.MeasuredFormCtrl) {
							img = AppResources.GetImage (Resource.Drawable.PointGreen);
						} else {
							img = AppResources.GetImage (Resource.Drawable.PointRed);
						}
						if (img != null) {
							var icon = new CadIconEntity (img);
							icon.Location = item.Coordinate;			
							icon.DataHandle = item.ComposedPntID;
							icon.Layer = LayerComposedPntsIconCtrl.Name;
							AddEntity (icon);
						}
					} else {
						var point = new CadPointEntity (item.Coordinate, string.Empty, string.Empty);
						point.DataHandle = idx;
						point.Layer = LayerComposedPntsIconCtrl.Name;
						AddEntity (point);
					}
					idx++;
				}
				
			}
		}
		#endregion

	
		/// <summary>
		/// 既存のXSectionに選択されたXSection情報をセットする
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="xSection">X section.</param>
		private void SetSelectedXSectionData (XSectionCallBackData input, ref XSection xSection)
		{
			XSectionControlEx.SetSelectedXSectionData_WithoutMeasuredCheck (DataCenter, ref xSection, input.XSection.DbXSection, input.BuildForm);
		}

		/// <summary>
		/// 横断図面上に描画するとき構成点が存在するかどうか
		/// </summary>
		/// <returns>true表示する,false表示しない</returns>
		/// <param name="input">Input.</param>
		private bool IsUseTheBuildForm (XSectionCallBackData input)
		{
			// Returns true when there is no build form. It returns false only when the first build
			// form's lowest three attribute bits are all zero and the section's lowest three bits
			// equal 4. Example: build form attributes 8 (8 & 7 = 0) with section attributes 12 (12
			// & 7 = 4) give false; section attributes 13 (13 & 7 = 5) give true.
			int exceptValue = 7;
			
			if (input.BuildForm == null || input.BuildForm.Count == 0) {
				return true;
			}
			
			if ((input.BuildForm [0].Attributes & 7) == 0 && (input.XSection.DbXSection.Attributes & exceptValue) == 4) {
				return false;
			}
			return true;
		}		

		
		private void Sound_Pic ()
		{
		}

		/// <summary>
		/// Carries one section, its build form and the pick event into a callback. SetBuildForm
		/// fills BuildForm before Set is called, and the pick event is null while drawing.
		/// </summary>
		internal class XSectionCallBackData
		{	
			private XSection m_XSection;
			private List<DbBuildForm> m_BuildForm;
			private CadControl.SelectEntityEventArgs m_e;

			public XSection XSection {
				get { return m_XSection; }
			}

			public List<DbBuildForm> BuildForm {
				get { return m_BuildForm; }
				set { m_BuildForm = value; }
			}

			public CadControl.SelectEntityEventArgs e {
				get { return m_e; }
			}

			public void Set (XSection xSec, CadControl.SelectEntityEventArgs e)
			{
				m_XSection = xSec;
				m_e = e;
			}
		}		

		/// <summary>
		/// Selects the target layer and callback behaviour; ComposedPntsIcon is used only by
		/// DrawFormContrlData.
		/// </summary>
		private enum DrawType
		{
			XSectionCtrl,
			XSectionAll,
			ComposedPntsCtrl,
			ComposedPntsAll,
			ComposedPntsIcon,
		}

		/// <summary>
		/// Returning true stops CallBackMain at the current section.
		/// </summary>
		private delegate bool DrawXSectionMainDelegate (XSectionCallBackData input);
		#endregion
		#region  データの削除

		/// <summary>
		/// 新規選択の場合表示されたレイヤのデータを削除
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void ClearRoadData (DataCenter instance)
		{
			// Unlike SetupRoadData, this needs no selected alignment. It leaves empty road layers
			// in place and both section lists empty.
			if (!Check (instance, false)) {
				return;
			}
			if (m_RecordControl == null) {
				m_RecordControl = new FormCtrlControl (instance);
			}
			DeletaLayer_Road ();	
			CreateLayer_Road ();
			this.m_XSectionDataAll.Clear ();
			this.m_XSectionDataCtrl.Clear ();
		}
		#endregion
		#region  座標再描画
		/// <summary>
		/// 座標のみを再描画します
		/// </summary>
		/// <param name="instance">Instance.</param> 
		public void DrawCoordinate (DataCenter instance)
		{
			// After the base redraw, the intermediate and intersection layers are shown as well.
			base.DrawCoordinate (instance);
			VisibleCoordinateMid = true;
			VisibleCoordinateIP = true;
		}
		/// <summary>
		/// すべてのレイヤーを再描画
		/// </summary>
		/// <param name="instance">Instance.</param>
		/// <param name="roadCadComp">Road cad comp.</param>
		public void DrawCoordinate (DataCenter instance, RoadCadControl roadCadComp)
		{
			SetInstanceCoordinate (instance, roadCadComp);		
			VisibleCoorinateLayer = true;
			VisibleCoordinateMid = true;
			VisibleCoordinateIP = true;
		}
		#endregion

		#region 路線用横断図
		/// <summary>
		/// 路線用横断図
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void DrawXSectionAll (DataCenter instance)
		{					
			// SetInstanceCoordinate must run before SetInstance, because SetInstance does not copy
			// the intersection layer; that layer reference comes only from the first call.
			SetInstanceCoordinate (instance, instance.RoadCadControl);
			SetInstance (instance, instance.RoadCadControl);
			DoInvisibleAllLayer ();		
			
			VisibleCenterLine = true;
			VisibleXSectionAll = true;
		}

		/// <summary>
		/// Roadcontrolの全てのパラーメータをインスタンースにセット
		/// </summary>
		/// <param name="instance">Instance.</param>
		/// <param name="roadCadControl">Road cad control.</param>
		private void SetInstance (DataCenter instance, RoadCadControl roadCadControl)
		{
			// The section lists are shared by reference with the source control, not copied, so a
			// change made through either control, such as clearing, shows in both. Layers go
			// through CopyLayer.
			DataCenter = instance;
			Duplicate (roadCadControl);
			m_XSectionDataAll = roadCadControl.XSectionDataAll;
			m_XSectionDataCtrl = roadCadControl.XSectionDataCtrl;
			
			LayerCenterLine = CopyLayer (roadCadControl.LayerCenterLine);
			LayerXSectionAll = CopyLayer (roadCadControl.LayerXSectionAll);
			LayerXSectionCtrl = CopyLayer (roadCadControl.LayerXSectionCtrl);
			LayerComposedPntsPointAll = CopyLayer (roadCadControl.LayerComposedPntsPointAll);
			LayerComposedPntsIconAll = CopyLayer (roadCadControl.LayerComposedPntsIconAll);
			LayerComposedPntsPointCtrl = CopyLayer (roadCadControl.LayerComposedPntsPointCtrl);
			LayerComposedPntsIconCtrl = CopyLayer (roadCadControl.LayerComposedPntsIconCtrl);
			LayerCoordinateMid = CopyLayer (roadCadControl.LayerCoordinateMid);
			LayerCoordinateEM = CopyLayer (roadCadControl.LayerCoordinateEM);
		}

		/// <summary>
		/// Hides everything so each view method can then show only its own layers; the all-sections
		/// setter used here creates that layer if it is missing.
		/// </summary>
		private void DoInvisibleAllLayer ()
		{
			VisibleCoorinateLayer = false;
			VisibleCenterLine = false;
			VisibleXSectionAll = false;
			VisibleComposedPntsPointAll = false;
			VisibleComposedPntsIconAll = false;
			VisibleXSectionCtrl = false;
			VisibleComposedPntsPointCtrl = false;
			VisibleComposedPntsIconCtrl = false;
			VisibleCoordinateEM = false;
			VisibleCoordinateMid = false;
			VisibleCoordinateIP = false;
		}

		/// <summary>
		/// Draws every section line of the DataCenter's road control again through a separate
		/// CadDraw, from each entity's start to end point in the black-or-white color. Each entry
		/// must have its line entity.
		/// </summary>
		public void DrawXSectionAllEx (DataCenter instance)
		{
			if (instance != null) {
				if (instance.RoadCadControl != null) {
					if (instance.RoadCadControl.XSectionDataAll != null) {
						CadDraw draw = new CadDraw (this);
						foreach (var item in instance.RoadCadControl.XSectionDataAll) {							
							CadDraw.CadDrawColor color = CadDraw.CadDrawColor.BlackOrWhite;
							draw.DrawLine (item.XSectionEntity.LocationStart, item.XSectionEntity.LocationEnd, color);
						}
						
					}
				}
			}
		}
		#endregion
		#region  全体出来形管理
		#region  全体出来形管理点
		/// <summary>
		/// 全体出来形管理点
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void DrawComposedPntAll (DataCenter instance)
		{
			SetInstanceCoordinate (instance, instance.RoadCadControl);
			SetInstance (instance, instance.RoadCadControl);
			DoInvisibleAllLayer ();		
			
			VisibleCenterLine = true;
			VisibleXSectionAll = true;
			VisibleComposedPntsPointAll = true;
		}
		#endregion

		#region 出来形管理点
		/// <summary>
		/// 出来形管理横断
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void DrawXSectionCtrl (DataCenter instance)
		{		
			// Control section view: after hiding all layers it shows the center line and control
			// sections, then draws the measurement icons.
			SetInstanceCoordinate (instance, instance.RoadCadControl);
			SetInstance (instance, instance.RoadCadControl);
			DoInvisibleAllLayer ();	
			
			VisibleCenterLine = true;
			VisibleXSectionCtrl = true;
			
			DrawFormContrlData ();		
		}


		/// <summary>
		/// Does nothing without control sections. Otherwise it recreates the icon layer so repeated
		/// calls replace the icons, marks each control section with the recorded measurements, and
		/// draws the icons in ComposedPntsIcon mode.
		/// </summary>
		private void DrawFormContrlData ()
		{
			//二回目は消去する
			if (m_XSectionDataCtrl == null || m_XSectionDataCtrl.Count == 0) {
				return;
			}
			
			DeleteLayer_ComposedPntsIconCtrl ();
			CreateLayer_ComposedPntsIconCtrl ();
			
			if (m_RecordControl == null) {
				m_RecordControl = new FormCtrlControl (DataCenter);
			}
			
			List<FormControlMeasurePoint> list = m_RecordControl.GetRecordMeasurePointListEx ();
			for (int i = 0; i < m_XSectionDataCtrl.Count; i++) {
				var xSec = m_XSectionDataCtrl [i].XSection;
				// Marking the sections before drawing matters, because AddToCadCtrl_ControlPntIcon
				// reads each point's MeasuredFormCtrl to choose between the green and red image.
				XSectionControlEx.SetSelectedXSectionMeasuredEx (list, ref xSec);
			}
			
			m_DrawType = DrawType.ComposedPntsIcon;
			CallBackMain (m_XSectionDataCtrl, null, CallBack_AddEntityXSection);
			
			VisibleComposedPntsIconCtrl = true;
		}
		#endregion

		#region  出来形管理用構成点
		public void DrawComposedPntCtrl (DataCenter instance)
		{
			SetInstanceCoordinate (instance, instance.RoadCadControl);
			SetInstance (instance, instance.RoadCadControl);
			DoInvisibleAllLayer ();		
			
			VisibleCenterLine = true;
			VisibleXSectionCtrl = true;
			VisibleComposedPntsPointCtrl = true;			
			DrawFormContrlData ();	
		}

		#endregion
		#endregion
		#region 中心線
		/// <summary>
		/// 中心線
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void DrawCenterLine (DataCenter instance)
		{
		  // Any exception during setup is caught, and the alignment's length on the DataCenter is
		  // set to 0. That shrinks the range CallBackMain walks to the alignment's start distance.
		  try {
				DataCenter = instance;
				DeleteLayer_CenterLine ();
				CreateLayer_CenterLine ();
				CreateLayer_CoordinateEM ();
				SetupCenterLine (instance.Horizontal.HorizontalID, LayerCenterLine, LayerCoordinateEM);
				VisibleCenterLine = true;
				VisibleCoordinateEM = true;
			} catch {
				//SACRA単独の時にScaleがおかしくなるのを修正
				//もっと適切に修正する方法がわかればここの修正を外して修正する方がベターです
				DataCenter.Horizontal.Length = 0;
			}

			
		}
		#endregion

		#region 中間点

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="instance">Instance.</param>
		/// <param name="layer">Layer.</param>
		public void DrawIntermediatePnt (DataCenter instance, CadLayer layer)
		{
			SetIntermediatePnt (instance, layer);
		}
		#endregion

		#region 要素
		/// <summary>
		/// 要素
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="coordStart">Coord start.</param>
		/// <param name="coordEnd">Coord end.</param>
		public void DrawElement (DataCenter instance, int index, ref Coordinate coordStart, ref Coordinate coordEnd)
		{
			// Recreating the element layer clears what an earlier call drew there.
			DataCenter = instance;
			DeleteLayer_Element ();
			CreateLayer_Element ();
			
			LayerElement.Visible = true;
			
			SetupElementData (instance, index, LayerElement, ref coordStart, ref coordEnd);
		}

		CadLayer LayerElement { get; set; }

		/// <summary>
		/// 要素情報レイヤー作成
		/// </summary>
		private void CreateLayer_Element ()
		{	
			if (LayerElement == null) {
				LayerElement = CreateCadLayer (Const_ElementLayerName, false);
				AddLayer (LayerElement);
			}
		}

		/// <summary>
		/// 要素情報レイヤー削除
		/// </summary>
		public void DeleteLayer_Element ()
		{	
			if (LayerElement != null) {
				DeleteLayer (LayerElement.Name);
				LayerElement = null;
			}
		}

		private bool VisibleElement {
			set {
				if (LayerElement != null) {
					LayerElement.Visible = value;
					EditLayer (LayerElement);
				}
			}
		}

		/// <summary>
		/// 要素情報レイヤー描画
		/// </summary>
		private void SetupElementData (DataCenter dc, int index, CadLayer layer, ref Coordinate coordStart, ref Coordinate coordEnd)
		{	
			// Zero-length elements (absolute length below 1e-7) are removed, walking backwards so
			// RemoveAt does not shift unvisited items. Index counts positions in this filtered
			// list and must lie within it.
			var listElemDb = DbGmElement.GetGmElementListFromDB (DataCenter.DBConnection, DataCenter.Horizontal.HorizontalID);
			
			//距離０から描くと起点線、終点線が表示されない為
			for (int i = listElemDb.Count - 1; i >= 0; i--) {
				if (Math.Abs (listElemDb [i].Length) < 0.0000001) {	
					listElemDb.RemoveAt (i);
				}
			}
			
			int first = 0;
			int last = 0;
			
			// The highlighted element is drawn with one neighbour on each side when there is one.
			// Example: with five elements, index 2 draws 1 to 3, index 0 draws 0 to 1, and index 4
			// draws 3 to 4.
			if (index == 0) {
				first = index;
			} else {
				first = index - 1;
			}
			
			if (index == listElemDb.Count - 1) {
				last = index;
			} else {
				last = index + 1;
			}
			
			for (int i = first; i <= last; i++) {
				DbGmElement elemDb = listElemDb [i];

				bool isCoordinate = (i == first) ? true : false;
				
				// Only the selected element gets color 1 and width 4; its neighbours use 0 and 1.
				int color = i == index ? 1 : 0;
				int width = i == index ? 4 : 1;
				
				// The selected element's start point is also drawn when its ID differs from the
				// first element's end point ID, so a break in the chain still shows its point.
				if (i == index && elemDb.StartPntID != listElemDb [first].EndPntID) {
					isCoordinate = true;
				}

				// Fresh objects are passed in and replaced by the looked-up coordinates; a null
				// from the lookup skips the copy below.
				DbCoordinate s = new DbCoordinate ();
				DbCoordinate e = new DbCoordinate ();

				DrawElementLineAndCoordinate (elemDb, color, width, isCoordinate, layer, ref s, ref e);

				// Together the two refs give the extent of what was drawn. Both start at the first
				// element's start point, and coordEnd then moves to the last element's end point.
				if (i == first) {
					if (s != null)
						coordStart = coordEnd = s.CoordValue;
				}
				if (i == last) {
					if (e != null)
						coordEnd = e.CoordValue;
				}
			}
		}
		#endregion
				

		#region  横断選択
		public void SelectedXSectionCtrl (CadControl.SelectEntityEventArgs e, EventHandler callBack)
		{
			SelectedFunc (DrawType.XSectionCtrl, e, callBack);
		}

		public void SelectedXSectionAll (CadControl.SelectEntityEventArgs e, EventHandler callBack)
		{
			SelectedFunc (DrawType.XSectionAll, e, callBack);
		}
		event EventHandler m_CallBack_SelectedXSection;
		List<CadLineEntity> m_SelectedXSectionEntity = new List<CadLineEntity> ();

		/// <summary>
		/// 選択情報を取得
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="e">E.</param>
		/// <param name="callBackUser">Call back user.</param>
		private void SelectedFunc (DrawType type, CadControl.SelectEntityEventArgs e, EventHandler callBackUser)
		{

			// All selection state is reset before use and again afterwards, so nothing from one
			// pick carries into the next.
			ReleaseSelection ();
			m_SelectedXSectionEntity.Clear ();
			m_PointEntity = null;
			m_DrawType = type;
			// The user callback is kept in a field because the callbacks run through CallBackMain
			// raise it. It is cleared after firing, so it fires at most once per pick.
			m_CallBack_SelectedXSection = callBackUser;
			CheckSelectedEntity (type, e);			
			LoadSelectedEntityCallBackMain (e, CallBack_SelectedEntity);
			m_SelectedXSectionEntity.Clear ();
			m_PointEntity = null;
		}

		/// <summary>
		/// パラメータに交点の位置座標が入るかどうかの確認用パラメータ
		/// </summary>
		CadPointEntity m_PointEntity = null;

		/// <summary>
		/// 選択された情報を判断する
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="e">E.</param>
		private void CheckSelectedEntity (DrawType type, CadControl.SelectEntityEventArgs e)
		{
			string lengthLine = string.Empty;
			string layerPnts = string.Empty;
			// Switches on m_DrawType, which SelectedFunc has just set to the same value as type.
			switch (m_DrawType) {
			case DrawType.XSectionAll:
			case DrawType.ComposedPntsAll:
				lengthLine = Const_XSectionAllLayerName;
				layerPnts = Const_ComposedPntsPointAllLayerName;
				break;
			case DrawType.XSectionCtrl:				
			case DrawType.ComposedPntsCtrl:
				lengthLine = Const_XSectionCtrlLayerName;
				layerPnts = Const_ComposedPntsPointCtrlLayerName;
				break;				
			}
			
			// All lines on the section layer are collected, while for points only the last one
			// found on the composed-point layer is kept.
			foreach (var item in e.EntityList) {
				
				if (item.Type == CadEntity.EntityType.Line && item.Layer == lengthLine) {					
					CadLineEntity xSecEnt = (CadLineEntity)item;
					m_SelectedXSectionEntity.Add (xSecEnt);
				}				
				if (item.Type == CadEntity.EntityType.Point && item.Layer == layerPnts) {
					m_PointEntity = (CadPointEntity)item;
				}
			}			
		}


		/// <summary>
		/// 選択された情報を判断したのちにCallBackメソッドを呼び出して選択された横断や座標を判断する		
		/// </summary>
		/// <param name="e">E.</param>
		/// <param name="callBack">Call back.</param>
		private bool LoadSelectedEntityCallBackMain (CadControl.SelectEntityEventArgs e, DrawXSectionMainDelegate callBack)
		{	
			// Returns true when no section line was picked and false only when the matching list
			// is empty; SelectedFunc ignores the result.
			if (m_SelectedXSectionEntity.Count > 0) {
	
				List<XSectionData> xSections = null;

				switch (m_DrawType) {
				case DrawType.XSectionAll:
				case DrawType.ComposedPntsAll:
					xSections = m_XSectionDataAll;
					break;
				case DrawType.XSectionCtrl:				
				case DrawType.ComposedPntsCtrl:
					xSections = m_XSectionDataCtrl;
					break;
				}
				
				if (xSections == null || xSections.Count == 0) {
					return false;
				}
				CallBackMain (xSections, e, callBack);
			}
			return true;
		}

		/// <summary>
		/// 横断図追加/横断図+座標追加の挙動を変更する
		/// Entitieのレイヤー情報、構成点の有無、横断図の選択判定、構成点の選択判定を行う
		/// </summary>
		/// <returns><c>true</c>, if call back_ selected entities was found, <c>false</c> otherwise.</returns>
		/// <param name="input">Input.</param>
		private bool CallBack_SelectedEntity (XSectionCallBackData input)
		{
			// A section is considered only when one of the picked lines carries its build form ID,
			// and excluded build forms are skipped as in drawing. A true return stops
			// CallBackMain.
			if (!CheckSelectedBuildFormID (input)) {
				return false;
			}
			
			if (!IsUseTheBuildForm (input)) {
				return false;
			}
			
			switch (m_DrawType) {
			case DrawType.XSectionAll:
			case DrawType.XSectionCtrl:
				if (SelectedEntity_XSectionModule (input)) {
					return true;
				}
				break;	
			case DrawType.ComposedPntsAll:
			case DrawType.ComposedPntsCtrl:
				// In composed-point modes the same build form ID match is checked through each
				// picked line, and the first match raises the callback.
				for (int i = 0; i < m_SelectedXSectionEntity.Count; i++) {
					if (SelectEntity_XSectionComposedPnt (m_SelectedXSectionEntity [i].DataHandle, input)) {
						return true;
					}
				}
				break;				
			}
			return false;
		}

		/// <summary>
		/// 選択したデータが、実際に格納されているかどうかチェック
		/// </summary>
		/// <returns><c>true</c>, if selected build form I was checked, <c>false</c> otherwise.</returns>
		/// <param name="input">Input.</param>
		private bool CheckSelectedBuildFormID (XSectionCallBackData input)
		{
			//選択されたのが、横断側の何かならばFalse
			foreach (var item in m_SelectedXSectionEntity) {
				if (item.DataHandle == input.XSection.BuildFormID) {
					return true;
				}
			}			
			return false;
		}
		
		/// <summary>
		/// 横断構成点
		/// </summary>
		/// <returns><c>true</c>, if x section composed P was selected, <c>false</c> otherwise.</returns>
		/// <param name="dataHandle">Data handle.</param>
		/// <param name="input">Input.</param>
		private bool SelectEntity_XSectionComposedPnt (int dataHandle, XSectionCallBackData input)
		{
			if (dataHandle == input.XSection.BuildFormID) {
				Sound_Pic ();
				SelectEntity_XSectionComposedPntMain (input);
				return true;
			}
			return false;
		}

		private void SelectEntity_XSectionComposedPntMain (XSectionCallBackData input)
		{
			// Without a registered callback a match is still reported to CallBackMain, but nothing
			// is raised.
			if (m_CallBack_SelectedXSection != null) {				
				switch (m_DrawType) {
				case DrawType.XSectionCtrl:
				case DrawType.XSectionAll:
					{
						// A new XSection is passed through SetSelectedXSectionData with the picked
						// section's record and build form, and the result is raised as the sender.
						XSection xSection = new XSection ();
						SetSelectedXSectionData (input, ref xSection);
						m_CallBack_SelectedXSection (xSection, EventArgs.Empty);
						m_CallBack_SelectedXSection = null;					
					}
					break;
				case DrawType.ComposedPntsCtrl:					
				case DrawType.ComposedPntsAll:
					{
						//交点の位置を探して上るためのパラメータ
						if (m_PointEntity != null) {
							// A composed-point pick needs a picked point. Its handle is its index
							// in the section's composed points, as set in
							// AddToCadCtrl_ControlPoint. With no point nothing is raised, and the
							// callback stays in the field until the next pick replaces it.
							int idx = m_PointEntity.DataHandle;
							XSection xSection = new XSection ();
							SetSelectedXSectionData (input, ref xSection);
							
							RoadComposedPntData data = new RoadComposedPntData (xSection, idx);
							m_CallBack_SelectedXSection (data, EventArgs.Empty);	
							m_CallBack_SelectedXSection = null;	
						}
					}
					
					break;
				}
			}
		}

		private bool SelectedEntity_XSectionModule (XSectionCallBackData input)
		{	
			// Several overlapping lines go through SelectedEntity_XSections; a single line is
			// matched directly by its handle.
			if (m_SelectedXSectionEntity.Count > 1) {
				return SelectedEntity_XSections (input);
			} else if (m_SelectedXSectionEntity.Count == 1) {
				return SelectEntity_XSectionComposedPnt (m_SelectedXSectionEntity [0].DataHandle, input);
			}
			return false;
		}

		private bool SelectedEntity_XSections (XSectionCallBackData input)
		{
			m_ContextMenuData.Clear ();
			if (input.XSection.XSectChg) {
				var list = XSectionControlEx.DbXSectionToXSections (DataCenter, input.XSection.DbXSection, true, DataCenter.XSectType);
				for (int i = 0; i < list.Count; i++) {
					
				}				
				
				if (input.e != null) {
					var popup = new System.Drawing.Point (input.e.mea.X, input.e.mea.Y);
				} else {
					var popup = new System.Drawing.Point (0, 0);
				}
				
				return true;
			} else {
				// For a section without the change flag, the first picked line whose handle equals
				// this section's build form ID selects it.
				for (int i = 0; i < m_SelectedXSectionEntity.Count; i++) {
					if (SelectEntity_XSectionComposedPnt (m_SelectedXSectionEntity [i].DataHandle, input)) {
						return true;
					}
				}
			}
			return false;
		}

		void contextMenu_item_Click (object sender, EventArgs e)
		{
		}


		class XSectionsContextMenuData
		{
			private int m_BuildFormID;

			public int BuildFormID {
				get { return m_BuildFormID; }
				set { m_BuildFormID = value; }
			}

			public XSection m_XSection;

			public XSection XSection {
				get { return m_XSection; }
				set { m_XSection = value; }
			}
		}

		List<XSectionsContextMenuData> m_ContextMenuData = new List<XSectionsContextMenuData> ();

		#endregion
		#region 構成点		

		public void SelectedComposedPntCtrl (CadControl.SelectEntityEventArgs e, EventHandler callBack)
		{
			SelectedFunc (DrawType.ComposedPntsCtrl, e, callBack);
		}

		/// <summary>
		/// 全体出来形管理点の座標をCallBackで返す
		/// </summary>
		/// <param name="e">E.</param>
		public void SelectedComposedPntAll (CadControl.SelectEntityEventArgs e, EventHandler callBack)
		{
			SelectedFunc (DrawType.ComposedPntsAll, e, callBack);
		}

		public FormControlMeasurePoint SelectedFormControlData (CadControl.SelectEntityEventArgs e, XSection xSec)
		{
			// Starts with a placeholder entity. Only point entities on the control composed-point
			// layer are examined, and the first one that resolves to a measure point ends the
			// search.
			CadPointEntity entity = new CadPointEntity (new Coordinate (), string.Empty, string.Empty);
			string layer = Const_ComposedPntsPointCtrlLayerName;
			FormControlMeasurePoint data = null;
			
			foreach (var item in e.EntityList) {					
				if (item.Type == CadEntity.EntityType.Point && item.Layer == layer) {					
					entity = (CadPointEntity)item;
					// Named points are skipped. Control-layer composed points are created with
					// empty names.
					if (entity.Name != string.Empty) {
						continue;
					}
					//構成点から判断するとき
					if (entity.DataHandle >= 0 && xSec != null) {
						// A non-negative handle is looked up as a composed point ID among the
						// controlled measure points.
						data = m_RecordControl.FindMeasurePointByComposedPointID (entity.DataHandle, FormControlMeasurePoint.MeasureSectionType.Controled);
						if (data != null) {
							Sound_Pic ();
							break;	
						}
						entity = null;
					} else if (entity.DataHandle < 0) {
						//多い点数の記録部分から判断するとき
						List<FormControlMeasurePoint> list = m_RecordControl.GetRecordMeasurePointList (FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
						// A negative handle -n selects entry n - 1 of the extra form-control
						// records, so -1 gives index 0 and -3 gives index 2. An index past the
						// list leaves data null, and the search continues.
						int idx = Math.Abs (entity.DataHandle) - 1;
						if (list != null) {
							if (list.Count > idx) {
								data = list [idx];
							}
						}
						if (data != null) {
							Sound_Pic ();
							break;	
						}
						entity = null;
					}							
				}
			}	
			
			return data;
		}
		#endregion


		/// <summary>
		/// 現場打合会で横断変更した横断を色を変えるために探して色を変える。
		/// </summary>
		/// <param name="xSection">X section.</param>
		/// <param name="color">Color.</param>
		public void SetSelectedXSectionColor (XSection xSection, int color)
		{
			// Sections without build forms, or with build form ID 0, are ignored, since line
			// entities carry the build form ID as their handle.
			if (xSection.BuildForm.Count == 0 || xSection.BuildFormID == 0) {
				return;
			}


			SetSelectedXSectionColor (XSectionDataAll, xSection, color);
			SetSelectedXSectionColor (XSectionDataCtrl, xSection, color);
			
		}

		private void SetSelectedXSectionColor (List<XSectionData> input, XSection xSection, int color)
		{
			// Only the first line with a matching handle is recolored, and every entry must have
			// its line entity.
			foreach (var item in input) {
				if (item.XSectionEntity.DataHandle == xSection.BuildFormID) {
					item.XSectionEntity.ColorNumber = color;
					EditEntity (item.XSectionEntity);
					break;
				}
			}	
		}

		/// <summary>
		/// 現場打合時に横断変更した横断が探された場合にその横断をズームウィンドウに取得する
		/// </summary>
		/// <param name="xSection">X section.</param>
		public void SetSelectedZoomWindow (XSection xSection)
		{
			// Needs a saved section and at least two composed points. The zoom window spans the
			// first and last composed points in list order.
			if (xSection.DbXSection.XSectionID == 0) {
				return;
			}

			if (xSection.ComposedPoints == null || xSection.ComposedPoints.Count < 2) {
				return;
			}
			Coordinate[] arr = new Coordinate[2];
			arr [0] = xSection.ComposedPoints [0].Coordinate;
			arr [1] = xSection.ComposedPoints [xSection.ComposedPoints.Count - 1].Coordinate;
			CadDraw draw = new CadDraw (this);
			draw.ZoomWindow (arr);
		}

		#region 座標か否か



		/// <summary>
		/// 与えられた種類で周りメニューから数値を設定された場合に表示非表示を切り替える
		/// </summary>
		/// <param name="visible">If set to <c>true</c> visible.</param>
		/// <param name="searchPointType">Search point type.</param>
		public void SetVisibleCoordinateLayer (bool visible, CoordSelectModule.Type searchPointType)
		{
			
			var sortItemData = new SortItemData ();
			sortItemData.ReadSortAttribute (searchPointType);		
			// For the all-points group, the intermediate, element and intersection layers all
			// follow the element-point setting. When visible is false, every type layer is hidden
			// while the center line stays shown.
			switch (searchPointType) {				
			case CoordSelectModule.Type.CenterPoint:
				VisibleCoorinateLayer = false;
				VisibleCenterLine = true;
				VisibleCoordinateEM = true;
				VisibleCoordinateMid = true;
				break;
				
			case CoordSelectModule.Type.AllPoint:				
			case CoordSelectModule.Type.AllPointControl:
			case CoordSelectModule.Type.OfficePrint:
			case CoordSelectModule.Type.StakeoutList:
				
				VisibleCenterLine = true;
				VisibleCoorinateLayer = true;
				VisibleCoordinateCC = visible ? sortItemData.UseCC : false;
				VisibleCoordinateSS = visible ? sortItemData.UseSS : false;
				VisibleCoordinateSS_GNSS = visible ? sortItemData.UseSS_GNSS : false;
				VisibleCoordinateUDF = visible ? sortItemData.UseUDF : false;
				VisibleCoordinateBM = visible ? sortItemData.UseBM : false;
				VisibleCoordinateCP = visible ? sortItemData.UseCP : false;
				VisibleCoordinateCP_GNSS = visible ? sortItemData.UseCP_GNSS : false;
				VisibleCoordinateMid = visible ? sortItemData.UseEM : false;
				VisibleCoordinateEM = visible ? sortItemData.UseEM : false;
				VisibleCoordinateIP = visible ? sortItemData.UseEM : false;
				
				break;				
			// The center line, intermediate and intersection layers are hidden here, while the
			// element and benchmark layers are left unchanged.
			case CoordSelectModule.Type.ExceptionRoadPoint:
				VisibleCoorinateLayer = false;
				VisibleCenterLine = false;
				VisibleCoordinateMid = false;
				VisibleCoordinateIP = false;

				VisibleCoordinateCC = visible ? sortItemData.UseCC : false;
				VisibleCoordinateSS = visible ? sortItemData.UseSS : false;
				VisibleCoordinateSS_GNSS = visible ? sortItemData.UseSS_GNSS : false;
				VisibleCoordinateUDF = visible ? sortItemData.UseUDF : false;
				VisibleCoordinateCP = visible ? sortItemData.UseCP : false;
				VisibleCoordinateCP_GNSS = visible ? sortItemData.UseCP_GNSS : false;
				break;			
				
			// Only control points, their GNSS variant and benchmarks follow the settings; the
			// center line stays shown and the element, intermediate and intersection layers are
			// hidden.
			case CoordSelectModule.Type.ControlAndBMPoint:
				VisibleCoorinateLayer = false;
				VisibleCoordinateMid = false;
				VisibleCoordinateIP = false;
				VisibleCenterLine = true;
				VisibleCoordinateEM = false;
				VisibleCoordinateCP = visible ? sortItemData.UseCP : false;
				VisibleCoordinateCP_GNSS = visible ? sortItemData.UseCP_GNSS : false;
				VisibleCoordinateBM = visible ? sortItemData.UseBM : false;
				break;

			}
		}

		public enum LayerType

		{
			CoordinateCC,
			CoordinateSS,
			CoordinateSS_GNSS,
			CoordinateUDF,
			CoordinateBM,
			CoordinateCP,
			CoordinateCP_GNSS,
			CoordinateEM,
			CoordinateMid,
			CoordinateIP,
		}

		/// <summary>
		/// stringであるレイヤ名
		/// iosとAndroidで名称が違う		
		/// </summary>
		/// <returns>The layer type from string.</returns>
		/// <param name="input">Input.</param>
		public static LayerType GetLayerTypeFromString (string input)
		{
			// Exact string comparison against the layer name constants; any name not listed falls
			// back to CoordinateUDF.
			if (input == Const_CoordinateCCLayerName) {
				return LayerType.CoordinateCC;
			}
			if (input == Const_CoordinateSSLayerName) {
				return LayerType.CoordinateSS;
			}
			if (input == Const_CoordinateSS_GNSSLayerName) {
				return LayerType.CoordinateSS_GNSS;
			}
			if (input == Const_CoordinateUDFLayerName) {
				return LayerType.CoordinateUDF;
			}
			if (input == Const_CoordinateBMLayerName) {
				return LayerType.CoordinateBM;
			}
			if (input == Const_CoordinateCPLayerName) {
				return LayerType.CoordinateCP;
			}
			if (input == Const_CoordinateCP_GNSSLayerName) {
				return LayerType.CoordinateCP_GNSS;
			}
			if (input == Const_CoordinateEMLayerName) {
				return LayerType.CoordinateEM;
			}			
			
			if (input == Const_CenterLineLayerName) {
				return LayerType.CoordinateEM;
			}
			if (input == Const_CoordinateMidLayerName) {
				return LayerType.CoordinateMid;
			}
			if (input == Const_CoordinateIPLayerName) {
				return LayerType.CoordinateIP;
			}
			return LayerType.CoordinateUDF;		

		}



		#endregion

		/// <summary>
		/// 不使用のクラスのためかなり適当です。
		/// </summary>
		/// <param name="xSec">X sec.</param>
		/// <param name="buildform">Buildform.</param>
		private void SetComposedPoint (XSection xSec, DbBuildForm buildform)
		{
			var composedPnt = DbComposedPnt.GetComposedPntListFromDB (DataCenter.DBConnection, buildform.BuildFormID);
			var formCtrl = DbFormCtrlTarget.GetFormCtrlTargetListFromDB (DataCenter.DBConnection, buildform.BuildFormID);
			
			for (int i = 0; i < composedPnt.Count; i++) {
				var comp = new ComposedPoint (composedPnt [i]);
				if (m_RecordControl.CheckMeasurePointControlByComposedPoint (comp)) {
					comp.MeasuredFormCtrl = true;
				} else {
					comp.MeasuredFormCtrl = false;					
				}
				
			}
		}

		#region 器械

		/// <summary>
		/// 器械座標描画
		/// </summary>
		/// <param name="instance">Instance.</param>
		public void DrawStation (DataCenter instance)
		{
			if (!Check (instance, false)) {
				return;
			}
			// The station is drawn only for a finished setup with a non-GNSS instrument when both
			// N and E are present. In every other case the station layer is hidden rather than
			// deleted.
			if (instance.CurrentStation.SetupDone && !ConnectInstrumnetStylePrmIO.IsGNSS) {
				if (instance.CurrentStation.InstrumentCoordinate.N != null) {
					if (instance.CurrentStation.InstrumentCoordinate.E != null) {
						// Recreating the layer removes the previously drawn station point and icon
						// before the new ones are added.
						m_CadDraw.DeleteLayer (Const_InstrumentLayerName);
						m_CadDraw.CreateLayer (Const_InstrumentLayerName);						
						m_CadPointEntity = m_CadDraw.DrawPoint (instance.CurrentStation.InstrumentName, instance.CurrentStation.InstrumentCoordinate);		
						m_CadIconEntity = m_CadDraw.DrawIcon (Resource.Drawable.TS, instance.CurrentStation.InstrumentCoordinate);
						m_CadDraw.VisibleLayer (Const_InstrumentLayerName, true);
						return;
					}
				}
				UnDrawStation ();
				return;
			}
			UnDrawStation ();
		}

		/// <summary>
		/// 中心線非表示
		/// </summary>
		public void UnDrawCenterLine ()
		{
			VisibleCenterLine = false;
		}

		/// <summary>
		/// 器械点非表示
		/// </summary>
		public void UnDrawStation ()
		{
			m_CadDraw.VisibleLayer (Const_InstrumentLayerName, false);
		}
		#endregion
		
	}
}
