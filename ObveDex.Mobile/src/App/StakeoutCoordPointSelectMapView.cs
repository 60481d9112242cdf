/*
 * Draws the stakeout state on the road map. After the base drawing, this map view rebuilds its own
 * layer and places an icon at every point entity whose handle matches a checked stakeout record.
 * Icon colour comes from each record's measured and recorded flags, filtered by the type that
 * StakeoutCoordPointSelectListView supplies. The option menu adds a stakeout list entry to the
 * base items.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 杭出し点座標選択画面（図形）
    /// </summary>
    public class StakeoutCoordPointSelectMapView : CoordSelectMapView
    {
        #region OptionMenuItem

        /// <summary>
        /// オプションメニュー Itemの定義
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary> 杭出し Item </summary>
            StakeoutList = 10,
            // Names the Android screens use.
            SODetailSelction = StakeoutList,
        }

        #endregion

        #region フィールド

        /// <summary>
        /// The view's own CAD layer is deleted and recreated under this name, so redraws do not
        /// pile up layers.
        /// </summary>
        private const string m_LayerName = "StakeoutCoordPointSelectMapView";

        #endregion

        #region プロパティ

        public override System.Collections.Generic.List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The base menu list is extended in place, so the stakeout item comes after all
                // base items.
                var ret = base.OptionMenuDatas;

                SelectItemData.AddMenuItem(Properties.Resources.StakeoutCoordListMenuItem_StakeoutList, OptionMenuItem.StakeoutList, ref ret);

                return ret;
            }
        }

        #endregion

        #region ファンクション

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="dataCenter">このビューのDataCenter情報</param>
        public StakeoutCoordPointSelectMapView(DataCenter dataCenter)
            : base(dataCenter)
        {
        }

        /// <summary>
        /// 画面描画要求
        /// </summary>
        /// <param name="cadcontrol">ＣＡＤコントロールインスタンス</param>
        public override void OnCadControlDrawBase(ObveDex.Mobile.Cad.CadControl cadcontrol)
        {
            try
            {
                // The base drawing runs first, so these icons are added on top of it.
                base.OnCadControlDrawBase(cadcontrol);

                // Controls other than RoadCadControl get only the base drawing.
                var road = cadcontrol as RoadCadControl;
                if (road != null)
                {
                    RoadCadControl = road;
                    CadDraw = new CadDraw(road);

                    //Layerの削除と生成
                    OnDeleteLayer(road);
                    // OnDeleteLayer clears the base layers and this view's layer, and CreateLayer
                    // deletes this layer again before creating it. Each draw therefore starts from
                    // one empty layer.
                    CreateLayer(CadDraw);

                    // Records are read from the database on every draw. A map entity gets an icon
                    // only when its DataHandle equals a record's CoordID and it is a point.
                    var db = DBManager.DbSoCoordItemInfo.SearchDB(DataCenter.DBConnection, null);
                    var entList = road.GetEntities();
                    if (db != null && entList != null)
                    {
                        var type = StakeoutCoordPointSelectListView.GetUseStakeoutType();
                        foreach (var item in db)
                        {
                            int icon = 0;
                            if (GetIconType(item, type, ref icon))
                            {
                                var ent =
                                    entList.Find((input) => (input.DataHandle == item.CoordID &&
                                        input.Type == ObveDex.Mobile.Cad.CadEntity.EntityType.Point));
                                if (ent != null)
                                {
                                    var point = ent as ObveDex.Mobile.Cad.CadPointEntity;

                                    CadDraw.DrawIcon(icon, point.Location);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception during drawing is shown in a message box instead of being passed
                // to the caller.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Itemからアイコンを取得する
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="type">抜粋条件</param>
        /// <param name="icon">アイコン結果</param>
        /// <returns>表示する場合 true</returns>
        private static bool GetIconType(DBManager.DbSoCoordItemInfo item, Use_StakeoutType type, ref int icon)
        {
            // Unchecked records get no icon. Measured records show PointYellow when recorded and
            // PointGreen otherwise, except under the not-measured filter. Unmeasured records show
            // PointRed, except under the measured filter. Example: checked, measured, not
            // recorded, filter All gives PointGreen and true.
            if (!item.Checked)
            {
                return false;
            }

            var sOInfo = new CoordSOInfo(item);

            icon = Resource.Drawable.PointRed;

            if (sOInfo.Measured)
            {
                switch (type)
                {
                    case Use_StakeoutType.All:
                    case Use_StakeoutType.StakeoutPointAll:
                    case Use_StakeoutType.StakeoutPointMeasured:
                        icon = sOInfo.Recorded ? Resource.Drawable.PointYellow : Resource.Drawable.PointGreen;
                        return true;
                    // 未測量
                    case Use_StakeoutType.StakeoutPointNotMeasured:
                        return false;
                }
            }
            else
            {
                switch (type)
                {
                    case Use_StakeoutType.All:
                    case Use_StakeoutType.StakeoutPointAll:
                    case Use_StakeoutType.StakeoutPointNotMeasured:
                        icon = Resource.Drawable.PointRed;
                        return true;
                    //  測量済の場合はなし
                    case Use_StakeoutType.StakeoutPointMeasured:
                        return false;
                }
            }
            // Filter types that no case handles return false, so no icon is drawn.
            return false;
        }

        /// <summary>
        /// レイヤー作成
        /// </summary>
        /// <param name="cadDraw">cad描画クラス</param>
        private static bool CreateLayer(CadDraw cadDraw)
        {
            // Returns false without touching any layer when cadDraw is null.
            if (cadDraw != null)
            {
                cadDraw.DeleteLayer(m_LayerName);
                cadDraw.CreateLayer(m_LayerName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// レイヤー削除処理を行う
        /// </summary>
        /// <param name="cadControl">cad図形</param>
        public override void OnDeleteLayer(ObveDex.Mobile.Cad.CadControl cadControl)
        {
            base.OnDeleteLayer(cadControl);

            // CadDraw is null until the first road draw assigns it, so only the base layers are
            // removed before then.
            if (CadDraw != null)
            {
                CadDraw.DeleteLayer(m_LayerName);
            }
        }
        #endregion
    }
}
