/*
 * Lets the user pick survey points on a CAD map to outline the polygon whose area is to be
 * computed, and keeps the picked points in AreaMapList in the order they were picked. Tapping a
 * point entity appends that point with a target icon and a line from the previous last point, and
 * redraws the closing line from the first point. Tapping an icon removes that point and joins its
 * neighbours. Whenever the map control is about to draw, the layer is deleted and recreated, and
 * every icon and line is redrawn from the list. DoWork lets the screen proceed only with at least
 * three points whose outline does not cross itself.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using System.Linq;
    using ObveDex.Mobile.App.Properties;
    using ObveDex.Mobile.Cad;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;

    /// <summary>座標面積計算入力画面Viewクラス</summary>
    public class CogoAreaInputView : BaseCoordSelectMapView
    {
        /// <summary>対象図面のレイヤー名</summary>
        private const string layerName = "CalcAreaMap";

        /// <summary>Initializes a new instance of the <see cref="CogoAreaInputView" /> class.</summary>
        /// <param name="dataCenter">The DataCenter.</param>
        /// <param name="areaMapList">The list of area map.</param>
        public CogoAreaInputView(DataCenter dataCenter, List<CogoAreaMapData> areaMapList)
            : base(dataCenter)
        {
            // The list passed in is stored here; Initialize below keeps it and creates an empty
            // list only when none was given.
            this.AreaMapList = areaMapList;

            // Initialize replaces ViewList, so the message must be added after it; if the message
            // were added before, it would be lost.
            this.Initialize();

            // This is the only item in ViewList, and it tells the user to pick the surrounding
            // points.
            this.ViewMessage.TextMain = Resources.CogoAreaMessage_SelectSurround;
            this.ViewList.Add(this.ViewMessage);

            this.LayoutType = LayoutType.Setting;
            this.ViewTitle = Resources.MainMenu_Cogo_Area;
        }

        /// <summary>
        /// Gets the area map list.
        /// </summary>
        /// <value>The the area map list.</value>
        public List<CogoAreaMapData> AreaMapList { get; private set; }

        /// <summary>
        /// Gets or sets the ViewMessage
        /// </summary>
        /// <value>The TextView.</value>
        private ViewTitle ViewMessage { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // A fresh list is created for every new view, so items from an earlier view are never
            // carried over.
            this.ViewList = new List<BaseViewObject>();

            this.ViewMessage = new ViewTitle();

            this.AreaMapList = this.AreaMapList ?? new List<CogoAreaMapData>();
        }

        /// <summary>
        /// 画面表示直前処理
        /// </summary>
        /// <returns>画面表示するかどうか</returns>
        public bool DoWork()
        {
            if (this.AreaMapList != null)
            {
                // The coordinates are collected in pick order, and that order becomes the vertex
                // order of the polygon that is checked.
                var surveyCoordinateList = new List<SurveyCoordinate>();
                foreach (var item in this.AreaMapList)
                {
                    surveyCoordinateList.Add(item.SurveyCoordinate);
                }

                // This returns false and shows a warning when the check fails; the user stays on
                // the input screen with the points kept.
                if (CheckInputData(surveyCoordinateList))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 座標面積計算ボタン選択時処理
        /// </summary>
        /// <returns>バリューチェック結果</returns>
        private static bool CheckInputData(List<SurveyCoordinate> list)
        {
            // A polygon needs at least three vertices, so with 0, 1 or 2 picked points the user is
            // asked to select data.
            if (list == null || list.Count < 3)
            {
                MesBox.ShowWarning(Resources.CommonMessage_SelectData);
                return false;
            }

            // The array has the same order as the list, because each coordinate is written to its
            // own index i.
            Coordinate[] cos = new Coordinate[list.Count];
            foreach (var v in list.Select((v, i) => new { v, i }))
            {
                cos[v.i] = v.v.Coordinate;
            }

            // Points that are valid in number are still rejected when HaveACrossPnt reports a
            // crossing, because the outline would not enclose a single area.
            if (BasicCalc3D.HaveACrossPnt(cos))
            {
                MesBox.ShowWarning(Resources.CogoAreaMessage_HaveCrossPbt);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cad地図上で選択された座標情報格納
        /// </summary>
        /// <param name="entList">選択点リスト</param>
        /// <param name="me">MouseEventArgs</param>
        public void SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                // The selected entities and the mouse event are wrapped into the argument type
                // that SearchSelectPoint reads.
                CadControl.SelectEntityEventArgs e = new CadControl.SelectEntityEventArgs(entList, me);

                // A property cannot be passed by ref, so the list is copied to a local variable.
                // It is written back only when a point was added or removed.
                List<CogoAreaMapData> areaMapList = this.AreaMapList;
                bool ret = SearchSelectPoint(this.CadDraw, e, ref areaMapList);
                if (ret)
                {
                    this.AreaMapList = areaMapList;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is shown in an unexpected-error dialog instead of propagating. The
                // list reference is then not written back.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 座標情報取得
        /// </summary>
        /// <param name="cadDraw">CadDrawインスタンス</param>
        /// <param name="e">SelectEntityEventArgsクラスのインスタンス</param>
        /// <param name="areaMapList">図面上に描いている点リスト</param>
        /// <returns>処理結果</returns>
        private static bool SearchSelectPoint(CadDraw cadDraw, CadControl.SelectEntityEventArgs e, ref List<CogoAreaMapData> areaMapList)
        {
            // Without a CadDraw nothing can be drawn or deleted. CadDraw is set only in
            // OnCadControlDrawBase, so selections made before the first draw change nothing.
            if (cadDraw != null && e != null)
            {
                List<CadPointEntity> listPoint = new List<CadPointEntity>();
                List<CadIconEntity> listIcon = new List<CadIconEntity>();

                // GetSelectPoint sorts the selected entities into the two lists created above.
                GetSelectPoint(e, ref listPoint, ref listIcon);

                // Icons take priority: if the selection contains any icon, points that were
                // selected in the same tap are ignored and nothing is added.
                if (listIcon != null && listIcon.Count > 0)
                {
                    for (int n = 0; n < listIcon.Count; n++)
                    {
                        RemoveIcon(cadDraw, listIcon[n], ref areaMapList);

                        listIcon.Clear();
                    }

                    // This returns true once an icon was selected, whatever RemoveIcon reported,
                    // so the caller writes the list back.
                    return true;
                }
                else if (listPoint != null && listPoint.Count > 0)
                {
                    for (int p = 0; p < listPoint.Count; p++)
                    {
                        // The loop stops at the first point that gets an icon, so one tap adds at
                        // most one point even when several points were hit.
                        if (DrawIcon(cadDraw, listPoint[p], ref areaMapList))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Fills the point and icon lists from the selection and returns true whenever the argument
        /// is not null, even when nothing matched. SearchSelectPoint ignores the return value and
        /// checks the list counts instead.
        /// </summary>
        private static bool GetSelectPoint(CadControl.SelectEntityEventArgs e, ref List<CadPointEntity> listPoint, ref List<CadIconEntity> listIcon)
        {
            if (e != null)
            {
                bool exPointFlag = false;

                // Entities of any type other than Point or Icon are skipped.
                foreach (CadEntity entity in e.EntityList)
                {
                    switch (entity.Type)
                    {
                        // --- ポイント情報の場合
                        case CadEntity.EntityType.Point:
                            {
                                CadPointEntity addPoint = new CadPointEntity(default(Coordinate), string.Empty, string.Empty);
                                addPoint = (CadPointEntity)entity;

                                if (listPoint == null)
                                {
                                    listPoint = new List<CadPointEntity>();
                                }

                                listPoint.Add(addPoint);
                                exPointFlag = true;
                                break;
                            }

                        // --- アイコン情報の場合
                        case CadEntity.EntityType.Icon:
                            {
                                CadIconEntity addPoint = new CadIconEntity(null);
                                addPoint = (CadIconEntity)entity;

                                if (listIcon == null)
                                {
                                    listIcon = new List<CadIconEntity>();
                                }

                                listIcon.Add(addPoint);
                                break;
                            }
                    }
                }

                // The pick sound is played only when a point entity was selected; selecting only
                // icons plays nothing.
                if (exPointFlag == true)
                {
                    //操作音
                    Sound.Play(Sound.CommonSound.Pic);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// アイコン削除処理
        /// </summary>
        /// <param name="cadDraw">CadDrawクラスのインスタンス</param>
        /// <param name="cadIconEntity">CadIconEntityクラスのインスタンス</param>
        /// <param name="areaMapList">CogoAreaMapClassクラスのリスト</param>
        /// <returns>処理結果</returns>
        private static bool RemoveIcon(CadDraw cadDraw, CadIconEntity cadIconEntity, ref List<CogoAreaMapData> areaMapList)
        {
            if (cadIconEntity != null && cadDraw != null && areaMapList != null)
            {
                // FindIndex returns -1 when no entry holds this icon, and the range check below
                // then skips all changes.
                int index = areaMapList.FindIndex(input => input.CadIconEntity == cadIconEntity);

                // Each entry's line ends at that entry's point and comes from the entry before it;
                // entry 0 holds the closing line from the last entry. Example with A,B,C,D,
                // removing C at index 2: senpai is D and kouhai is B. The line C→D and the line
                // B→C are deleted, the line B→D is stored in D, and C is removed.
                if (0 <= index && index < areaMapList.Count)
                {
                    // 先輩データ
                    CogoAreaMapData datasenpai = Util.Find(areaMapList, index + 1);

                    // 現在データ
                    CogoAreaMapData dataNow = Util.Find(areaMapList, index);

                    // 後輩データ
                    CogoAreaMapData datakouhai = Util.Find(areaMapList, index - 1);

                    // 先輩線を消す(...・・・先輩(削除位置 + 1))
                    if (datasenpai != null && datasenpai.CadLineEntity != null)
                    {
                        // The deleted line is also cleared from the entry, so the stale reference
                        // is not deleted again later.
                        cadDraw.DeleteLine(datasenpai.CadLineEntity);
                        datasenpai.CadLineEntity = null;
                    }

                    // 自分線を消す_・・・自分(削除位置)→先輩(削除位置 + 1)
                    if (dataNow != null && dataNow.CadLineEntity != null)
                    {
                        cadDraw.DeleteLine(dataNow.CadLineEntity);
                        dataNow.CadLineEntity = null;
                    }

                    // 図面データに線を書く
                    if (datakouhai != null && datakouhai.CadIconEntity != null && datasenpai != null && datasenpai.CadIconEntity != null)
                    {
                        // 線刻み_・・・後輩(削除位置 - 1)→先輩(削除位置 + 1)
                        datasenpai.CadLineEntity = DrawLine(cadDraw, datakouhai.CadIconEntity.Location, datasenpai.CadIconEntity.Location);
                    }

                    // 削除位置がLstXYBL最後尾の場合
                    //   先輩:最後の点
                    //   自分:削除点
                    //   後輩:削除前の先輩点
                    if (index == (areaMapList.Count - 1) && areaMapList.Count > 1)
                    {
                        // ★点刻みの点が最後の場合、最初の点に線を引く
                        CogoAreaMapData dataSaki = Util.Find(areaMapList, 0);
                        // When the last point is removed, the closing line held by the first entry
                        // started at the removed point. It is deleted and redrawn from the first
                        // point to datakouhai, which becomes the new last point.
                        if (dataSaki != null && dataSaki.CadLineEntity != null)
                        {
                            // 最初の点から後輩に線を引く
                            cadDraw.DeleteLine(dataSaki.CadLineEntity);
                            // If datakouhai has no icon, the first entry keeps its deleted line
                            // reference and no closing line is drawn.
                            if (datakouhai != null && datakouhai.CadIconEntity != null)
                            {
                                // 先輩 CadLineEntity、後輩 CadIconEntity
                                dataSaki.CadLineEntity = DrawLine(cadDraw, dataSaki.CadIconEntity.Location, datakouhai.CadIconEntity.Location);
                            }
                        }
                    }

                    // 削除位置が一件目の場合、先輩(削除位置 + 1)の線を消し、先頭先輩から線を引く
                    if (index == 0 && areaMapList.Count > 2)
                    {
                        // When the first point is removed, senpai becomes the new first point and
                        // receives the closing line from the last entry. Count − 1 still indexes
                        // the last entry because the removal has not happened yet, and Count > 2
                        // keeps that entry different from senpai.
                        CogoAreaMapData datasakini = Util.Find(areaMapList, areaMapList.Count - 1);

                        // 最終の点と先輩(削除位置 + 1)に線を引く
                        datasenpai.CadLineEntity = DrawLine(cadDraw, datasakini.CadIconEntity.Location, datasenpai.CadIconEntity.Location);
                    }

                    // The icon and the entry are removed last, because the rewiring above finds
                    // neighbours by index relative to the removed entry.
                    cadDraw.DeleteIcon(dataNow.CadIconEntity);

                    areaMapList.RemoveAt(index);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null when there is no CadDraw or the line could not be drawn; callers store that
        /// null as "no line".
        /// </summary>
        private static CadLineEntity DrawLine(CadDraw cadDraw, Coordinate startLocation, Coordinate endLocation)
        {
            if (cadDraw != null)
            {
                var cadLineEntity = cadDraw.DrawLine(startLocation, endLocation);
                if (cadLineEntity != null)
                {
                    // Every polygon edge, whether added, rewired or redrawn, gets the same width 8
                    // and color number 1.
                    cadLineEntity.LineWidth = 8;
                    cadLineEntity.ColorNumber = 1;
                    return cadLineEntity;
                }
            }

            return null;
        }

        /// <summary>
        /// ポイント一覧からアイコン描画処理
        /// </summary>
        /// <param name="cadDraw">CadDrawクラスのインスタンス</param>
        /// <param name="pt">ポイント描画位置</param>
        /// <param name="areaMapData">CogoAreaMapDataクラスのリスト</param>
        /// <returns>処理結果</returns>
        private static bool DrawIcon(CadDraw cadDraw, CadPointEntity pt, ref List<CogoAreaMapData> areaMapData)
        {
            // fData and lData are read before the new entry is added, so they are the current
            // first and last entries. Example: with A,B,C and a new D, A's closing line C→A is
            // replaced by A→D, and D stores the line C→D.
            if (cadDraw != null && pt != null)
            {
                // 描いたデータのポイント1件目
                var fData = Util.Find(areaMapData, 0);

                // 描いたデータのポイント最終件目
                var lData = Util.Find(areaMapData, areaMapData.Count - 1);

                // 線を今描いたポイントから先輩に描く
                CadLineEntity entityLine = null;

                // 1件目にデータがある場合、線削除
                if (fData != null && fData.CadIconEntity != null)
                {
                    // The first entry's line is the closing line to the old last point. It is
                    // replaced because the new point now closes the polygon.
                    cadDraw.DeleteLine(fData.CadLineEntity);
                    fData.CadLineEntity = null;

                    // 線刻み_1件目と新規と
                    fData.CadLineEntity = DrawLine(cadDraw, fData.CadIconEntity.Location, pt.Location);
                }

                // コードリストにデータがある場合
                if (lData != null && lData.CadIconEntity != null)
                {
                    // For the first picked point the list is empty, so entityLine stays null and
                    // the entry has no line.
                    entityLine = DrawLine(cadDraw, lData.CadIconEntity.Location, pt.Location);
                }

                // アイコン描画
                CadIconEntity entityIcon = cadDraw.DrawIcon(Resource.Drawable.Targetpo, pt.Location);
                // If the icon cannot be drawn, no entry is added and false is returned. The lines
                // drawn above stay on the map.
                if (entityIcon != null)
                {
                    // A null list is replaced so the entry can be stored; the caller receives the
                    // new list through the ref parameter.
                    if (areaMapData == null)
                    {
                        areaMapData = new List<CogoAreaMapData>();
                    }

                    // The point's name is copied so that the later calculation gets both the
                    // location and the name.
                    SurveyCoordinate target = new SurveyCoordinate(pt.Location);
                    target.PointName = pt.Name;
                    CogoAreaMapData data = new CogoAreaMapData(entityIcon, entityLine, target);
                    areaMapData.Add(data);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 地図Control描画直前処理
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            // The base drawing runs first, and the area layer is then built on top of it.
            base.OnCadControlDrawBase(cadcontrol);

            // When RoadCadControl is null, CadDraw keeps its previous value and nothing is
            // redrawn.
            if (this.RoadCadControl != null)
            {
                // CadDrawクラスのインスタンスを生成
                this.CadDraw = new CadDraw(this.RoadCadControl);

                // 選択点の入った対象図面レイヤーを一度消して新規作成
                this.CadDraw.DeleteLayer(layerName);
                // Deleting the layer first removes every icon and line drawn before, so the entity
                // references in the list are stale until DrawTargetScope replaces them.
                this.CadDraw.CreateLayer(layerName, true);

                // A property cannot be passed by ref, so a local copy is passed and the result is
                // assigned back.
                List<CogoAreaMapData> areaMapData = this.AreaMapList;

                // ターゲットの点を描く
                DrawTargetScope(this.CadDraw, ref areaMapData);

                this.AreaMapList = areaMapData;
            }
        }

        /// <summary>
        /// ターゲット点を描く
        /// </summary>
        /// <param name="cadDraw">CadDrawクラスのインスタンス</param>
        /// <param name="areaMapList">図面上に描いている点リスト</param>
        /// <returns>処理結果</returns>
        private static bool DrawTargetScope(CadDraw cadDraw, ref List<CogoAreaMapData> areaMapList)
        {
            // Returns false without drawing when either argument is null.
            if (cadDraw != null && areaMapList != null)
            {
                for (int index = 0; index < areaMapList.Count; index++)
                {
                    // 現在データ
                    CogoAreaMapData dataNow = Util.Find(areaMapList, index);

                    // 後輩データ
                    CogoAreaMapData datakouhai = Util.Find(areaMapList, index - 1);

                    // 0件目の場合、前のポイントデータは最終のポイントデータを使用する
                    if (index == 0 && areaMapList.Count > 1)
                    {
                        datakouhai = Util.Find(areaMapList, areaMapList.Count - 1);
                    }

                    // 線をクリア
                    if (dataNow != null && dataNow.CadLineEntity != null)
                    {
                        // The old line reference is dropped without DeleteLine, because the caller
                        // has just deleted the layer that held it.
                        dataNow.CadLineEntity = null;
                    }

                    // TargetMap上の線を点と点の間に描く
                    if (datakouhai != null && dataNow != null)
                    {
                        // Only the stored icon locations are read here. For index > 0, the
                        // previous entry's icon was already replaced in the prior iteration, but
                        // its location is the same.
                        dataNow.CadLineEntity = DrawLine(cadDraw, datakouhai.CadIconEntity.Location, dataNow.CadIconEntity.Location);
                    }

                    // TargetMap上のターゲットアイコンを描く
                    if (dataNow != null)
                    {
                        // The new icon replaces the stored one, so a later tap on the map finds
                        // this entry in RemoveIcon's comparison.
                        dataNow.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.Targetpo, dataNow.CadIconEntity.Location);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// CADレイヤーの破棄
        /// </summary>
        /// <param name="cadControl">CadControlインスタンス</param>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            // 対象図面レイヤーの削除
            if (this.CadDraw != null)
            {
                // CadDraw exists only after OnCadControlDrawBase has run with a control, so before
                // that there is no layer to remove.
                this.CadDraw.DeleteLayer(layerName);
            }
        }
    }
}
