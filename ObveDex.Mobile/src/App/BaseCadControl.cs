/*
 * Adds points, straight lines, arcs, clothoids and icons to the underlying CadControl, skipping
 * any whose coordinates lack N or E, and sorts coordinate points into seven named layers by point
 * type. InitializeCoordinateLayer drives the main path: it drops and recreates the coordinate
 * layers, then draws each coordinate list of the DataCenter through DrawCoordinate, whose
 * SetLayerSmbol callback picks the layer and icon. Each point drawn on that path is recorded both
 * in PointEntities and in the DataCenter's CadEntities. SetInstanceCoordinate instead takes over
 * another control's point list and copies of its layers. The layer properties are shared state,
 * and the visibility setters and SetLayerSmbol need those layers to exist. CadControlPrmIO
 * separately holds seven display flags and loads them from or saves them to RegistryMgr under one
 * key, with fixed defaults.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// コントロールプロット
    /// </summary>
    public class BaseCadControl : CadControl
    {
        // レイヤ名
        internal const string Const_CoordinateCCLayerName = "CoordinateCC";
        /// <summary>
        /// These names, with Const_CoordinateCCLayerName above, become the Name of the layers built
        /// by the CreateLayer_Coordinate helpers. DeleteLayer and entity.Layer refer to those
        /// layers by the same Name, so renaming a constant changes which layer is found.
        /// </summary>
        internal const string Const_CoordinateSSLayerName = "CoordinateSS";
        internal const string Const_CoordinateSS_GNSSLayerName = "CoordinateSS_GNSS";
        internal const string Const_CoordinateUDFLayerName = "CoordinateUDF";
        internal const string Const_CoordinateBMLayerName = "CoordinateBM";
        internal const string Const_CoordinateCPLayerName = "CoordinateCP";
        internal const string Const_CoordinateCP_GNSSLayerName = "CoordinateCP_GNSS";
        // 表示フラグ 
        private bool m_VisibleCoordinateLayer = true;
        //点情報
        private List<CadPointEntity> m_PointEntities = new List<CadPointEntity>();       
        ///--------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks>
        /// 新規にthisを生成します。
        /// </remarks>
        ///--------------------------------------------------------------
        public BaseCadControl()
        {
            // Point size, extent margin and the icon tool are set during construction, so
            // SetLayerSmbol can use ImageIconTool from the moment the control exists.
            Initialize();
        }
        /// <summary>
        /// PointSize starts at 20 and the extent margin at 15. ImageIconTool must be set before any
        /// coordinate is drawn, because SetLayerSmbol calls it for every point that reaches the
        /// callback.
        /// </summary>
        private void Initialize()
        {
            // 点の大きさの初期値
            PointSize = (Distance)20d; 
            //補正値
            SetExtentMargin(15);
            //アイコン取得ツール
            ImageIconTool = new ImageIconTool();
        }
        /// <summary>
        /// システムパラメータのコントローラー
        /// </summary>
        public DataCenter DataCenter { get; set; }
        /// <summary>
        /// 方位にチェックがあるか
        /// </summary>
        protected bool MenuItemAzimuth { get; set; }
        /// <summary>
        /// 名前・タイプを表示するか
        /// </summary>
        protected bool MenuItemNameType { get; set; }
        /// <summary>
        /// アイコン取得ツール
        /// </summary>
        protected ImageIconTool ImageIconTool { get; set; }

        ///--------------------------------------------------------------
        /// <summary>
        /// レイヤ作成
        /// </summary>
        ///--------------------------------------------------------------
        protected CadLayer CreateCadLayer(string layerName, bool visible)
        {
            // Every layer made here gets colour 0 and a solid line style; only the name and the
            // starting visibility vary. The coordinate layers are all created hidden and are shown
            // later through VisibleCoorinateLayer.
            return new CadLayer(layerName,
                                0,
                                CadEntity.LineStyle.SOLID,
                                visible);
        }

        /// <summary>
        /// 点の描画
        /// </summary>
        /// <param name="coord">座標</param>
        /// <param name="pointName">点名</param>
        /// <param name="id">DataHandle</param>
        /// <param name="layer">レイヤ</param>
        /// <param name="fcode">FCode</param>
        /// <returns></returns>
        protected CadPointEntity DrawPoint(Coordinate coord, string pointName, int id, CadLayer layer, string fcode)
        {
            // A coordinate without N or E cannot be placed, so nothing is added and null is
            // returned. Callers must allow for a null result.
            if (!coord.N.HasValue || !coord.E.HasValue) return null;

            CadPointEntity entity = new CadPointEntity(coord, pointName, fcode);
            // With a null layer, Layer is left as the CadPointEntity constructor set it.
            if (layer != null)
            {
                entity.Layer = layer.Name;
            }
            // DataHandle stores the caller's id. The DbElementPnt overload passes the coordinate's
            // CoordID here, and the shorter line and icon overloads use -1.
            entity.DataHandle = id;
            AddEntity(entity);
            return entity;
        }
        /// <summary>
        /// Unpacks the element's coordinate, point name, FCode and CoordID into the general
        /// overload, so the same N/E check and null result apply.
        /// </summary>
        protected CadPointEntity DrawPoint(DbElementPnt elem, CadLayer layer)
        {
            return DrawPoint(elem.CoordValue, elem.PointCtrl.PointName, elem.CoordID, layer, elem.PointCtrl.FCode);
        }        

        /// <summary>
        /// 直線の描画
        /// </summary>
        /// <param name="layer">レイヤ</param>
        /// <param name="start">始点</param>
        /// <param name="end">終点</param>
        ///<param name="clolor">色</param>
        ///<param name="id">DataHandle</param>
        /// <returns></returns>
        protected CadLineEntity DrawStraightLine(Coordinate start, Coordinate end, int id, int clolor, CadLayer layer)
        {            
            // Both ends need N and E. If either is missing, nothing is added and null is returned.
            if (!start.N.HasValue || !start.E.HasValue) return null;
            if (!end.N.HasValue || !end.E.HasValue) return null;
            
            CadLineEntity entity = new CadLineEntity(start, end);                                
            
            if (layer != null)
            {
                entity.Layer = layer.Name;
            }
            // The caller's colour number is used unchanged; the shorter overload passes 0.
            entity.ColorNumber = clolor;
            entity.DataHandle = id;
            AddEntity(entity);
            return entity;
        }
        protected CadLineEntity DrawStraightLine(Coordinate start, Coordinate end ,int clolor,CadLayer layer)
        {            
            // Draws without a data handle: the id is fixed at -1.
            return DrawStraightLine(start, end,-1, clolor, layer);
        }
        protected CadLineEntity DrawStraightLine(Coordinate start, Coordinate end, CadLayer layer)
        {
            // Uses id -1 and colour 0, the same colour that CreateCadLayer gives its layers.
            return DrawStraightLine(start, end, -1, 0, layer);
        }

        /// <summary>
        /// 曲線の描画
        /// </summary>
        /// <param name="layer">レイヤ</param>
        /// <param name="elem">要素計算</param>
        /// <param name="start">始点</param>
        /// <param name="end">終点</param>
        ///<param name="color">色</param>
        /// <returns></returns>
        protected CadLineEntity DrawCurveLine(DbGmElement elem, Coordinate start, Coordinate end,int color, CadLayer layer)
        {
            // Both ends need N and E before any radius or bulge is computed; otherwise null is
            // returned and no entity is added.
            if (!start.N.HasValue || !start.E.HasValue) return null;
            if (!end.N.HasValue || !end.E.HasValue) return null;

            var entity = new CadLineEntity(start, end);
            // The radius is signed by turning direction. A CCW element has R1 negated, so theta
            // and the bulge below come out negative and the arc bends the other way.
            double r1 = (double)(elem.Direction == DirectionType.CCW ? elem.R1 * (Distance)(-1d) : elem.R1);
            // A zero radius would divide by zero in the angle, so it falls through to a bulge of
            // 0, which encodes a straight segment between the two ends.
            if (r1 != 0)
            {
                // theta is the swept angle in radians, arc length over radius; for example, length
                // 10 with radius 20 gives 0.5 rad.
                var theta = elem.Length / (Distance)r1;
                // The bulge is the tangent of a quarter of the swept angle, the usual polyline arc
                // encoding. For theta 0.5 this gives tan(0.125) ≈ 0.1257; for the same arc turning
                // CCW, r1 is -20, theta is -0.5 and the bulge is ≈ -0.1257.
                entity.Bulge = Math.Tan((double)theta * 0.25);
            }
            else
            {
                entity.Bulge = 0;
            }

            if (layer != null)
            {
                entity.Layer = layer.Name;
            }
            entity.ColorNumber = color;
            AddEntity(entity);
            return entity;
        }
        protected CadLineEntity DrawCurveLine(DbGmElement elem, Coordinate start, Coordinate end, CadLayer layer)
        {
            // Colour 0 overload; the N/E checks and the bulge computation of the full overload
            // still apply.
            return DrawCurveLine(elem, start, end, 0, layer);
        }

        /// <summary>
        /// クロソイドの描画
        /// </summary>
        /// <param name="layer">レイヤ</param>
        /// <param name="elem">要素計算</param>
        /// <param name="start">始点</param>
        /// <param name="end">終点</param>
        /// <param name="color">色</param>
        ///<returns></returns>
        protected CadClothoidEntity DrawClothoidLine(DbGmElement elem, Coordinate start, Coordinate end,int color, CadLayer layer)
        {
            // Both ends need N and E; otherwise null is returned and no clothoid is added.
            if (!start.N.HasValue || !start.E.HasValue) return null;
            if (!end.N.HasValue || !end.E.HasValue) return null;            

            // Both radii are taken as they are and then negated together for a CCW element, so the
            // start and end radii carry the turning direction as a sign, as in DrawCurveLine.
            double r1 = (double)elem.R1, r2 = (double)elem.R2;
            if (elem.Direction == DirectionType.CCW)
            {
                r1 = (double)(elem.R1 * (Distance)(-1d));
                r2 = (double)(elem.R2 * (Distance)(-1d));
            }
            // The signed radii and the clothoid parameter taken from elem.A.Value are passed to
            // the entity, which works out the curve itself from these values.
            CadClothoidEntity entity = new CadClothoidEntity(start, end, (Distance)r1, (Distance)r2, (double)elem.A.Value);
            if (layer != null)
                entity.Layer = layer.Name;            
            entity.ColorNumber = color;
            AddEntity(entity);
            return entity;
        }

        protected CadClothoidEntity DrawClothoidLine(DbGmElement elem, Coordinate start, Coordinate end, CadLayer layer)
        {
            // Colour 0 overload of the clothoid drawing, with the same checks and sign handling.
            return DrawClothoidLine(elem, start, end, 0, layer); 
        }

        /// <summary>
        /// アイコンの描画
        /// </summary>
        /// <param name="layer">レイヤ</param>
        /// <param name="coord">座標</param>
        /// <param name="icon">アイコン</param>
        /// <param name="id">DataHandle</param>
        /// <returns></returns>
        protected CadIconEntity DrawIcon(Coordinate coord, Drawable icon, int id, CadLayer layer)
        {
            // Both a located coordinate and a non-null drawable are required; otherwise no entity
            // is created and null is returned.
            if (!coord.N.HasValue || !coord.E.HasValue) return null;
            if (icon == null) return null;

            CadIconEntity entity = new CadIconEntity(icon);
            // The icon entity is built from the drawable alone and positioned afterwards through
            // Location, rather than taking the coordinate in its constructor as points and lines
            // do.
            entity.Location = coord;
            entity.DataHandle = id;
            if(layer != null)
                entity.Layer = layer.Name;            
            AddEntity(entity);
            return entity;
        }
        protected CadIconEntity DrawIcon(Coordinate coord, Drawable icon, CadLayer layer)
        {
            // Draws the icon without a data handle, with id -1.
            return DrawIcon(coord,icon, -1, layer);
        }

        /// <summary>
        /// 座標値1点をピンポイントに表示する
        /// </summary>
        /// <param name="coord">座標値1点</param>
        /// <param name="layer">指定レイヤ</param>
        /// <returns></returns>
        internal CadPointEntity DrawCoordinate(DbCoordBase coord, CadLayer layer, bool flag, LayerSmbolDelegate callback)
        {
            // A null record yields null, as do a converted point type of 128 and a coordinate
            // without N or E.
            if (coord == null) return null;

            //点タイプが128だったら表示しない
            int PntType = CoordinateControl.ConvertPointType(coord.PointType);
            // ConvertPointType gives the integer code that SetLayerSmbol also switches on. Code
            // 128 is never drawn, so such records get no entity at all.
            if (PntType == 128) return null;

            //点のレイヤセット
            if (coord.CoordValue.N.HasValue && coord.CoordValue.E.HasValue)
            {
                // The entity takes its point name and FCode from PointCtrl, and its DataHandle is
                // the CoordID.
                var entity = new CadPointEntity(coord.CoordValue, coord.PointCtrl.PointName, coord.PointCtrl.FCode);
                entity.DataHandle = coord.CoordID;
                if (layer != null)
                {
                    entity.Layer = layer.Name;
                }
                // The callback runs after the caller's layer is set, so a callback such as
                // SetLayerSmbol can replace that layer. It also runs before AddEntity, so the
                // entity is added with its final layer and symbol. With flag false or a null
                // callback, only the caller's layer applies.
                if (flag)
                {
                    callback?.Invoke(coord, entity);
                }
                //描画                                
                AddEntity(entity);
                return entity;
            }
            // Reached when N or E is missing; no entity is added.
            return null;
        }
        /// <summary>
        /// 座標レイヤに値をセットする
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="pt"></param>
        private void SetLayerSmbol(DbCoordBase coord, CadPointEntity pt)
        {
            //レイヤをつける
            int _PntType = CoordinateControl.ConvertPointType(coord.PointType);
            // The converted code chooses the layer here and the icon after the switch. Branches
            // that assign a layer read a layer property that is null until CreateLayer_Coordinate
            // or SetInstanceCoordinate has set it, so those layers must exist first.
            switch (_PntType)
            {
                case 256:
                    // CC
                    pt.Layer = LayerCoordinateCC.Name;
                    break;
                // Codes 32 and 64 share the SS layers. The record's DataSource decides between SS
                // and SS_GNSS.
                case 32:
                case 64:
                    // SS
                    if (coord.DataSource != DataSource.Gnss)
                    {                    
                        pt.Layer = LayerCoordinateSS.Name;
                    }
                    else
                    {
                        pt.Layer = LayerCoordinateSS_GNSS.Name;
                    }

                    break;
                case 0:
                    // UDF
                    pt.Layer = LayerCoordinateUDF.Name;
                    break;
                case 1:
                    // CP
                    pt.Layer = LayerCoordinateCP.Name;
                    break;
                // Case labels are matched before default, so 8193 goes to CP_GNSS even though its
                // lowest bit is set, which in the default branch would lead to CC.
                case 8193:
                    // CP(GNSS)
                    pt.Layer = LayerCoordinateCP_GNSS.Name;
                    break;
                case 2:
                    // BM
                    pt.Layer = LayerCoordinateBM.Name;
                    break;
                // Codes 8 and 128 get no layer from this method, so pt.Layer stays as it was, but
                // they still receive an icon.
                case 8:
                    break;
                case 128:
                    break;
                // Other codes are reduced by bits. With bit 1 set the code becomes 1 and the point
                // goes on the CC layer; otherwise, with bit 8 set, it becomes 8 and gets no layer.
                // For example, 5 becomes 1 on CC, 12 becomes 8, and 4 stays 4 with no layer. The
                // icon lookup after the switch uses the reduced code.
                default:
                    if ((_PntType & 1) > 0)
                    {
                        _PntType = 1;
                        pt.Layer = LayerCoordinateCC.Name;
                    }
                    else if ((_PntType & 8) > 0)
                    {
                        _PntType = 8;
                    }

                    break;
            }
            //アイコンをセットする
            pt.Symbol = ImageIconTool.GetIconByPiontType(_PntType);
        }
        /// <summary>
        /// 座標値1点をピンポイントに表示する
        /// </summary>
        /// <param name="coord">座標値1点</param>
        /// <param name="layer">指定レイヤ</param>       
        /// <returns></returns>
        public CadPointEntity DrawCoordinate(DbCoordBase coord, CadLayer layer)
        {
            // The public entry passes flag true with SetLayerSmbol, so the layer argument is
            // replaced whenever the point type reaches a branch that assigns a layer.
            return DrawCoordinate(coord,layer,true, SetLayerSmbol);            
        }

        /// <summary> 
        /// 座標値の表示/非表示設定 
        /// </summary> 
        public bool VisibleCoorinateLayer
        {
            // The getter returns the last value assigned. It does not reflect the individual
            // layers, whose internal Visible setters can change them separately.
            get { return m_VisibleCoordinateLayer; }
            set
            {
                // Assigning fans out to all seven layer setters. Each setter skips a null layer
                // and otherwise updates the layer and calls EditLayer.
                m_VisibleCoordinateLayer = value;
                VisibleCoordinateCC = value;
                VisibleCoordinateSS = value;
                VisibleCoordinateSS_GNSS = value;
                VisibleCoordinateUDF = value;
                VisibleCoordinateBM = value;
                VisibleCoordinateCP = value;
                VisibleCoordinateCP_GNSS = value;
            }
        }

        /// <summary>
        /// 点情報
        /// </summary>
        public List<CadPointEntity> PointEntities
        {
            // The getter returns the list object itself. After SetInstanceCoordinate it is the
            // same object as the source control's list, so points added through either control
            // appear in both.
            get { return m_PointEntities; }
            protected set { m_PointEntities = value; }
        }
       
        
        ///--------------------------------------------------------------
        /// <summary>
        /// インスタンスの座標を描画する
        /// </summary>
        /// <param name="instance">表示座標</param>
        ///--------------------------------------------------------------
        public void DrawCoordinate(DataCenter instance)
        {
            // Layers are copied from the DataCenter's RoadCadControl and only then made visible.
            // VisibleCoorinateLayer touches only layers that exist, so reversing these calls would
            // leave the copied layers with their source visibility.
            SetInstanceCoordinate(instance, instance.RoadCadControl);
            VisibleCoorinateLayer = true;
        }               
        internal virtual void SetInstanceCoordinate(DataCenter instance, RoadCadControl roadCadControl)
        {
            // DataCenter is stored and Duplicate is called with the source control before its
            // point list and layers are taken over.
            this.DataCenter = instance;
            Duplicate(roadCadControl);            
            //点情報と(中間点を除く)Cadの点情報
            PointEntities = roadCadControl.PointEntities;
            //各レイヤー情報
            LayerCoordinateCC = CopyLayer(roadCadControl.LayerCoordinateCC);
            // Each layer is copied into a new CadLayer with the same name, colour, line style and
            // visibility. Later visibility changes here therefore alter this control's layer
            // objects, not the source's, and a null source layer stays null.
            LayerCoordinateSS = CopyLayer(roadCadControl.LayerCoordinateSS);
            LayerCoordinateSS_GNSS = CopyLayer(roadCadControl.LayerCoordinateSS_GNSS);
            LayerCoordinateUDF = CopyLayer(roadCadControl.LayerCoordinateUDF);
            LayerCoordinateBM = CopyLayer(roadCadControl.LayerCoordinateBM);
            LayerCoordinateCP = CopyLayer(roadCadControl.LayerCoordinateCP);
            LayerCoordinateCP_GNSS = CopyLayer(roadCadControl.LayerCoordinateCP_GNSS);           
        }
        protected CadLayer CopyLayer(CadLayer input)
        {
            // Returns null for null input, so layers never created on the source stay absent here
            // as well.
            if (input != null)
                return new CadLayer(input.Name, input.ColorNumber, input.LineStyle, input.Visible);
            else return null;
        }

        ///--------------------------------------------------------------
        /// <summary>
        /// 座標の初期描画
        /// </summary>
        /// <param name="instance"></param>
        ///--------------------------------------------------------------
        public void InitializeCoordinateLayer(DataCenter instance)
        {
            // DataCenter must be set first, because DrawCoordinateAndEntity adds to its
            // CadEntities. The layers are deleted before being created because each CreateLayer
            // helper builds a layer only while its property is null. Without the delete, the
            // existing layers would be reused, and the rebuilt ones start hidden.
            DataCenter = instance;
            //レイヤー削除
            DeleteLayer_Coordinate();
            //座標のレイヤを作成
            CreateLayer_Coordinate();
            //CadEntityのクリア
            instance.CoordinateControlList.CadEntities.Clear();
            //CC,SS,UDFとBMは同じデータタイプ
            foreach (DbCoordinate coord in instance.CoordinateControlList.ListCC)
            {
                // Every list goes through the same path because DrawCoordinateAndEntity takes the
                // DbCoordBase base type. The order of the loops is the order in which entities are
                // added to both lists.
                DrawCoordinateAndEntity(coord);
            }
            foreach (DbCoordinate coord in instance.CoordinateControlList.ListSS)
            {
                DrawCoordinateAndEntity(coord);
            }
            foreach (DbCoordinate coord in instance.CoordinateControlList.ListUDF)
            {
                DrawCoordinateAndEntity(coord);
            }
            foreach (DbCoordBase coord in instance.CoordinateControlList.ListBM)
            {
                DrawCoordinateAndEntity(coord);
            }
            foreach (DbControlPoint coord in instance.CoordinateControlList.ListCP)
            {
                DrawCoordinateAndEntity(coord);
            }
            // The foreach casts each element to the declared loop type, so every item in a list
            // must be of that type or the loop throws InvalidCastException.
            foreach (DbIntermediatePnt coord in instance.CoordinateControlList.ListMid)
            {
                DrawCoordinateAndEntity(coord);
            }
            //点の大きさ更新
            AdjustPointSize();
        }
        private void DrawCoordinateAndEntity(DbCoordBase input)
        {
            // Passing a null layer leaves the layer choice to SetLayerSmbol, which the public
            // DrawCoordinate overload always supplies.
            CadPointEntity _PointEntity = DrawCoordinate(input, null);
            // Skipped points, such as type 128 or a missing N/E, return null and are recorded in
            // neither list. Each drawn point goes into both PointEntities and the DataCenter's
            // CadEntities.
            if (_PointEntity != null)
            {
                m_PointEntities.Add(_PointEntity);
                DataCenter.CoordinateControlList.CadEntities.Add(_PointEntity);
            }
        }
        

        /// <summary>
        /// Creates the five groups of coordinate layers, seven layers in total counting the SS and
        /// CP GNSS variants. Layers that already exist are kept.
        /// </summary>
        protected void CreateLayer_Coordinate()
        {
            // 座標値
            CreateLayer_CoordinateCC();
            CreateLayer_CoordinateSS();
            CreateLayer_CoordinateUDF();
            CreateLayer_CoordinateBM();
            CreateLayer_CoordinateCP();
        }
        private void CreateLayer_CoordinateCC()
        {
            // Only a missing layer is created and registered with AddLayer, so repeated calls
            // never add a second layer under the same property.
            if (LayerCoordinateCC == null)
            {
                LayerCoordinateCC = CreateCadLayer(Const_CoordinateCCLayerName, false);
                AddLayer(LayerCoordinateCC);
            }
        }
        private void CreateLayer_CoordinateSS()
        {
            // The SS and SS_GNSS layers are checked and created independently, both hidden, so one
            // can exist without the other.
            if (LayerCoordinateSS == null)
            {
                LayerCoordinateSS = CreateCadLayer(Const_CoordinateSSLayerName, false);
                AddLayer(LayerCoordinateSS);
            }
            if (LayerCoordinateSS_GNSS == null)
            {
                LayerCoordinateSS_GNSS = CreateCadLayer(Const_CoordinateSS_GNSSLayerName, false);
                AddLayer(LayerCoordinateSS_GNSS);
            }
        }
        private void CreateLayer_CoordinateUDF()
        {
            if (LayerCoordinateUDF == null)
            {
                LayerCoordinateUDF = CreateCadLayer(Const_CoordinateUDFLayerName, false);
                AddLayer(LayerCoordinateUDF);
            }
        }
        private void CreateLayer_CoordinateBM()
        {
            if (LayerCoordinateBM == null)
            {
                LayerCoordinateBM = CreateCadLayer(Const_CoordinateBMLayerName, false);
                AddLayer(LayerCoordinateBM);
            }
        }
        private void CreateLayer_CoordinateCP()
        {
            // CP and CP_GNSS are handled as a pair like SS, each created hidden only when its
            // property is null.
            if (LayerCoordinateCP == null)
            {
                LayerCoordinateCP = CreateCadLayer(Const_CoordinateCPLayerName, false);
                AddLayer(LayerCoordinateCP);
            }
            if (LayerCoordinateCP_GNSS == null)
            {
                LayerCoordinateCP_GNSS = CreateCadLayer(Const_CoordinateCP_GNSSLayerName, false);
                AddLayer(LayerCoordinateCP_GNSS);
            }
        }

        /// <summary>
        /// Removes the seven coordinate layers by name and nulls each property, so a later
        /// CreateLayer_Coordinate builds fresh ones.
        /// </summary>
        protected void DeleteLayer_Coordinate()
        {
            DeleteLayer_CoordinateCC();
            DeleteLayer_CoordinateSS();
            DeleteLayer_CoordinateUDF();
            DeleteLayer_CoordinateBM();
            DeleteLayer_CoordinateCP();
        }
        private void DeleteLayer_CoordinateCC()
        {
            // A null property means the layer was never created or was already deleted, so nothing
            // is removed and calling the method twice is harmless.
            if (LayerCoordinateCC != null)
            {
                DeleteLayer(LayerCoordinateCC.Name);
                LayerCoordinateCC = null;
            }
        }
        private void DeleteLayer_CoordinateSS()
        {
            if (LayerCoordinateSS != null)
            {
                DeleteLayer(LayerCoordinateSS.Name);
                LayerCoordinateSS = null;
            }
            if (LayerCoordinateSS_GNSS != null)
            {
                DeleteLayer(LayerCoordinateSS_GNSS.Name);
                LayerCoordinateSS_GNSS = null;
            }
        }
        private void DeleteLayer_CoordinateUDF()
        {
            if (LayerCoordinateUDF != null)
            {
                DeleteLayer(LayerCoordinateUDF.Name);
                LayerCoordinateUDF = null;
            }
        }
        private void DeleteLayer_CoordinateBM()
        {
            if (LayerCoordinateBM != null)
            {
                DeleteLayer(LayerCoordinateBM.Name);
                LayerCoordinateBM = null;
            }
        }
        private void DeleteLayer_CoordinateCP()
        {
            if (LayerCoordinateCP != null)
            {
                DeleteLayer(LayerCoordinateCP.Name);
                LayerCoordinateCP = null;
            }
            if (LayerCoordinateCP_GNSS != null)
            {
                DeleteLayer(LayerCoordinateCP_GNSS.Name);
                LayerCoordinateCP_GNSS = null;
            }
        }

        /// <summary>
        /// Write-only: sets the layer's Visible flag and passes the layer to EditLayer. If the
        /// layer has not been created, the value is dropped and is not applied later.
        /// </summary>
        internal bool VisibleCoordinateCC
        {
            set
            {
                if (LayerCoordinateCC != null)
                {
                    LayerCoordinateCC.Visible = value;
                    EditLayer(LayerCoordinateCC);
                }
            }
        }
        internal bool VisibleCoordinateSS
        {
            set
            {
                if (LayerCoordinateSS != null)
                {
                    LayerCoordinateSS.Visible = value;
                    EditLayer(LayerCoordinateSS);
                }
            }
        }
        internal bool VisibleCoordinateSS_GNSS
        {
            set
            {
                if (LayerCoordinateSS_GNSS != null)
                {
                    LayerCoordinateSS_GNSS.Visible = value;
                    EditLayer(LayerCoordinateSS_GNSS);
                }
            }
        }
        internal bool VisibleCoordinateUDF
        {
            set
            {
                if (LayerCoordinateUDF != null)
                {
                    LayerCoordinateUDF.Visible = value;
                    EditLayer(LayerCoordinateUDF);
                }
            }
        }
        internal bool VisibleCoordinateBM
        {
            set
            {
                if (LayerCoordinateBM != null)
                {
                    LayerCoordinateBM.Visible = value;
                    EditLayer(LayerCoordinateBM);
                }
            }
        }
        internal bool VisibleCoordinateCP
        {
            set
            {
                if (LayerCoordinateCP != null)
                {
                    LayerCoordinateCP.Visible = value;
                    EditLayer(LayerCoordinateCP);
                }
            }
        }

        internal bool VisibleCoordinateCP_GNSS
        {
            set
            {
                if (LayerCoordinateCP_GNSS != null)
                {
                    LayerCoordinateCP_GNSS.Visible = value;
                    EditLayer(LayerCoordinateCP_GNSS);
                }
            }
        }
        /// <summary>
        /// The seven coordinate layers are null until they are created by CreateLayer_Coordinate or
        /// copied in SetInstanceCoordinate, and DeleteLayer_Coordinate nulls them again.
        /// </summary>
        protected CadLayer LayerCoordinateSS { get; set; }
        protected CadLayer LayerCoordinateSS_GNSS { get; set; }
        protected CadLayer LayerCoordinateCC { get; set; }
        protected CadLayer LayerCoordinateUDF { get; set; }
        protected CadLayer LayerCoordinateBM { get; set; }
        protected CadLayer LayerCoordinateCP { get; set; }
        protected CadLayer LayerCoordinateCP_GNSS { get; set; }
        /// <summary>
        /// Signature of the callback that DrawCoordinate invokes after setting the caller's layer
        /// and before adding the entity; SetLayerSmbol matches it.
        /// </summary>
        internal delegate void LayerSmbolDelegate(DbCoordBase coord,CadPointEntity pt);
    }

    #region CadControlで使われるパラメータ

    /// <summary>
    /// CadControlで使われる表示情報
    /// </summary>
    public class CadControlPrmIO
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CadControlPrmIO()
        {
            // A new instance holds only the defaults; Read must be called to take the values from
            // RegistryMgr.
            this.Rotation = CadControlPrmIO.DefaultValue.Rotation;
            this.Scale = CadControlPrmIO.DefaultValue.Scale;
            this.PointName = CadControlPrmIO.DefaultValue.PointName;
            this.CenterLine = CadControlPrmIO.DefaultValue.CenterLine;
            this.XSection = CadControlPrmIO.DefaultValue.XSection;
            this.Coordinate = CadControlPrmIO.DefaultValue.Coordinate;
            this.Detail = CadControlPrmIO.DefaultValue.Detail;
        }
        #endregion

        #region プロパティ
        /// <summary>方位</summary>
        public CadControl.Rotation Rotation { get; set; }
        /// <summary>縮尺</summary>
        public bool Scale { get; set; }
        /// <summary>点名表記</summary>
        public bool PointName { get; set; }
        /// <summary>中心線データ</summary>
        public bool CenterLine { get; set; }
        /// <summary>横断データ</summary>
        public bool XSection { get; set; }
        /// <summary>座標値データ</summary>
        public bool Coordinate { get; set; }
        /// <summary>詳細レイアウト</summary>
        public bool Detail { get; set; }

        #endregion
        #region 操作メソッド
        /// <summary>
        /// レジストリから読み込み
        /// </summary>
        public void Read()
        {
            // Each flag is read from its own value name under RegKeyName, with the matching
            // DefaultValue entry passed as the third argument.
            this.Rotation = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                    CadControlPrmIO.RotationReg,
                                                    CadControlPrmIO.DefaultValue.Rotation);
            this.Scale = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                CadControlPrmIO.ScaleReg,
                                                CadControlPrmIO.DefaultValue.Scale);
            this.PointName = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                    CadControlPrmIO.PointNameReg,
                                                    CadControlPrmIO.DefaultValue.PointName);
            this.CenterLine = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                    CadControlPrmIO.CenterLineReg,
                                                    CadControlPrmIO.DefaultValue.CenterLine);
            this.XSection = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                CadControlPrmIO.XSectionReg,
                                                CadControlPrmIO.DefaultValue.XSection);
            this.Coordinate = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                    CadControlPrmIO.CoordinateReg,
                                                    CadControlPrmIO.DefaultValue.Coordinate);
            this.Detail = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                CadControlPrmIO.DetailReg,
                                                CadControlPrmIO.DefaultValue.Detail);
        }
        /// <summary>
        /// 詳細レイアウトをレジストリから読み込み
        /// </summary>
        public void ReadDetail()
        {
            // Refreshes only Detail and leaves the other six properties unchanged.
            this.Detail = RegistryMgr.GetValue(CadControlPrmIO.RegKeyName,
                                                CadControlPrmIO.DetailReg,
                                                CadControlPrmIO.DefaultValue.Detail);
        }

        /// <summary>レジストリに登録</summary>
        public void Write()
        {
            // Writes all seven current values, each with its default passed as the last argument.
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.RotationReg,
                                this.Rotation,
                                CadControlPrmIO.DefaultValue.Rotation);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.ScaleReg,
                                this.Scale,
                                CadControlPrmIO.DefaultValue.Scale);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.PointNameReg,
                                this.PointName,
                                CadControlPrmIO.DefaultValue.PointName);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.CenterLineReg,
                                this.CenterLine,
                                CadControlPrmIO.DefaultValue.CenterLine);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.XSectionReg,
                                this.XSection,
                                CadControlPrmIO.DefaultValue.XSection);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.CoordinateReg,
                                this.Coordinate,
                                CadControlPrmIO.DefaultValue.Coordinate);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.DetailReg,
                                this.Detail,
                                CadControlPrmIO.DefaultValue.Detail);
        }
        /// <summary>
        /// レジストリをデフォルトに戻す
        /// </summary>
        public void Clear()
        {
            // Writes the default into six of the values; Detail is not written here and keeps its
            // stored value. This instance's properties are not changed, so Read is needed to pick
            // up the reset values.
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.RotationReg,
                                CadControlPrmIO.DefaultValue.Rotation,
                                CadControlPrmIO.DefaultValue.Rotation);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.ScaleReg,
                                CadControlPrmIO.DefaultValue.Scale,
                                CadControlPrmIO.DefaultValue.Scale);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.PointNameReg,
                                CadControlPrmIO.DefaultValue.PointName,
                                CadControlPrmIO.DefaultValue.PointName);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.CenterLineReg,
                                CadControlPrmIO.DefaultValue.CenterLine,
                                CadControlPrmIO.DefaultValue.CenterLine);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.XSectionReg,
                                CadControlPrmIO.DefaultValue.XSection,
                                CadControlPrmIO.DefaultValue.XSection);
            RegistryMgr.SetValue(CadControlPrmIO.RegKeyName,
                                CadControlPrmIO.CoordinateReg,
                                CadControlPrmIO.DefaultValue.Coordinate,
                                CadControlPrmIO.DefaultValue.Coordinate);
        }
        #endregion
        #region 内部処理
        /// <summary>
        /// All seven values live under this single key, and the constants below name each value
        /// within it.
        /// </summary>
        private static string RegKeyName { get { return @"App\CadControl"; } }

        /// <summary>
        /// Rotation is stored under the value name Azimuth, not Rotation.
        /// </summary>
        private const string RotationReg = "Azimuth";
        private const string ScaleReg = "Scale";
        private const string PointNameReg = "PointName";
        private const string CenterLineReg = "CenterLine";
        private const string XSectionReg = "XSection";
        private const string CoordinateReg = "Coordinate";
        private const string DetailReg = "Detail";
        /// <summary>
        /// Defaults shared by the constructor, Read, Write and Clear: rotation R0, XSection off and
        /// every other flag on.
        /// </summary>
        private class DefaultValue
        {
            public static readonly CadControl.Rotation Rotation = CadControl.Rotation.R0;
            public static readonly bool Scale = true;
            public static readonly bool PointName = true;
            public static readonly bool CenterLine = true;
            public static readonly bool XSection = false;
            public static readonly bool Coordinate = true;
            public static readonly bool Detail = true;
        }
        #endregion
    }
    #endregion
}
