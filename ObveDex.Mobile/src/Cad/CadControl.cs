#pragma warning disable 1591

using System;
using System.Collections.Generic;


using System.Drawing;
using System.Drawing.Drawing2D;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Cad
{
    /// <summary>
    /// 畫面描画を行うクラスです
    /// AppIntegration版をベースに新パネルに対応させたものを追加した
    /// </summary>
    public class CadControl : IDisposable
    {

        /// <summary>
        /// 使用色。
        /// </summary>
        public enum BaseColor
        {
            /// <summary>
            /// 黒
            /// </summary>
            Black = 0,
            /// <summary>
            /// 赤
            /// </summary>
            Red = 1,
            /// <summary>
            /// 黄
            /// </summary>
            Yellow = 2,
            /// <summary>
            /// 緑
            /// </summary>
            Green = 3,
            /// <summary>
            /// 水色
            /// </summary>
            Cyan = 4,
            /// <summary>
            /// 青
            /// </summary>
            Blue = 5,
            /// <summary>
            /// 紫
            /// </summary>
            Magenta = 6,
            /// <summary>
            /// 白
            /// </summary>
            White = 7,
            /// <summary>
            /// ダークグレイ
            /// </summary>
            DKGray = 8,
            /// <summary>
            /// ライトグレイ
            /// </summary>
            LTGray = 9
        }


        /// <summary>
        /// 描画要素の位置決定用の分類用定義
        /// </summary>
        private const int ClipLeft = 0x01;           // エリア領域外
        /// <summary>
        /// Each outside side has its own bit, so CalcSeqCode can OR them together and a point
        /// beyond a corner carries two bits. ClippingLine then uses a bitwise AND of the two
        /// endpoint codes to detect that both ends lie beyond the same side.
        /// </summary>
        private const int ClipRight = 0x02;
        private const int ClipTop = 0x04;
        private const int ClipBottom = 0x08;


        /// <summary>エンティティの選択を通知するハンドラ</summary>
        public EntitySelectedHandler EntitySelected;

        /// <summary>エンティティのクリックを通知するハンドラ</summary>
        public EntitySelectedHandler EntityClicked;
        /// <summary>描画要求ハンドラ</summary>
        public EventHandler InvalidateCallback;

        /// <summary>エンティティ選択イベントのハンドラ</summary>
        /// <param name="entList">ベクターのリスト</param>
        /// <param name="me">マウスイベントパラメータ</param>
        public delegate void EntitySelectedHandler(List<CadEntity> entList, MouseEventArgs me);

        /// <summary>エンティティ選択イベント用の拡張クラス</summary>
        public class SelectEntityEventArgs : EventArgs 
        {
            /// <summary>エンティティのリスト</summary>
            public List<CadEntity> EntityList;
            /// <summary>マウスイベント</summary>
            public MouseEventArgs mea;
            /// <summary>コンストラクタ 使用禁止</summary>
            private SelectEntityEventArgs()
            {
            }
            /// <summary>コンストラクタ </summary>
            /// <param name="entityList">ベクターのリスト</param>
            /// <param name="e">マウスイベント</param>
            public SelectEntityEventArgs(List<CadEntity> entityList, MouseEventArgs e)
            {
                this.EntityList = entityList;
                mea = e;
                // A null list, which is what the SearchEntity overloads return when nothing is
                // hit, is replaced with an empty one, so code reading EntityList needs no null
                // check.
                if (this.EntityList == null)
                {
                    this.EntityList = new List<CadEntity>();
                }
            }
        }

        /// <summary>重複検出結果</summary>
        private enum ResultOverlap
        {
            /// <summary>矩形が重なっていない</summary>
            Separated,
            /// <summary>矩形の外接点を２つ以上含んでいる(Baseに包含される)</summary>
            DestIncludedInBase,
            /// <summary>矩形の外接点を全部含んでいる(Baseを包含する)</summary>
            BaseIncludedInDest,
            /// <summary>矩形が重なっている(外接点の包含以外)</summary>
            Overlapped

        }
        

        #region [Mouse Parameter逃げ]
        /// <summary>
        /// Device-pixel positions of the press and of the latest move or release. Their difference
        /// drives the pan preview offset, the drag rectangle, the dynamic zoom ratio and the pan
        /// distance applied on release.
        /// </summary>
        private Point m_MouseDown;
        private Point m_MouseMove;
        #endregion

        #region[マウス動作フラグ]

        /// <summary>マウスドラッグによる動作中を示す</summary>
        private bool m_DrawDragArea;
        /// <summary>パン動作中を示す</summary>
        private bool m_DrawDynamicPan;
        /// <summary>ダイナミズーム中を示す</summary>
        private bool m_DrawDynamicZoom;
        /// <summary>ダイナミズームのレート</summary>
        private int m_DynamicZoomRate = 0;

        #endregion[マウス動作フラグ]

        #region[マルチによるダイナミズーム]
        /// <summary>ダイナミズームのマルチに対する座標</summary>
        private Coordinate m_PrimaryCoord;
        /// <summary>ダイナミズームのマルチに対する座標</summary>
        private Coordinate m_SecondaryCoord;

        #endregion[マルチによるダイナミズーム]

        /// <summary>拡張なしのスケール(%)</summary>
        private const int DefaultScale = 100;
        /// <summary>現在の操作モード</summary>
        private OpeMode m_OperationMode = OpeMode.None;
        /// <summary>現在の操作モード</summary>
        public enum OpeMode
        {
            /// <summary>なし</summary>
            None = 0,
            /// <summary>パン</summary>
            Pan = 1,
            /// <summary>ズームウィンドウ</summary>
            ZoomWindow = 2,
            /// <summary>ポイント選択</summary>
            SelectPoint = 3,
            /// <summary>ウィンドウ選択</summary>
            SelectWindow = 4
        }
        /// <summary>回転指定</summary>
        public enum Rotation
        {
            /// <summary>0°</summary>
            R0 = 0,
            /// <summary>90°</summary>
            R90 = 1,
            /// <summary>180°</summary>
            R180 = 2,
            /// <summary>270°</summary>
            R270 = 3,
            /// <summary>
            /// The direction names are aliases with the same values as R0 to R270, so either
            /// spelling casts to the same int and selects the same row of the azimuth table.
            /// </summary>
            FORWARD = R0,
            RIGHT = R90,
            REVERSED = R180,
            LEFT = R270
        }
        /// <summary>整数変換レート(100mm)</summary>
        private const double DefaultIntRate = 10000;
        /// <summary>描画用buffer Bitmap</summary>
        private CadBitmap m_Bitmap = null;
        /// <summary>一時描画用buffer Bitmap</summary>
        private CadBitmap m_BitmapTemp = null;
        /// <summary>描画用buffer Bitmap用Graphics</summary>
        private CadGraphic m_CadGraphic = null;
        /// <summary>一時描画用buffer Bitmap用Graphics</summary>
        private CadGraphic m_CadGraphicTemp = null;
        /// <summary>画面描画用ベクター要素リスト</summary>
        private List<CadEntity> m_EntityList;
        /// <summary>描画線スタイル定義</summary>
        private uint[] m_Lines;
        /// <summary>円描画用の線パターンビットマスク</summary>
        private uint[] m_MaskPattern = new uint[]
        {
            0x00000001, 0x00000002, 0x00000004, 0x00000008,
            0x00000010, 0x00000020, 0x00000040, 0x00000080,
            0x00000100, 0x00000200, 0x00000400, 0x00000800,
            0x00001000, 0x00002000, 0x00004000, 0x00008000,
            0x00010000, 0x00020000, 0x00040000, 0x00080000,
            0x00100000, 0x00200000, 0x00400000, 0x00800000,
            0x01000000, 0x02000000, 0x04000000, 0x08000000,
            0x10000000, 0x20000000, 0x40000000, 0x80000000
        };
        /// <summary>レイヤ一定義リスト</summary>
        private Dictionary<string, CadLayer> m_LayerDictionary;
        /// <summary>ベクター描画要素</summary>
        private CadCoreParameter m_CadCoreParameter;
        /// <summary>描画領域水平サイズ(振向非考慮)</summary>
        private int m_DrawingWidth;
        /// <summary>描画領域垂直サイズ(振向非考慮)</summary>
        private int m_DrawingHeight;
        /// <summary>回転時のbitmap領域サイズ</summary>
        private Size m_RotateBitmapSize;
        /// <summary>エンティティ選択時のマージン(振向非考慮)</summary>
        private int m_SearchPointMargin;
        /// <summary>マウスの動き検出用データ</summary>
        private bool m_CanDraw;
        /// <summary>使用ペン属性</summary>
        private CadPen m_CadPen;
        /// <summary>描画中心(整数座標系)</summary>
        private IntCoordinate m_CadCenter;
        /// <summary>描画スケール(整数座標系)</summary>
        private int m_CadScale;
        /// <summary>描画要素のボーダー</summary>
        private int m_MarginAt100;
        /// <summary>表示倍率(%)</summary>
        private int m_CurrentZoom;
        /// <summary>最後に発行されたbulge定義</summary>
        private double m_CurrentBulge;
        /// <summary>最後に処理した要素の情報</summary>
        private CadEntity m_PrevCadEntity;
        /// <summary>再描画要求フラグ</summary>
        private bool m_RedrawRequest;
        /// <summary>描画領域サイズ(描画用logical座標)</summary>
        private Size m_DrawingAreaSize;
        /// <summary>ポイントのデフォルトシンボル</summary>
        private Android.Graphics.Drawables.Drawable m_DefaultPointSymbol;
        /// <summary>高解像度表示対応フラグ</summary>
        private bool m_System2XResolution;
        /// <summary>Invalidate前にZoomWindowが実行された場合に指定座標を保持する</summary>
        private bool m_ReserveZoomWindow;
        /// <summary>Invalidate前にZoomWindowが実行された場合の開始点を保持する</summary>
        private Coordinate m_ReserveZoomWindow_StartPt;
        /// <summary>Invalidate前にZoomWindowが実行された場合の終了点を保持する</summary>
        private Coordinate m_ReserveZoomWindow_EndPt;

        /// <summary>検索文字列</summary>
        private string m_SearchString;
        private const double SAT = 1;
        /// <summary>画面種類(断面選択パネル対応用)</summary>
        public enum Type
        {
            /// <summary>Road</summary>
            Road,
            /// <summary>XSection</summary>
            XSection,
            /// <summary>Vertical</summary>
            Vertical,
            /// <summary>Expand</summary>
            Expand,
            /// <summary>
            /// GNSSMap and CENTER_LINE take the next values after Expand, 4 and 5. PLAN, XSECTION
            /// and VERTICAL are aliases equal to Road, XSection and Vertical.
            /// </summary>
            GNSSMap,
            CENTER_LINE,
            PLAN = Road,
            XSECTION = XSection,
            VERTICAL = Vertical
        }

        /// <summary>CadControlコンストラクタ</summary>
        public CadControl()
        {
            // Lists, core parameters, default colours and the default layer are created here, so
            // entities and layers can be added before any bitmap exists. The bitmaps themselves
            // are created on the first OnPaint that has a non-zero canvas.
            InitializeEngine();
        }

        /// <summary>幅</summary>
        public int Width
        {
            get 
            {
                // Width and Height report the main buffer's size in device pixels and are 0 until
                // OnPaint has allocated it.
                if (m_Bitmap == null)
                {
                    return 0;
                }
                return m_Bitmap.Width; 
            }
        }
        /// <summary>高さ</summary>
        public int Height
        {
            get 
            {
                if (m_Bitmap == null)
                {
                    return 0;
                }
                return m_Bitmap.Height; 
            }
        }

        /// <summary>操作モード</summary>
        public OpeMode OperationMode
        {
            get
            {
                return m_OperationMode;
            }

            set
            {
                // A mode change repaints at once, so overlays that depend on the mode, such as the
                // zoom pad, update without further input.
                this.m_OperationMode = value;
                this.Invalidate();
            }
        }
        /// <summary>スケールの表示</summary>
        public bool ShowScale { get; set; }
        /// <summary>方位の表示</summary>
        public bool ShowAzimuth { get; set; }
        /// <summary>ズームパッドの表示</summary>
        public bool EnableZoomPad { get; set; }
        /// <summary>描画中止要求</summary>
        public bool PaintCancel { get; set; }

        /// <summary>再描画要求を送る</summary>
        public void Invalidate()
        {
            // The control never paints by itself; it only asks the host through this callback,
            // which is expected to call OnPaint. With no callback set, changes stay undrawn until
            // the host paints for another reason.
            if (this.InvalidateCallback != null)
            {
                this.InvalidateCallback(this, EventArgs.Empty);
        }
        }
        /// <summary>マウスダウンイベント処理を行う</summary>
        /// <param name="e">マウスダウンイベント</param>
        /// <returns>true:要素選択　false:要素非選択</returns>
        public bool OnMouseDown(MouseEventArgs e)
        {
            // Before the first paint there is no bitmap, so the previous press point is kept
            // rather than taking a position that cannot be mapped.
            if (m_Bitmap != null)
            {
                this.m_MouseDown.X = e.X;
                this.m_MouseDown.Y = e.Y;
            }
            // The move point starts at the press point, so a release without any movement gives a
            // zero drag offset.
            this.m_MouseMove = this.m_MouseDown;
            // Only None and SelectPoint hit-test on press; Pan, ZoomWindow and SelectWindow just
            // record the press point for the drag that follows.
            switch (this.OperationMode)
            {
                case OpeMode.None:
                case OpeMode.SelectPoint:
                    // A tap hit-tests a square of ±margin device pixels around the touch.
                    System.Collections.Generic.List<CadEntity> entList = this.SearchEntity(m_MouseDown,
                        m_SearchPointMargin);
                    // EntitySelected fires even when nothing was hit, and then receives null for
                    // the list.
                    if (this.EntitySelected != null)
                    {
                        this.EntitySelected(entList, e);
                    }
                    // SearchEntity returns null when there are no hits, so this is true only when
                    // something was found.
                    return (entList != null);
            }
            return false;
        }
        /// <summary>マウス移動イベント処理を行う</summary>
        /// <param name="e">マウス移動イベント</param>
        public void OnMouseMove(MouseEventArgs e)
        {
            if (m_Bitmap != null)
            {
                this.m_MouseMove.X = e.X;
                this.m_MouseMove.Y = e.Y;
                // While a dynamic zoom is active, a move only repaints; the zoom rate is
                // recomputed from the two points inside DrawDynamicZoom during that paint.
                if (this.m_DrawDynamicZoom)
                {
                    this.Invalidate();
                    return;
                }
               
                // Mode None treats a drag as a pan, so a plain touch drag scrolls the view without
                // switching modes.
                switch (this.OperationMode)
                {
                    case OpeMode.None:
                    case OpeMode.Pan:
                        this.m_DrawDynamicPan = true;
                        this.Invalidate();
                        break;
                    case OpeMode.ZoomWindow:
                    case OpeMode.SelectWindow:
                        this.m_DrawDragArea = true;
                        this.Invalidate();
                        break;
                    // SelectPoint ignores movement; the selection was already made on press.
                    case OpeMode.SelectPoint:
                        break;
                }
            }
        }
        /// <summary>マウスアップイベント処理を行う</summary>
        /// <param name="e">マウスアップイベント</param>
        public void OnMouseUp(MouseEventArgs e)
        {
            if (m_Bitmap != null)
            {
                this.m_MouseMove.X = e.X;
                this.m_MouseMove.Y = e.Y;

                // A dynamic zoom applies its last computed rate on release: positive values zoom
                // in and negative values zoom out by that percentage. For example a stored rate of
                // -20 becomes ZoomOut(20). A rate of 0 leaves the view unchanged.
                if (this.m_DrawDynamicZoom == true)
                {
                    if (this.m_DynamicZoomRate != 0)
                    {
                        if (m_DynamicZoomRate > 0)
                        {
                            this.ZoomIn(this.m_DynamicZoomRate);
                        }
                        else
                        {
                            this.ZoomOut(-m_DynamicZoomRate);
                        }
                    }
                }
                else
                {
                    switch (this.OperationMode)
                    {
                        case OpeMode.ZoomWindow:
                            if (this.m_DrawDragArea)
                            {
                                // Drags shorter than 10 px on both axes count as taps and do not
                                // zoom.
                                if (Math.Abs(this.m_MouseMove.X - this.m_MouseDown.X) >= 10 
                                    || Math.Abs(this.m_MouseMove.Y - this.m_MouseDown.Y) >=10)
                                {
                                    this.ZoomWindow(this.m_MouseDown, this.m_MouseMove);
                                }
                            }
                            break;
                        case OpeMode.None:
                        case OpeMode.Pan:
                            if (this.m_DrawDynamicPan)
                            {
                                // Both drag points go through DeviceToCoordinate with the same
                                // viewport and rotation, so their difference is the dragged
                                // distance in real units.
                                Coordinate start = this.DeviceToCoordinate(this.m_MouseDown);
                                Coordinate point = this.DeviceToCoordinate(this.m_MouseMove);
                                Coordinate center = this.GetCurrentViewCenter();

                                // The centre moves opposite to the drag, so the content follows
                                // the finger.
                                center.N = center.N - (point.N - start.N);
                                center.E = center.E - (point.E - start.E);

                                // Pan stores the new integer centre and requests a full redraw,
                                // which replaces the shifted bitmap preview with a freshly drawn
                                // frame.
                                this.Pan(center);
                                
                            }
                            break;
                        case OpeMode.SelectWindow:
                            // The press and release points are the opposite corners of the search
                            // window; SearchEntity sorts them, so a drag in any direction works.
                            List<CadEntity> entList = this.SearchEntity(this.m_MouseDown, this.m_MouseMove);
                            if (entList != null && this.EntitySelected != null)
                            {
                                this.EntitySelected(entList, e);
                            }
                            break;
                    }
                    //クリック
                    if (this.OperationMode == OpeMode.None || this.OperationMode == OpeMode.SelectPoint)
                    {
                        // A click search follows every release in None and SelectPoint modes,
                        // including a release that ends a pan drag in None mode. It uses the press
                        // point with the hit margin, and EntityClicked also receives null when
                        // nothing is hit.
                        List<CadEntity> entList = this.SearchEntity(this.m_MouseDown, this.m_SearchPointMargin);
                        if (this.EntityClicked != null)
                        {
                            this.EntityClicked(entList, e);
                        }
                    }
                }
                // All drag states are cleared on every mouse-up, so the next paint shows the
                // normal view.
                this.m_DrawDragArea = false;
                this.m_DrawDynamicPan = false;
                this.m_DrawDynamicZoom = false;
                // This plain Invalidate keeps m_RedrawRequest as it is. A pan or zoom applied
                // above has already set it through UpdateScreen, and otherwise only the overlays
                // are repainted over the last frame.
                this.Invalidate();
            }
        }
        /// <summary>描画イベント処理を行う</summary>
        /// <param name="canvas">描画先キャンバス</param>
        /// <returns>true:描画OK　false:描画NG</returns>

        public bool OnPaint(Android.Graphics.Canvas canvas)
        {
            // A null canvas means nothing can be drawn, and the host is told so.
            if (canvas == null) return false;

            // On the first paint, the logical size and rotated size are set from the canvas before
            // the buffers exist, so coordinate conversion has sizes to work with.
            if (m_Bitmap == null)
            {
                if (canvas.Height != 0 && canvas.Width != 0)
                {
                    this.SetBitmapSize(canvas.Width, canvas.Height);
                }
            }

            //描画用bufferの初期化
            System.Nullable<bool> initializedTemp =
                InitializeBitmap(ref m_Bitmap, ref m_CadGraphic, new Size(canvas.Width, canvas.Height));

            //一時描画用bufferの初期化
            initializedTemp = InitializeBitmap(ref m_BitmapTemp, ref m_CadGraphicTemp, new Size(canvas.Width, canvas.Height));

            // The decision uses the result for the temp buffer. Both buffers receive the same
            // canvas size, so a resize normally reallocates both in the same paint.
            if (initializedTemp == null)
            {
                //再確保
                this.RegenExtents();
                // After a resize the extent boxes are rebuilt from the entities, and the redraw
                // flag makes DrawMain repaint the new, blank temp buffer instead of blitting empty
                // content.
                this.m_RedrawRequest = true;
            }
            // InitializeBitmap returns null when it has to reallocate for a new size. That case
            // clears the extent update and forces a full redraw. False means the size is zero, and
            // nothing is painted.
            if (initializedTemp != false)
            {
                // The drawing size is refreshed from the canvas on every paint, so the rotated
                // bitmap size and the hit margin always follow the current canvas, even without a
                // resize.
                this.m_DrawingWidth = canvas.Width;
                this.m_DrawingHeight = canvas.Height;
                this.SetBitmapSize(canvas.Width, canvas.Height);
                // The hit margin is set to 30 here, which overrides the 5 set in SetBitmapSize
                // just above, so SetBitmapSize must not be moved after this line.
                this.m_SearchPointMargin = this.ConvertToDeviceLength(30, true);
            }
            else
            {
                // False from InitializeBitmap means the canvas has a zero dimension. Nothing is
                // drawn and the host sees a failed paint.
                return false;
            }

            //受け取ったグラフィックオブジェクトにバッファのイメージを描画させる
            bool Paintok = false;
            if (m_BitmapTemp != null)
            {
                // The frame is built in the temp buffer and then copied to the canvas in one
                // piece. DrawMain also copies a finished frame into m_Bitmap, which is the base
                // image for pan and zoom previews.
                Paintok = DrawMain(m_CadGraphicTemp);
                if (Paintok)
                {
                    Android.Graphics.Rect bitmapDestRect = new Android.Graphics.Rect(0, 0, canvas.Width, canvas.Height);
                    // The source and destination rectangles are the same, so the buffer is copied
                    // unscaled.
                    canvas.DrawBitmap(m_BitmapTemp.Bitmap, bitmapDestRect, bitmapDestRect, null);
                }
            }

            return Paintok;
        }
        // Bitmapを初期化
        private static bool? InitializeBitmap(ref CadBitmap bitmap, ref CadGraphic graphic, Size size)
        {
            // A canvas whose native handle has been released is treated as unallocated, so that
            // the buffers are rebuilt.
            if (graphic != null &&
                graphic.Canvas != null &&
                graphic.Canvas.Handle == System.IntPtr.Zero)
            {
                graphic = null;
                bitmap = null;
            }

            // There are three outcomes: true when buffers of this size are ready, false when none
            // can be made because a dimension is zero, and null when old buffers were replaced at
            // a new size.
            if (bitmap == null)
            {
                // 確保
                if (size.Width != 0 && size.Height != 0)
                {
                    // The bitmap is created first because the graphics wrapper is built on top of
                    // it.
                    bitmap = new CadBitmap(size.Width, size.Height);
                    graphic = new CadGraphic(bitmap);
                    return true;
                }
                return false;
            }
            else if (bitmap.Size != size)
            {
                // 再確保
                bitmap.Dispose();
                // The old graphics and bitmap are disposed before the new pair is created at the
                // requested size.
                graphic.Dispose();

                bitmap = new CadBitmap(size.Width, size.Height);
                graphic = new CadGraphic(bitmap);
                // Null tells the caller that buffers were reallocated and content must be
                // regenerated.
                return null;
            }

            return true;
        }
        /// <summary>描画メイン処理</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <returns>true:描画OK　false:描画NG</returns>
        private bool DrawMain(CadGraphic gr)
        {
            // A missing graphics object counts as success, so OnPaint still copies whatever the
            // temp buffer already holds.
            if (gr == null) return true;

            //描画操作中のビットマップ処理
            if(m_DrawDynamicPan)
            {
                //Pan
                DrawPan(gr, m_Bitmap, m_MouseMove, m_MouseDown, this.BackgroundColor);
            }
            else if(m_DrawDynamicZoom)
            {
                //DynamicZoom
                DrawDynamicZoom(gr, m_Bitmap, m_MouseMove, m_MouseDown, this.BackgroundColor, ref m_DynamicZoomRate);
            }
            else
            {
                //描画
                if (this.m_RedrawRequest)
                {
                    // Entities are redrawn only when a change asked for it. Otherwise the temp
                    // buffer keeps its last content and only the overlays below are drawn over it.
                    // A failed or cancelled redraw returns false, so OnPaint skips the copy to the
                    // canvas.
                    if (!this.Redraw(gr)) return false;
                }
                // The finished frame is copied back into m_Bitmap. Pan and dynamic zoom previews
                // then move this saved image instead of redrawing the entities.
                m_CadGraphic.DrawImage(m_BitmapTemp, 0, 0);

                // While a window drag is in progress, the dashed rectangle is drawn instead of the
                // scale, azimuth and zoom pad overlays.
                if (this.m_DrawDragArea)
                {
                    // ドラッグ操作表示
                    using (Pen pen = new Pen(this.ColorNubmerToRGB(7)))
                    {
                        pen.DashStyle = DashStyle.Dash;
                        // The rectangle starts at the smaller of each pair of coordinates and uses
                        // absolute sizes, so a drag toward the top-left still gives a positive
                        // size.
                        int x = this.m_MouseDown.X <= this.m_MouseMove.X ? this.m_MouseDown.X : this.m_MouseMove.X;
                        int y = this.m_MouseDown.Y <= this.m_MouseMove.Y ? this.m_MouseDown.Y : this.m_MouseMove.Y;
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(x, y,
                                 Math.Abs(this.m_MouseMove.X - this.m_MouseDown.X), Math.Abs(this.m_MouseMove.Y - this.m_MouseDown.Y));
                        gr.DrawRectangle(pen, rect);
                    }   
                }
                else
                {
                    // The scale bar is skipped while there are no entities, because the viewport
                    // then has no meaningful size.
                    if (this.ShowScale && this.m_EntityList.Count != 0)
                    {
                        //スケール
                        this.DrawScale(gr);
                    }

                    if (this.ShowAzimuth)
                    {
                        //方位
                        this.DrawAzimuth(gr);
                    }

                    if (this.EnableZoomPad)
                    {
                        //ズームパッド
                        if (this.OperationMode == OpeMode.Pan || this.OperationMode == OpeMode.ZoomWindow)
                        {
                            // The zoom pad is drawn only in Pan and ZoomWindow modes, and only
                            // when EnableZoomPad is set.
                            this.DrawZoomPad(gr, this.ZoomPadColorNormal);
                        }
                    }
                    
                }
            }
            return true;
        }


        //Pan時処理
        private static bool DrawPan(CadGraphic gr, CadBitmap bitmap, Point mouseMove, Point mouseDown, Color backgroundColor)
        {
            // The background is filled, then the saved frame is drawn shifted by the drag offset,
            // so the strip uncovered by the shift shows the background colour.
            if (gr != null && bitmap != null)
            {
                using (SolidBrush brushBack = new SolidBrush(backgroundColor))
                {
                    Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                    gr.FillRectangle(brushBack, rect);
                    // For example, a drag from (100,100) to (130,90) draws the saved image 30 px
                    // to the right and 10 px up.
                    gr.DrawImage(bitmap, mouseMove.X - mouseDown.X, mouseMove.Y - mouseDown.Y);
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        //DynamicZoom時処理
        private static bool DrawDynamicZoom(CadGraphic gr, CadBitmap bitmap, Point mouseMove, Point mouseDown, Color backgroundColor, ref int dynamicZoomRate)
        {
            if (gr != null && bitmap != null)
            {
                double ratio;

                //縮小時はとりあえず2倍が最大値
                ratio = (mouseDown.Y - mouseMove.Y) * 2d / bitmap.Height;

                // Dragging up makes the ratio positive and enlarges the image around the centre.
                // For example, on an 800x600 bitmap, moving up 150 px gives a ratio of 0.5, so the
                // width becomes 1200 and the image starts at x = -200. Moving down 300 px gives a
                // ratio of -1 and a zero size.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                int rectW = rect.Width + (int)(ratio * rect.Width);
                int rectH = rect.Height + (int)(ratio * rect.Height);
                int rectX = (rect.Width - rectW) / 2;
                int rectY = (rect.Height - rectH) / 2;

                // Sizes under 10 px are ignored, so when a downward drag shrinks the image too
                // far, the preview and the stored rate keep their last values.
                if (rectW >= 10 && rectH >= 10)
                {
                    // The scaled image is composed in a temporary bitmap and then copied to gr in
                    // one draw. This temporary bitmap is created and disposed on every preview
                    // frame.
                    using (CadBitmap calcBitmap = CadBitmap.CreateBitmap(bitmap.Width, bitmap.Height))
                    {
                        using (CadGraphic calcGraphic = new CadGraphic(calcBitmap))
                        {
                            using (SolidBrush brushBack = new SolidBrush(backgroundColor))
                            {
                                calcGraphic.FillRectangle(brushBack, rect);
                                Rectangle destRect = new Rectangle(rectX, rectY, rectW, rectH);
                                Rectangle srcRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                                calcGraphic.DrawImage(bitmap, destRect, srcRect, GraphicsUnit.Pixel);
                                
                                gr.DrawImage(calcBitmap, 0, 0);
                            }
                        }
                    }

                    // The ratio is rounded to a whole percent for ZoomIn/ZoomOut on release. For
                    // example, a ratio of 0.374 gives 37.
                    dynamicZoomRate = (int)((ratio) * 100 + 0.5);
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        #region[スケール、方位、ズームパッド]

        /// <summary>スケール描画処理</summary>
        /// <param name="gr">カレントグラフィックス</param>
        private void DrawScale(CadGraphic gr)
        {
            //■スケールを描画
            double actualScale = GetCurrentScale();               //表示縮尺値

            //単位換算
            //フィートの切替対応
            double adjustActualScale;                   //スケール値
            char FEET;                           //単位（メートル・フィート判定フラグ）

            // Metres are the default. The feet units convert the value and change the suffix
            // letter that follows the number.
            adjustActualScale = actualScale;
            FEET = 'm';
            switch (this.DistanceUnit)
         { 
                case Common.DistanceUnit.IFeet:
                    adjustActualScale = Distance.MeterToIFeet(actualScale);
                    FEET = 'f';
                    break;
                case Common.DistanceUnit.UFeet:
                    adjustActualScale = Distance.MeterToUFeet(actualScale);
                    FEET = 'F';
                    break;
            }

            // The value is scaled from per-pixel to the length of the 40-pixel bar.
            adjustActualScale = adjustActualScale * 40;     //ユーザ規定スケールに変更

            int length = 40;                                 //表示スケール表示長調整

            // The bar is hidden outside 0.01..10000 units.
            if (adjustActualScale > 10000) return;
            if (adjustActualScale < 0.01) return;


            if (adjustActualScale >= 1)
            {
                //10^(表示桁-1)の表現を求めて
                int figure = (int)(Math.Log10(adjustActualScale)) + 1;
                // The length is rounded up to the leading digit, and the bar is stretched to
                // match. For example, 37 units gives figure 2, workMax 10 and disp 40, so the bar
                // becomes 40*40/37 = 43 px.
                double workMax = Math.Pow(10, figure - 1);

                //切り上げて表示スケールを算出
                double disp = (Math.Ceiling(adjustActualScale / workMax)) * workMax;

                //表示部調整
                length = (int)(length * disp / adjustActualScale);

                // The rounded value replaces the raw one, so the label shows the same round number
                // that the stretched bar represents.
                adjustActualScale = disp;
            }

            //表示データ編集
            string Disp;
            // Values of 1 or more are printed without decimals, values from 0.1 to 1 with at most
            // one decimal, and smaller values with at most two. For example, 0.05 in metres prints
            // as 0.05m.
            if (adjustActualScale >= 1)
            {
                Disp = String.Format("{0:.}{1}", adjustActualScale, FEET);
            }
            else if (adjustActualScale >= 0.1)
            {
                Disp = String.Format("{0:0.#}{1}", adjustActualScale, FEET);
            }
            else
            {
                Disp = String.Format("{0:0.##}{1}", adjustActualScale, FEET);
            }

            //表示
            using (Pen pen = new Pen(this.ScaleLineColor, this.ConvertToDeviceLength(1, false)))
            {
                int leftX = this.ConvertToDeviceLength(2, false);
                int bottomY = this.ConvertToDeviceLength(2 + 2, false);  //下端は画面の地平線寄りにずらす
                // The bar sits 2 logical pixels from the left edge and 4 from the bottom, with
                // 5-pixel ticks rising at both ends.
                int bottomPos = this.Height - bottomY;
                gr.DrawLine(pen, leftX, bottomPos,
                    leftX + this.ConvertToDeviceLength(length, false), bottomPos);
                gr.DrawLine(pen, leftX, bottomPos, 
                    leftX, bottomPos - this.ConvertToDeviceLength(5, false));

                gr.DrawLine(pen, leftX + this.ConvertToDeviceLength(length, false), bottomPos,
                    leftX + this.ConvertToDeviceLength(length, false), bottomPos - this.ConvertToDeviceLength(5, false));

                RectangleF rectText = new RectangleF();
                rectText.X = leftX;
                // The label box is centred both ways and starts 14 logical pixels above the bar
                // line, so the text sits just above the bar.
                rectText.Y = bottomPos - this.ConvertToDeviceLength(14, false);
                rectText.Width = leftX + this.ConvertToDeviceLength(length, false);
                rectText.Height = this.ConvertToDeviceLength(20, false);

                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    using (Font font = new Font("Tahoma", 7, FontStyle.Regular))
                    {
                        SolidBrush brushText = new SolidBrush(this.ColorNubmerToRGB(7));
                        gr.DrawString(Disp, font, brushText, rectText, sf);
                    }

                }
            }
        }
        /// <summary>方位描画処理</summary>
        /// <param name="gr">カレントグラフィックス</param>
        private void DrawAzimuth(CadGraphic gr)
        {
            // These are three line segments per rotation, indexed by CurrentRotation as [rotation,
            // segment, endpoint, x/y] in logical pixels.
            int[, ,,] azimuth = {{{{4,11},{4,1}},{{4,1},{2,7}},{{2,7},{5,7}}},
                                 {{{0,5},{10,5}},{{10,5},{4,3}},{{4,3},{4,6}}},
                                 {{{4,1},{4,11}},{{4,11},{6,5}},{{6,5},{3,5}}},
                                 {{{10,5},{0,5}},{{0,5},{6,7}},{{6,7},{6,4}}} };
            // CurrentRotation, cast to 0 to 3, selects the row of the azimuth table, so the drawn
            // arrow turns with the view. Each endpoint is scaled to device pixels and measured
            // from the top-left corner.
            using (Pen pen = new Pen(this.AzimuthLineColor, this.ConvertToDeviceLength(1, false)))
            {
                for (int i = 0; i < 3; i++)
                {
                    gr.DrawLine(pen, this.ConvertToDeviceLength(azimuth[(int)this.CurrentRotation, i, 0, 0], false),
                        this.ConvertToDeviceLength(azimuth[(int)this.CurrentRotation, i, 0, 1], false),
                        this.ConvertToDeviceLength(azimuth[(int)this.CurrentRotation, i, 1, 0], false),
                        this.ConvertToDeviceLength(azimuth[(int)this.CurrentRotation, i, 1, 1], false));
                }
            }
        }
        /// <summary>ズームパッド描画処理</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="cr">描画色</param>
        private void DrawZoomPad(CadGraphic gr, Color cr)
        {
            // The pad sits 10 logical pixels in from the right edge. A circle with a plus is drawn
            // 26 pixels from the top and a circle with a minus 26 pixels from the bottom, with an
            // upward and a downward triangle and a bar joining them.
            int X = this.Width - this.ConvertToDeviceLength(10, false);
            int Yp = this.ConvertToDeviceLength(26, false);
            int Ym = this.Height - this.ConvertToDeviceLength(26, false);
            int R = this.ConvertToDeviceLength(5, false);
            Pen pen = new Pen(cr, this.ConvertToDeviceLength(1, false));
            gr.DrawEllipse(pen, (X - R), (Yp - R), R * 2, R * 2);
            gr.DrawLine(pen, X - this.ConvertToDeviceLength(3, false), Yp, X + this.ConvertToDeviceLength(3, false), Yp);
            gr.DrawLine(pen, X, Yp - this.ConvertToDeviceLength(3, false), X, Yp + this.ConvertToDeviceLength(3, false));

            gr.DrawEllipse(pen, (X - R), (Ym - R), R * 2, R * 2);
            gr.DrawLine(pen, X - this.ConvertToDeviceLength(3, false), Ym, X + this.ConvertToDeviceLength(3, false), Ym);

            SolidBrush sb = new SolidBrush(cr);
            gr.FillPolygon(sb, new Point[] { 
                        new Point(X, Yp + this.ConvertToDeviceLength(7, false)), 
                        new Point(X - this.ConvertToDeviceLength(5, false), Yp + this.ConvertToDeviceLength(13, false)), 
                        new Point(X + this.ConvertToDeviceLength(5, false), Yp + this.ConvertToDeviceLength(13, false))
             });
            gr.FillPolygon(sb, new Point[] { 
                        new Point(X, Ym - this.ConvertToDeviceLength(7, false)), 
                        new Point(X - this.ConvertToDeviceLength(4, false), Ym - this.ConvertToDeviceLength(12, false)), 
                        new Point(X + this.ConvertToDeviceLength(5, false), Ym - this.ConvertToDeviceLength(12, false)) 
            });

            // The bar runs from just below the upper triangle to just above the lower one, so its
            // height follows the view height.
            gr.FillRectangle(sb, X - this.ConvertToDeviceLength(1, false), Yp + this.ConvertToDeviceLength(12, false), 
                this.ConvertToDeviceLength(3, false), (Ym - Yp - this.ConvertToDeviceLength(24, false)));

            pen.Dispose();
            sb.Dispose();
        }
        #endregion[スケール、方位、ズームパッド]

        /// <summary>マルチによるダイナミック操作を行う</summary>
        /// <param name="primaryCoordNow">枝１座標</param>
        /// <param name="secondaryCoordNow">枝２座標</param>
        /// <returns>true:成功　false:失敗</returns>
        public bool OnDynamicZoom(Coordinate primaryCoordNow, Coordinate secondaryCoordNow)
        {
            // Both the new touch points and the baseline pair stored by OnMouseDwonMulti must be
            // complete. Otherwise nothing changes and the baseline is not moved.
            if (IsHasValue(primaryCoordNow, secondaryCoordNow) && IsHasValue(this.m_PrimaryCoord, this.m_SecondaryCoord))
            {
                Distance beforDistance = this.m_PrimaryCoord.CalcHorizontalDistance(this.m_SecondaryCoord);
                Distance currentDistance = primaryCoordNow.CalcHorizontalDistance(secondaryCoordNow);

                // A wider spread zooms in and a narrower one zooms out, by half the change in
                // distance taken as a percentage and capped at 20. For example, a spread that
                // grows by 30 gives ZoomIn(15).
                if (beforDistance < currentDistance)
                {
                    Distance defferenceDistance = (currentDistance - beforDistance) / 2;

                    //20回使いきる仕様とする
                    if (defferenceDistance > 20)
                    {
                        defferenceDistance = 20;
                    }

                    // The double-to-int cast truncates, so a growth under 2 units gives ZoomIn(0),
                    // which still raises the zoom by one because ZoomIn forces a step of at least
                    // 1.
                    this.ZoomIn((int)(double)defferenceDistance);
                }
                else
                {
                    // Equal spreads also take this branch. ZoomOut(0) still lowers the zoom by
                    // one, because ZoomOut also forces a change of at least 1.
                    Distance defferenceDistance = (beforDistance - currentDistance) / 2;

                    //20回使いきる仕様とする
                    if (defferenceDistance > 20)
                    {
                        defferenceDistance = 20;
                    }

                    this.ZoomOut((int)(double)defferenceDistance);
                }

                // The baseline moves to the current touch positions, so each call applies only the
                // change since the last event.
                this.m_PrimaryCoord = primaryCoordNow;
                this.m_SecondaryCoord = secondaryCoordNow;

                // A pinch cancels any single-finger pan preview that was running, so the next
                // paint shows the zoomed frame rather than a shifted one.
                m_DrawDynamicPan = false;

                return true;
            }

            return false;
        }

        /// <summary>枝１、枝２座標の値が揃っているかを返す</summary>
        /// <param name="primaryCoord">枝１座標</param>
        /// <param name="secondaryCoord">枝２座標</param>
        /// <returns>true:成功　false:失敗</returns>
        private static bool IsHasValue(Coordinate primaryCoord, Coordinate secondaryCoord)
        {
            // All four components, N and E of both points, must have values; if any one is missing
            // the result is false.
            if(primaryCoord.N.HasValue)
            {
                if(primaryCoord.E.HasValue)
                {
                    if(secondaryCoord.N.HasValue)
                    {
                        if (secondaryCoord.E.HasValue)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>マルチによるダウン座標を登録する</summary>
        /// <param name="primaryCoord">枝１座標</param>
        /// <param name="secondaryCoord">枝２座標</param>
        /// <returns>true:成功　false:失敗</returns>
        public bool OnMouseDwonMulti(Coordinate primaryCoord, Coordinate secondaryCoord)
        {
            // The pair stored here is the baseline that the first OnDynamicZoom call compares its
            // spread against.
            if (IsHasValue(primaryCoord, secondaryCoord))
            {
                this.m_PrimaryCoord = primaryCoord;
                this.m_SecondaryCoord = secondaryCoord;
                return true;
            }

            return false;
        }

        #region IDisposable メンバ

        /// <summary>ベクター描画要素クラスの破棄</summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>ベクター描画要素クラスの破棄</summary>
        /// <param name="disposing">リソース破棄指定</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls after a completed disposal do nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Each graphics wrapper is disposed before the bitmap it draws on, and every field
                // is nulled, so a later OnPaint would find no buffers.
                if (m_CadGraphic != null)
                {
                    m_CadGraphic.Dispose();
                    m_CadGraphic = null;
                }
                if (m_CadGraphicTemp != null)
                {
                    m_CadGraphicTemp.Dispose();
                    m_CadGraphicTemp = null;
                }
                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                    m_Bitmap = null;
                }
                if (m_BitmapTemp != null)
                {
                    m_BitmapTemp.Dispose();
                    m_BitmapTemp = null;
                }

                // The flag is set only on the disposing path, so a call with false leaves the
                // object able to dispose fully later.
                disposed = true;
            }
        }
        /// <summary>
        /// Guards Dispose so that the buffers are released only once.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region パブリック　プロパティ

        #region 外観
        /// <summary>背景色</summary>
        public System.Drawing.Color BackgroundColor { get; set; }
        /// <summary>選択色</summary>
        public System.Drawing.Color SelectionColor { get; set; }
        /// <summary>選択線幅</summary>
        public int SelectionLineWidth { get; set; }
        /// <summary>スケール線色</summary>
        public System.Drawing.Color ScaleLineColor { get; set; }
        /// <summary>方位線色</summary>
        public System.Drawing.Color AzimuthLineColor { get; set; }
        /// <summary>ズームパッド通常色</summary>
        public System.Drawing.Color ZoomPadColorNormal { get; set; }
        /// <summary>ズームパッド押下色</summary>
        public System.Drawing.Color ZoomPadColorSelected { get; set; }
        /// <summary>ポイント描画名称表示</summary>
        public bool ShowPointName { get; set; }
        #endregion

        #region 表示
        /// <summary>ポイント記号の描画サイズ</summary>
        public Distance PointSize
        {
            get
            {
                // Point size lives in the shared core parameters, so a control that took them over
                // through Duplicate reads and writes the same value.
                return m_CadCoreParameter.PointSize;
            }
            set
            {
                this.m_CadCoreParameter.PointSize = value;
            }
        }

        /// <summary>ポイント名称のフォントサイズ</summary>
        public int PointNameFontSize { get; set;}


        /// <summary>画面描画拡大倍率(100 = 100%)</summary>
        public int DisplayRate { get; private set; }

        /// <summary>
        /// 強制的にポイント記号を画面に表示する
        /// true:強制的に表示する　false:文字が縮小した場合に描画しない
        /// </summary>
        public bool ForceDrawPoint { get; set; }

        #endregion 表示
        #region 高解像度

        /// <summary>現在のデータ回転位置</summary>
        public Rotation CurrentRotation { get; private set; }

        /// <summary>
        /// 高解像度で描画するかを決める
        ///	true:高解像度で描画する false:システムの高解像度設定に従う
        /// </summary>
        public bool EnableHighResolution { get; set; }
        #endregion 高解像度
        #region 単位
        /// <summary>現在の単位系</summary>
        public DistanceUnit DistanceUnit{ get; set; }
        #endregion 単位
        #endregion プロパティ

        #region パブリック定義

        /// <summary>エンティティのリスト</summary>
        public List<CadEntity> EntityList
        {
            get
            {
                return m_EntityList;
            }
        }

        /// <summary>エンティティの追加</summary>
        /// <param name="entity">追加する要素</param>
        public void AddEntity(CadEntity entity)
        {
            // Initialization must come before m_PrevCadEntity moves to this entity, because a
            // Vertex reads the previous entity and m_CurrentBulge to build its arc data.
            InitializeEntity(entity);
            m_EntityList.Add(entity);
            m_PrevCadEntity = entity;
            // Adding grows the extents but does not refit the view; the current zoom and centre
            // stay until ZoomExtent or another view change.
            UpdateScreen(true);
        }

        /// <summary>再描画</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <returns>true:描画OK　false:描画NG</returns>
        private bool Redraw(CadGraphic gr)
        {
            // With no main buffer the redraw fails, so OnPaint does not blit.
            if (m_Bitmap == null) return false;

            //画面の描画処理
            if (!m_CanDraw)
            {
                // The first redraw after loading, or after DeleteEntityAll, fits the view to the
                // data. This is also what sets m_CanDraw, once extents exist.
                this.ZoomExtent();
                //初期表示時にZoomWindowが要求されていたら操作する
                if (this.m_ReserveZoomWindow)
                {
                    // A window zoom asked for before the view could be computed is applied now,
                    // after the fit has produced a base zoom and centre to work from.
                    this.ZoomWindow(this.m_ReserveZoomWindow_StartPt, this.m_ReserveZoomWindow_EndPt);
                    this.m_ReserveZoomWindow = false;
                }
            }

            // Clearing after the fit discards the redraw request that ZoomExtent itself raised,
            // because this pass already draws the fitted view.
            m_RedrawRequest = false;
            try
            {
                return _Draw(gr);
            }
            catch (Exception e)
            {
                // Any exception from drawing, including the one for a misplaced vertex, is shown
                // to the user, and the frame counts as not drawn.
                MesBox.ShowUnexpected(e);
                return false;
            }
        }
        /// <summary>画面の再描画</summary>
        public void Redraw()
        {
        }
        /// <summary>描画サイズ(100%～900%、デフォルトは100%)</summary>
        /// <param name="rate">描画サイズ</param>
        public void SetDisplayRate(int rate)
        {
            // DisplayRate scales only Y. Every cached integer position is therefore invalidated
            // and the view is refitted; with an empty list the rate is only stored and takes
            // effect when entities arrive.
            this.DisplayRate = rate;
            if (m_EntityList.Count != 0)
            {
                ResetIntegerlized();
                ZoomExtent();
                UpdateScreen(true);
            }
        }
        /// <summary>描画要素内包矩形を求める</summary>
        public void Regen()
        {
            if (m_EntityList.Count != 0)
            {
                // Both extent boxes are cleared and rebuilt by re-initializing every entity in
                // list order, so each vertex arc is computed from its true previous vertex.
                m_CadCoreParameter.EntitiesExtents.Init();
                m_CadCoreParameter.EntitiesViewExtents.Init();
                // Starting from null stops the first entity from pairing with whatever entity was
                // processed last in an earlier pass.
                m_PrevCadEntity = null;
                foreach (CadEntity ent in m_EntityList)
                {
                    InitializeEntity(ent);
                    m_PrevCadEntity = ent;
                }
                // After the rebuild the view is refitted to the new extents, and the zoom is reset
                // to 100%.
                ZoomExtent();

                UpdateScreen(true);
            }
        }
        /// <summary>描画要素の外分情報更新描画要素内包矩形は更新しない</summary>
        public void RegenExtents()
        {
            if (m_EntityList.Count != 0)
            {
                m_CadCoreParameter.EntitiesExtents.Init();
                m_CadCoreParameter.EntitiesViewExtents.Init();

                // Only the boxes are accumulated; cached arc and clothoid data on the entities are
                // reused as they are.
                for (int i = 0; i < m_EntityList.Count; ++i)
                {
                    AddExtents(m_EntityList[i]);
                }
            }
            // The flag is cleared even when the list is empty, so ZoomExtent does not come back
            // here for the same request.
            m_CadCoreParameter.ExtentsUpdateRequest = false;
        }
        /// <summary>ポイント描画名称をセットする</summary>
        /// <param name="value">true:表示　false:非表示</param>
        public void SetShowPointName(bool value)
        {
            // The point names are drawn in the second pass of _Draw, so a full redraw is needed
            // for the change to show.
            this.ShowPointName = value;
            this.UpdateScreen(true);
        }
        /// <summary>拡大 分率指定</summary>
        /// <param name="percent">拡大分率%</param>
        /// <returns>true:拡大成功　false:拡大失敗</returns>
        public bool ZoomIn(int percent)
        {
            // A view that was never fitted is fitted first. If there are still no extents,
            // m_CanDraw stays false and the zoom fails.
            if (!m_CanDraw)
            {
                ZoomExtent();
            }
            if (m_CanDraw)
            {
                int zm = m_CurrentZoom;
                // Example: at zoom 150 with percent 10, 150 + 15 = 165. Small zooms can round to
                // no change, so at least 1 is added to guarantee progress.
                zm += m_CurrentZoom * percent / DefaultScale;
                if (zm == m_CurrentZoom)
                {
                    ++zm;
                }

                // The cap is 100,000, which is 1000 times the 100% scale.
                if (zm > DefaultScale * 1000)
                {
                    //1000倍以上は不可
                    return false;
                }
                else if (CalcDrawingScale(zm) <= 0)    // ズームの下限
                {
                    // A drawing scale of 0 would mean one pixel covers less than one integer unit,
                    // which later divisions by the scale cannot handle, so zooming further in is
                    // refused.
                    return false;
                }
                m_CurrentZoom = zm;
                UpdateScreen(true);
                return true;
            }
            return false;
        }
        /// <summary>縮小 分率指定</summary>
        /// <param name="percent">縮小分率%</param>
        /// <returns>true:縮小　false:縮小失敗</returns>
        public bool ZoomOut(int percent)
        {
            if (!this.m_CanDraw)
            {
                ZoomExtent();
            }
            if (this.m_CanDraw && this.m_CurrentZoom > 1)    // ズームの下限
            {
                int zm = this.m_CurrentZoom;
                // As in ZoomIn, the step is at least 1. The zoom > 1 guard keeps the zoom at 1 or
                // above, so it never reaches 0, which CalcDrawingScale divides by.
                this.m_CurrentZoom -= (this.m_CurrentZoom * percent) / CadControl.DefaultScale;
                if (this.m_CurrentZoom == zm)
                {
                    this.m_CurrentZoom--;
                }
                // Zooming out stops only at a zoom of 1. Each call removes the given percentage of
                // the current zoom; for example, 200 with 25 gives 150.
                this.UpdateScreen(true);
                return true;
            }
            return false;
        }
        /// <summary>要素領域に合わせる</summary>
        public void ZoomExtent()
        {
            // SetExtents becomes true once AddExtents has succeeded for at least one entity.
            // Without it nothing is fitted and m_CanDraw keeps its value.
            if (m_CadCoreParameter.SetExtents)
            {
                // The integer rate is computed once from the data. Later fits reuse it, so integer
                // positions that are already cached stay valid.
                if (m_CadCoreParameter.ToIntRate == 0)
                {
                    CalculateIntRate();
                }
                // m_MarginAt100 shrinks the usable area. For example, a margin of 10 on a
                // 1000-pixel width fits the data into 900 pixels.
                Size actDrawingAreaSize = ConvertRotateIntSize(
                    m_DrawingWidth * (DefaultScale - m_MarginAt100) / DefaultScale,
                    m_DrawingHeight * (DefaultScale - m_MarginAt100) / DefaultScale);

                // Extent changes left pending by edits, deletions or layer changes are applied
                // first, so the fit uses the current box.
                if(m_CadCoreParameter.ExtentsUpdateRequest)
                {
                    RegenExtents();
                    m_CadCoreParameter.ExtentsUpdateRequest = false;
                }

                if (actDrawingAreaSize.Width == 0 ||
                     actDrawingAreaSize.Height == 0)
                {               
                    // A zero area, as before the first paint, leaves m_CanDraw false, so the next
                    // redraw tries the fit again.
                    return;
                }
                int cadScale1, cadScale2;
                // The larger of the two per-axis ratios is taken, so that the whole extent fits on
                // both axes. Height goes through DisplayRate scaling, to match how Y values are
                // integerized for drawing.
                cadScale1 = ToInteger(m_CadCoreParameter.EntitiesViewExtents.GetWidth()) / actDrawingAreaSize.Width;
                cadScale2 = ToInteger_WithDisplayScale(m_CadCoreParameter.EntitiesViewExtents.GetHeight()) / actDrawingAreaSize.Height;
                m_CadScale = Math.Max(cadScale1, cadScale2);
                // Zero happens when the extent is smaller than the drawing area in integer units.
                // 100 is then used so that later divisions by scale stay valid.
                if (m_CadScale == 0)
                {
                    m_CadScale = DefaultScale;
                }
                // The centre comes from the extents of visible layers only, so hidden layers do
                // not pull the fitted view off centre.
                m_CadCenter = ToInteger(m_CadCoreParameter.EntitiesViewExtents.Center);
                // Every fit resets the zoom to 100%, so the fitted scale becomes the baseline that
                // later zoom percentages apply to.
                m_CurrentZoom = DefaultScale;
                m_CanDraw = true;

                this.UpdateScreen(true);
            }
        }
        /// <summary>パン 指定点移動</summary>
        /// <param name="center">中心点</param>
        public void Pan(Coordinate center)
        {
            if (!m_CanDraw)
            {
                this.ZoomExtent();
            }
            // The centre is converted without DisplayRate scaling, the same way
            // GetCurrentViewCenter converts it back, so passing its result back to Pan leaves the
            // centre in place.
            m_CadCenter = ToInteger(center);
            UpdateScreen(true);
        }
        /// <summary>パン 割合指定</summary>
        /// <param name="percentN">N方向</param>
        /// <param name="percentE">E方向</param>
        public void Pan(int percentN, int percentE)
        {
            if (!m_CanDraw)
            {
                ZoomExtent();
            }
            // The offsets are percentages of the current viewport size. For example, percentN 10
            // on a viewport 5000 integer units high moves the centre up by 500.
            IntViewPort vp = IntGetCurrentViewport();
            if (percentN != 0)
            {
                m_CadCenter.Y += ((vp.Max.Y - vp.Min.Y) * percentN / DefaultScale);
            }
            if (percentE != 0)
            {
                // E moves the opposite way to N: a positive percentE lowers the centre's X.
                m_CadCenter.X -= ((vp.Max.X - vp.Min.X) * percentE / DefaultScale);
            }
            UpdateScreen(true);
        }
        /// <summary>指定領域を拡大する</summary>
        /// <param name="startPt">始点</param>
        /// <param name="endPt">終点</param>
        /// <returns>true:拡大OK　false:拡大NG</returns>
        public bool ZoomWindow(Coordinate startPt, Coordinate endPt)
        {
            // zm starts at the current zoom, so a window with no width or no height keeps that
            // zoom and only recentres.
            int zm = this.m_CurrentZoom;
            if (!this.m_CanDraw)
            {
                // Before the first fit there is no viewport to measure against. The window is
                // stored, Redraw applies it after ZoomExtent, and true reports that it was
                // accepted.
                this.m_ReserveZoomWindow_StartPt = startPt;
                this.m_ReserveZoomWindow_EndPt = endPt;
                this.m_ReserveZoomWindow = true;
                return true;
            }

            IntCoordinate cd;
            IntCoordinate startCd = ToInteger(startPt);
            IntCoordinate endCd = ToInteger(endPt);
            if (startCd.X > endCd.X)
            {
                Swap(ref startCd.X, ref endCd.X);
            }
            // Y is ordered descending (startCd.Y greater than endCd.Y) because north increases
            // upward. The ratio below uses startCd.Y - endCd.Y.
            if (startCd.Y < endCd.Y)
            {
                Swap(ref startCd.Y, ref endCd.Y);
            }
            // The new centre is the midpoint of the window in integer units.
            cd.X = ((endCd.X + startCd.X) / 2);
            cd.Y = ((endCd.Y + startCd.Y) / 2);
            // The axis to fit is the one whose window aspect exceeds the screen aspect, so that
            // the whole window stays visible. For example, a window of 400x100 on an 800x600
            // screen fits width: 4 > 1.33.
            if (((float)endCd.X - (float)startCd.X) / ((float)startCd.Y - (float)endCd.Y) > (float)this.m_DrawingWidth / (float)this.m_DrawingHeight)
            {
                int dx = endCd.X - startCd.X;
                if (dx != 0)
                {
                    IntViewPort viewPort = this.IntGetCurrentViewport();
                    int w = viewPort.Max.X - viewPort.Min.X;
                    // For example, a viewport 5000 units wide, a window 1000 units wide and a zoom
                    // of 100 give a new zoom of 500.
                    zm = (int)(m_CurrentZoom * ((float)w / dx));
                }
            }
            else
            {
                int dy = startCd.Y - endCd.Y;
                if (dy != 0)
                {
                    IntViewPort viewPort = IntGetCurrentViewport();
                    int h = viewPort.Max.Y - viewPort.Min.Y;
                    zm = (int)(m_CurrentZoom * ((float)h / dy));
                }
            }
            if (zm > DefaultScale * 1000)
            {
                //1000倍以上は不可
                return false;
            }
            else if (zm < 1 || CalcDrawingScale(zm) <= 1)    // ズームの下限
            {
                // The zoom must stay at least 1 and the drawing scale above 1. This is stricter
                // than ZoomIn, which only needs a scale above 0, so some windows that ZoomIn could
                // reach are refused here.
                return false;
            }
            m_CurrentZoom = zm;
            m_CadCenter = cd;
            UpdateScreen(true);
            return true;
        }
        /// <summary>指定点を中心に拡大する</summary>
        /// <param name="startPt">左上</param>
        /// <param name="endPt">右下</param>
        /// <returns>true:拡大OK　false:拡大NG</returns>
        public bool ZoomWindow(System.Drawing.Point startPt, System.Drawing.Point endPt)
        {
            // Device points are mapped through the current viewport and rotation, so the window
            // matches what was visible on screen.
            Coordinate stC = this.DeviceToCoordinate(startPt);
            Coordinate enC = this.DeviceToCoordinate(endPt);
            return ZoomWindow(stC, enC);
        }
        /// <summary>指定座標郡が収まるように、表示位置を拡大・センタリングして表示する</summary>
        /// <param name="coords">指定点郡</param>
        /// <returns>true:拡大・センタリング　false:未処理</returns>
        public bool ZoomWindow(Coordinate[] coords)
        {
            // The bounding box of all the points becomes the window. A single point gives a
            // zero-size window, which keeps the current zoom and only recentres.
            Coordinate[] rect = CalcExtentes(coords);
            return ZoomWindow(rect[0], rect[1]);
        }
        /// <summary>振向き</summary>
        /// <param name="rot">振向き</param>
        public void SetRotation(Rotation rot)
        {
            CurrentRotation = rot;
            if (this.m_Bitmap != null)
            {
                // DeviceToCoordinate and CoordinateToDevice scale against the rotated size, so it
                // must swap with the rotation. Before the first paint, SetBitmapSize sets it
                // later.
                m_RotateBitmapSize = ConvertRotateIntSize(new Size(m_Bitmap.Width, m_Bitmap.Height));
            }
            UpdateScreen(true);
        }

        /// <summary>回転方向をトグルする</summary>
        /// <param name="rotRight">回転方向</param>
        public void ToggleRotation(bool rotRight)
        {
            Rotation nextRot;
            if (rotRight)
            {
                // Turning right steps 0, 90, 180, 270 and wraps back to 0; turning left goes the
                // other way. The +1 and -1 steps rely on the rotation values being consecutive.
                if(CurrentRotation == Rotation.R270)
                {
                    nextRot = Rotation.R0;
                }
                else
                {
                    nextRot = CurrentRotation + 1;
                }
            }
            else
            {
                if (CurrentRotation == Rotation.R0)
                {
                    nextRot = Rotation.R270;
                }
                else
                {
                    nextRot = CurrentRotation - 1;
                }
            }

            this.SetRotation(nextRot);
        }

        /// <summary>現在表示座標系Min/Max取得</summary>
        public Coordinate[] GetCurrentViewport()
        {
            if (!m_CanDraw)
            {
                ZoomExtent();
            }

            // Before the view can be drawn this is an all-zero integer box, which converts to
            // ExtentsCenter at both corners.
            IntViewPort intViewPort = IntGetCurrentViewport();

            //Location by double.
            Coordinate[] coords = new Coordinate[2];

            // Index 0 is the minimum corner (smallest N and E) and index 1 the maximum, the order
            // that IsPointInRect expects.
            coords[0] = ToDouble(intViewPort.Min).ToCoordinate();
            coords[1] = ToDouble(intViewPort.Max).ToCoordinate();

            // NaN components are reported as DataEmpty.
            coords[0].N = double.IsNaN(coords[0].N) ? Distance.DataEmpty : coords[0].N;
            coords[0].E = double.IsNaN(coords[0].E) ? Distance.DataEmpty : coords[0].E;
            coords[1].N = double.IsNaN(coords[1].N) ? Distance.DataEmpty : coords[1].N;
            coords[1].E = double.IsNaN(coords[1].E) ? Distance.DataEmpty : coords[1].E;

            return coords;
        }

        /// <summary>画面中心の要素を取得する</summary>
        public Coordinate GetCurrentViewCenter()
        {
            return ToDouble(this.m_CadCenter).ToCoordinate();
        }

        /// <summary>指定地点が画面内に有るかを判定する</summary>
        public bool IsPointInViewport(Coordinate c)
        {
            Coordinate[] cCurrentView = new Coordinate[2];
            cCurrentView = GetCurrentViewport();
            // Both bounds are inclusive. N and E are compared directly, so rotation does not
            // affect the result.
            if (cCurrentView[0].N <= c.N && c.N <= cCurrentView[1].N 
                && cCurrentView[0].E <= c.E && c.E <= cCurrentView[1].E)
            {
                return true;
            }
            return false;
        }

        /// <summary>表示縮尺値の取得(m単位) ※画面Xサイズ100mmの値</summary>
        public double GetCurrentScale()
        {
            if (m_Bitmap != null)
            {
                // The result is in real units per device pixel along the screen's horizontal axis.
                Coordinate[] coords = GetCurrentViewport();

                double scale = 0;
                //画面Xサイズ100mmの値にする
                if (CurrentRotation == Rotation.R0 || CurrentRotation == Rotation.R180)
                {
                    // At 0° and 180° the screen's horizontal axis is E; at 90° and 270° it is N,
                    // so the span of that axis is divided by the bitmap width.
                    scale = Math.Abs((coords[1].E - coords[0].E) / m_Bitmap.Width);
                }
                else
                {
                    scale = Math.Abs((coords[1].N - coords[0].N) / m_Bitmap.Width);
                }

                // On 2x displays without high resolution, each logical pixel covers two device
                // pixels. The value is doubled to match.
                if (this.m_System2XResolution && (!this.EnableHighResolution))
                {
                    return scale * 2;
                }
                else
                {
                    return scale;
                }
            }
            return 0;
        }


        /// <summary>指定デバイス座標を座標に変換</summary>
        /// <param name="pt">デバイス座標</param>
        /// <returns>座標</returns>
        public Coordinate DeviceToCoordinate(System.Drawing.Point pt)
        {
            // The touch point is first mapped back into the unrotated drawing frame, so the
            // interpolation below only has to deal with an upright view.
            System.Drawing.Point rotPt = ExchangeDevicePointToRotatedPoint(pt);
            Coordinate c = new Coordinate();
            // Without a bitmap, c is returned without values.
            if (m_Bitmap != null)
            {
                Coordinate[] coords = GetCurrentViewport();

                // Device Y grows downward while N grows upward, so N is measured down from the top
                // edge.
                c.N = coords[1].N - (coords[1].N - coords[0].N) * ((Distance)rotPt.Y / m_RotateBitmapSize.Height);
                // For example, with E running from 100 to 300 across 800 rotated pixels, a rotated
                // x of 200 gives E = 100 + 200 × 200/800 = 150.
                c.E = coords[0].E + (coords[1].E - coords[0].E) * ((Distance)rotPt.X / m_RotateBitmapSize.Width);
            }
            return c;
        }
        /// <summary>指定座標を指定のデバイス座標に変換</summary>
        /// <param name="coord">座標</param>
        /// <returns>デバイス座標</returns>
        public System.Drawing.Point CoordinateToDevice(Coordinate coord)
        {
            System.Drawing.Point pt = new System.Drawing.Point();

            // The distance of N below the top edge becomes the row, and the distance of E from the
            // left edge the column. Each is scaled by the rotated size and then rotated into
            // screen space.
            Coordinate[] coords = GetCurrentViewport();
            Distance difN = coords[1].N - coord.N;
            Distance difE = coord.E - coords[0].E;

            // When either difference is exactly zero, pt stays at (0,0), so points on the top or
            // left viewport edge map to the origin.
            if (difN != 0 && difE != 0)
            {
                pt.Y = (int)(double)((Distance)m_RotateBitmapSize.Height * (difN / (coords[1].N - coords[0].N)));
                pt.X = (int)(double)((Distance)m_RotateBitmapSize.Width * (difE / (coords[1].E - coords[0].E)));
            }
            return ExchangeRotatedDevicePointToDrawDevicePoint(pt);
        }

        /// <summary>指定した要素を編集する</summary>
        /// <param name="entity">対象となるエンティティ</param>
        public void EditEntity(CadEntity entity)
        {
            // Re-initialization refreshes arc or clothoid data, adds the new box and clears
            // Integerlized, so the next draw recomputes integer positions. The extent boxes are
            // rebuilt from scratch the next time ZoomExtent runs.
            InitializeEntity(entity);
            m_CadCoreParameter.ExtentsUpdateRequest = true;
            UpdateScreen(true);
        }

        /// <summary>エンティティの削除</summary>
        /// <param name="entity">削除するエンティティ</param>
        public void DeleteEntity(CadEntity entity)
        {
            if (entity.Type == CadEntity.EntityType.Polyline)
            {
                //ポリラインを削除時は関連頂点要素も削除する
                int indx = m_EntityList.FindIndex(ent => { return object.ReferenceEquals(ent, entity); });
                // Deletion relies on every Vertex entity that belongs to a polyline sitting
                // directly after it in the list. The loop stops at the first entity that is not a
                // Vertex, or at the end of the list.
                while (indx + 1 < m_EntityList.Count && m_EntityList[indx + 1].Type == CadEntity.EntityType.Vertex)
                {
                    //ポリラインの直後にあるEntityはすべて頂点エンティティなので消す
                    m_EntityList.Remove(m_EntityList[indx + 1]);
                }
            }
            // The entity itself is removed after its vertices. The extent boxes are rebuilt the
            // next time ZoomExtent runs.
            m_EntityList.Remove(entity);
            m_CadCoreParameter.ExtentsUpdateRequest = true;
            UpdateScreen(true);
        }

        /// <summary>すべてのエンティティを削除する</summary>
        public void DeleteEntityAll()
        {
            m_EntityList.RemoveRange(0, m_EntityList.Count);
            // SetExtents is cleared, so ZoomExtent does nothing until an entity is added again.
            m_CadCoreParameter.SetExtents = false;
            // Clearing m_CanDraw makes the next redraw try a fit, which does nothing until new
            // entities set SetExtents again.
            m_CanDraw = false;
            m_CadCoreParameter.EntitiesExtents.Init();
            m_CadCoreParameter.EntitiesViewExtents.Init();
            m_CadCoreParameter.ExtentsUpdateRequest = true;
            UpdateScreen(true);
        }

        /// <summary>指定した領域内の要素を検索する</summary>
        /// <param name="startPt">探索領域始点(矩形Rect)複数エンティティを返す</param>
        /// <param name="endPt">探索領域終点</param>
        /// <returns>
        /// エンティティリスト
        /// 探索エンティティの無い場合はnullを返す
        /// </returns>
        public System.Collections.Generic.List<CadEntity> SearchEntity(Point startPt, Point endPt)
        {
            Coordinate stC = this.DeviceToCoordinate(startPt);
            Coordinate enC = this.DeviceToCoordinate(endPt);
            return this.SearchEntity(stC, enC);
        }
        /// <summary>指定した領域内の要素を検索する</summary>
        /// <param name="startCd">探索領域始点(矩形Rect)複数エンティティを返す</param>
        /// <param name="endCd">探索領域終点</param>
        /// <returns>エンティティリスト</returns>
        public System.Collections.Generic.List<CadEntity> SearchEntity(Coordinate startCd, Coordinate endCd)
        {
            // The corners are ordered first so the search box has Min below Max on both axes,
            // which IsPointInRect and IsRectOverlapped require.
            NormalizeRect(ref startCd, ref endCd);
            IntViewPort searchArea;
            // The box is converted with DisplayRate scaling, the same way point, line, vertex,
            // text and icon positions are, so both sides of the comparison use the same units.
            searchArea.Min = ToInteger_WithDisplayScale(startCd);
            searchArea.Max = ToInteger_WithDisplayScale(endCd);

            System.Collections.Generic.List<CadEntity> resultEntityList = new List<CadEntity>();
            AddToSelectionList(searchArea, resultEntityList);

            // Null, not an empty list, signals that nothing was hit; OnMouseDown and OnMouseUp
            // test for null.
            if (resultEntityList.Count == 0)
            {
                return null;
            }
            return resultEntityList;
        }
        /// <summary>指定した地点の要素を検索する</summary>
        /// <param name="selPoint">検索地点(デバイス座標系)</param>
        /// <param name="margin">マージン(デバイス座標系)</param>
        /// <returns>エンティティリスト</returns>
        public System.Collections.Generic.List<CadEntity> SearchEntity(Point selPoint, int margin)
        {
            Point sp, ep;
            // The point becomes a square of twice the margin. For example, a tap at (200,300) with
            // margin 30 searches from (170,270) to (230,330).
            sp = ep = selPoint;
            sp.Offset(-margin, -margin);
            ep.Offset(margin, margin);
            return SearchEntity(sp, ep);
        }
        /// <summary>エンティティの選択を操作</summary>
        /// <param name="entity">エンティティ</param>
        public void ActivateSelection(CadEntity entity)
        {
            // Selected entities are drawn in SelectionColor, and line types also use
            // SelectionLineWidth, on the next redraw.
            entity.Selected = true;
            this.UpdateScreen(true);
        }
        /// <summary>エンティティの選択を操作</summary>
        /// <param name="entList">エンティティ</param>
        public void ActivateSelection(System.Collections.Generic.List<CadEntity> entList)
        {
            foreach (CadEntity ent in entList)
            {
                ent.Selected = true;
            }
            this.UpdateScreen(true);
        }
        /// <summary>エンティティの選択を解除する</summary>
        public void ReleaseSelection()
        {
            // The list is checked for null only here; every entity's flag is cleared before one
            // redraw is requested.
            if (m_EntityList != null)
            {
                foreach (CadEntity ent in m_EntityList)
                {
                    ent.Selected = false;
                }
            }
            UpdateScreen(true);
        }
        /// <summary>レイヤを追加する</summary>
        /// <param name="layer">追加するレイヤ</param>
        public void AddLayer(CadLayer layer)
        {
            if (layer != null)
            {
                // A null layer, or a name that is already registered, is ignored without error,
                // and the existing definition is kept.
                if (!m_LayerDictionary.ContainsKey(layer.Name))
                {
                    m_LayerDictionary.Add(layer.Name,layer);
                    UpdateScreen(true);
                }
            }
        }
        /// <summary>レイヤ削除</summary>
        /// <param name="layerName">削除レイヤ名称</param>
        public void DeleteLayer(string layerName)
        {
            // The RemoveAll predicate reads the layer name from m_SearchString, so the field must
            // be set before the call.
            m_SearchString = layerName;
            // Entities on the layer are removed before the layer itself, so none of the remaining
            // entities names the deleted layer.
            m_EntityList.RemoveAll(deleteLayerStatus);
            try
            {
                m_LayerDictionary.Remove(layerName);
                m_CadCoreParameter.ExtentsUpdateRequest = true;
                UpdateScreen(true);
            }
            catch
            {
                throw;
            }
        }
        private bool deleteLayerStatus(CadEntity entity)
        {
            if (entity.Layer == m_SearchString)
            {
                return true;
            }
            return false;
        }
        /// <summary>レイヤ編集</summary>
        /// <param name="layer">編集レイヤ</param>
        public void EditLayer(CadLayer layer)
        {
            try
            {
                if (layer != null)
                {
                    // Remove then Add replaces the entry under the same name; a layer that is not
                    // yet registered is simply added.
                    m_LayerDictionary.Remove(layer.Name);
                    m_LayerDictionary.Add(layer.Name, layer);
                    m_CadCoreParameter.ExtentsUpdateRequest = true;
                    UpdateScreen(true);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>レイヤ情報取得</summary>
        /// <returns>カレントレイヤ定義リスト</returns>
        public CadLayer[] GetCadLayers()
        {
            // The array follows the dictionary's enumeration order, which is not sorted by name.
            CadLayer[] layers = new CadLayer[m_LayerDictionary.Count];
            Dictionary<string, CadLayer>.Enumerator enumerator = m_LayerDictionary.GetEnumerator();
            CadLayer cl;
            int i = 0;
            while (enumerator.MoveNext())
            {
                cl = enumerator.Current.Value;
                layers[i++] = cl;
            }
            return layers;
        }
        /// <summary>指定CADのデータを複製する</summary>
        /// <param name="srcCad">複製元CAD</param>
        public void Duplicate(CadControl srcCad)
        {
            if (srcCad == null)
            {
                return;
            }
            // Appearance and unit settings are copied by value, so later changes to them on either
            // control stay separate.
            this.BackgroundColor = srcCad.BackgroundColor;
            this.SelectionColor = srcCad.SelectionColor;
            this.SelectionLineWidth = srcCad.SelectionLineWidth;
            this.ScaleLineColor = srcCad.ScaleLineColor;
            this.AzimuthLineColor = srcCad.AzimuthLineColor;
            this.ZoomPadColorNormal = srcCad.ZoomPadColorNormal;
            this.ZoomPadColorSelected = srcCad.ZoomPadColorSelected;
            this.ShowPointName = srcCad.ShowPointName;
            this.PointNameFontSize = srcCad.PointNameFontSize;
            this.DistanceUnit = srcCad.DistanceUnit;

            // m_CanDraw is cleared, so the next redraw fits this control to its own bitmap size;
            // the copied centre is then replaced by ZoomExtent.
            m_CanDraw = false;
            m_CadCenter = srcCad.m_CadCenter; 
            m_PrevCadEntity = null;
            m_RedrawRequest = true;
            m_System2XResolution = srcCad.m_System2XResolution;
            // The extent margin is copied so this control's fit leaves the same border as the
            // source's.
            m_MarginAt100 = srcCad.m_MarginAt100;

            this.DisplayRate = srcCad.DisplayRate;
            this.ForceDrawPoint = srcCad.ForceDrawPoint;
            this.EnableHighResolution = srcCad.EnableHighResolution;

            // This shares the source's lists and parameters rather than copying them. Changes made
            // through either control affect both.
            m_EntityList = srcCad.m_EntityList;
            m_LayerDictionary = srcCad.m_LayerDictionary;
            m_CadCoreParameter = srcCad.m_CadCoreParameter;

            this.UpdateScreen(true);
        }

        #region GetEntities関数群

        /// <summary>エンティティ取得の入口</summary>
        /// <returns>エンティティ</returns>
        public System.Collections.Generic.List<CadEntity> GetEntityList()
        {
            return m_EntityList;
        }

        /// <summary>非表示レイヤ以外の要素取得</summary>
        /// <returns>エンティティ</returns>
        public System.Collections.Generic.List<CadEntity> GetEntities()
        {
            // Returns null, not an empty list, when no visible entity sits on a visible layer.
            System.Collections.Generic.List<CadEntity> fEntities = null;

            System.Collections.Generic.List<CadEntity> entities = this.GetEntityList();
            if (entities != null)
            {
                System.Collections.Generic.List<CadLayer> EnableLayers = null;
                // Visible layers are gathered first, and each entity is then matched to one of
                // them by name; an entity whose layer is unknown is left out.
                foreach (CadLayer layer in GetCadLayers())
                {
                    if (layer.Visible)
                    {
                        if (EnableLayers == null)
                        {
                            EnableLayers = new System.Collections.Generic.List<CadLayer>();
                        }
                        EnableLayers.Add(layer);
                    }
                }
                foreach (CadEntity entity in entities)
                {
                    if (EnableLayers != null && EnableLayers.Find(delegate(CadLayer input) { return input.Name == entity.Layer; }) != null)
                    {
                        if (entity.Vsible)
                        {
                            if (fEntities == null)
                            {
                                fEntities = new System.Collections.Generic.List<CadEntity>();
                            }
                            fEntities.Add(entity);
                        }
                    }
                }
            }
            return fEntities;
        }
        #endregion

        /// <summary>描画要素の大きさを調整する</summary>
        public void AdjustPointSize()
        {
            // Both sides are taken from the full extents, hidden layers included, so hiding a
            // layer does not change the point size.
            double lw = Math.Max(m_CadCoreParameter.EntitiesExtents.GetWidth(), 
                                 m_CadCoreParameter.EntitiesExtents.GetHeight());
            if (lw == 0)
            {
                return;
            }
            // The target is 1% of the larger side; for example, a 500 m extent aims for 5 m.
            double nw = lw / 100;
            // The point size is retuned only when it is more than 10% away from 1% of the extent.
            // That avoids recomputing the integer rate for every small change.
            if (Math.Abs((m_CadCoreParameter.PointSize - nw) / m_CadCoreParameter.PointSize) > 0.1)
            {
                m_CadCoreParameter.PointSize = nw;
                // The rate is recomputed and every integer position is invalidated, so the next
                // draw re-converts all entities.
                CalculateIntRate();
                ResetIntegerlized();
            }
        }
        /// <summary>真のデータよりも拡張して表示する比率を指定する</summary>
        /// <param name="percent">%指定</param>
        /// <remarks>デフォルトは0、 0以上～99以下</remarks>
        public void SetExtentMargin(int percent)
        {
            // Values outside 0 to 99 are ignored. The margin is read on the next ZoomExtent; this
            // call does not refit the view.
            if (percent >= 0 && percent <= 99)
            {
                this.m_MarginAt100 = percent;
            }

        }
        #endregion
        #region プライベートメソッド[CadControl]

        //メンバ変数初期化
        private void InitializeEngine()
        {
            m_EntityList = new System.Collections.Generic.List<CadEntity>();
            m_CadCoreParameter = new CadCoreParameter();

            m_CanDraw = false;                                      // マウスの動きのドラッグ操作検出用
            m_CadCenter = new IntCoordinate(0, 0);                  // 表示座標中心
            // Zoom 100 equals DefaultScale, the fitted baseline that ZoomIn and ZoomOut
            // percentages apply to.
            m_CurrentZoom = DefaultScale;                           // 初期表示倍率[% 例 0.5の場合50]()
            m_CurrentBulge = 0.0f;                                  // bulge記録用
            this.m_MarginAt100 = 0;
            this.m_CadScale = 0;
            // The first paint therefore redraws, and that redraw also fits the view.
            this.m_RedrawRequest = true;
            PointNameFontSize = 7;
            ShowPointName = true;

            // 描画色初期化
            this.BackgroundColor = System.Drawing.Color.LightGray;
            this.SelectionColor = System.Drawing.Color.LawnGreen;
            this.SelectionLineWidth = 3;
            this.ScaleLineColor = System.Drawing.Color.Blue;
            this.AzimuthLineColor = System.Drawing.Color.Blue;
            this.ZoomPadColorNormal = System.Drawing.Color.Gray;
            this.ZoomPadColorSelected = System.Drawing.Color.Orange;

            this.DisplayRate = 100;
            this.ForceDrawPoint = true;
            this.EnableHighResolution = false;

            //色については新BIF資料を参照のこと
            m_CadPen = new CadPen();

            // The default symbol is loaded once and used for every point that has no symbol of its
            // own.
            m_DefaultPointSymbol = App.AppResources.GetImage(App.Resource.Drawable.Icon_CoordBase);

            //描画線配置
            m_Lines = new uint[9];
            // Each entry is a 32-bit on/off pattern indexed by LineStyle minus one. DrawCircle
            // draws a dot wherever the corresponding bit is set.
            m_Lines[0] = 0xFFFFFFFF;
            m_Lines[1] = 0xFBE4FBE4;
            m_Lines[2] = 0xFFCCFFCC;
            m_Lines[3] = 0xFAFAFAFA;
            m_Lines[4] = 0xFCFCFCFC;
            m_Lines[5] = 0xFFEAFFEA;
            m_Lines[6] = 0xAAAAAAAA;
            m_Lines[7] = 0xEEEEEEEE;
            m_Lines[8] = 0xFFFF8E38;

            // レイヤ辞書の初期化
            m_LayerDictionary = new System.Collections.Generic.Dictionary<string, CadLayer>();
            // Layer "0" is registered at start, so entities on that layer have a definition before
            // any AddLayer call.
            CadLayer layer = new CadLayer("0", 7, CadEntity.LineStyle.SOLID, true);
            m_LayerDictionary.Add("0", layer);
        }

        // SetExtents()、Extent()時のエンティティ初期化処理
        private void InitializeEntity(CadEntity entity)
        {
            // Builds cached per-type data and adds the entity to the extents. Integer positions
            // are computed later, during drawing.
            switch (entity.Type)
            {
                case CadEntity.EntityType.Line:
                    CadLineEntity entL = (CadLineEntity)entity;
                    // A line with a bulge gets an empty BulgeParameter here; Integerlize fills it
                    // from the integer endpoints.
                    if (entL.Bulge != 0)
                    {
                        entL.BulgeParameter = new BulgeParameter();
                    }
                    break;
                case CadEntity.EntityType.Vertex:
                    CadVertexEntity entV = (CadVertexEntity)entity;
                    // Bulge data for a vertex segment comes from the previous vertex's bulge,
                    // which is held in m_CurrentBulge. Entities must therefore be initialized in
                    // list order. Regen resets m_PrevCadEntity and walks the list from the start
                    // for this reason.
                    if (m_PrevCadEntity == null || m_PrevCadEntity.Type != CadEntity.EntityType.Vertex
                        || m_CurrentBulge == 0)
                    {
                        entV.BulgeParameter = null;
                    }
                    else
                    {
                        entV.BulgeParameter = new BulgeParameter();
                        // The vertex's extents come from the arc between the previous vertex and
                        // this one, so its box covers the curve and not just its endpoint.
                        entV.SetExtents(
                            BulgeParameter.CalculateExtents(((CadVertexEntity)m_PrevCadEntity).Location, entV.Location, m_CurrentBulge));
                    }
                    // The vertex's own bulge is kept for the segment that leads into the next
                    // vertex.
                    m_CurrentBulge = entV.Bulge;
                    break;
                case CadEntity.EntityType.Clothoid:
                    CadClothoidEntity entC = (CadClothoidEntity)entity;
                    // Clothoids run their precalculation here, before GetExtents is read in
                    // AddExtents.
                    entC.ClothoidPreCalc();
                    break;
            }
            AddExtents(entity);
            // Clearing Integerlized makes the next draw recompute the integer positions.
            entity.Integerlized = false;
        }

        // SetExtents()、Extent()、拡大時のエンティティ整数化処理
        private void Integerlize(CadEntity entity)
        {
            switch (entity.Type)
            {
                case CadEntity.EntityType.Point:
                    CadPointEntity entP = (CadPointEntity)entity;
                    // Points, lines, vertices, clothoids, text and icons are converted with
                    // DisplayRate scaling on Y.
                    entP.IntLocation = ToInteger_WithDisplayScale(entP.Location);
                    break;
                case CadEntity.EntityType.Line:
                    CadLineEntity entL = (CadLineEntity)entity;
                    entL.IntLocationStart = ToInteger_WithDisplayScale(entL.LocationStart);
                    entL.IntLocationEnd = ToInteger_WithDisplayScale(entL.LocationEnd);
                    if (entL.Bulge != 0)
                    {
                        // Arc data is computed in integer space, so it has to be rebuilt whenever
                        // ToIntRate or DisplayRate changes and the entity is converted again.
                        CalculateBulge(entL.IntLocationStart, entL.IntLocationEnd, entL.Bulge, entL.BulgeParameter);
                    }
                    break;
                case CadEntity.EntityType.Vertex:
                    CadVertexEntity entV = (CadVertexEntity)entity;
                    entV.IntLocation = ToInteger_WithDisplayScale(entV.Location);
                    // This uses m_PrevCadEntity and m_CurrentBulge as left by the preceding
                    // vertex. Integerlize is only correct when it is called in list order after
                    // ResetIntegerlized.
                    if (entV.BulgeParameter != null)
                    {
                        //current vertex has bulge parameter(sefference m_CurrentBulge)
                        CalculateBulge(((CadVertexEntity)m_PrevCadEntity).IntLocation,
                            entV.IntLocation, m_CurrentBulge, entV.BulgeParameter);
                    }
                    // The vertex's own bulge is stored for the segment that leads into the next
                    // vertex.
                    m_CurrentBulge = entV.Bulge;
                    break;
                case CadEntity.EntityType.Circle:
                    CadCircleEntity entC = (CadCircleEntity)entity;
                    // Circles use ToInteger without DisplayRate scaling, so their centre and
                    // radius are not stretched vertically.
                    entC.m_IntLocation = ToInteger(entC.Location);
                    entC.m_IntRadius = ToInteger((double)entC.Radius);
                    // The integer bounding box is cached for the view test in _Draw and the
                    // overlap test in AddToSelectionList.
                    entC.m_IntXMin = entC.m_IntLocation.X - entC.m_IntRadius;
                    entC.m_IntXMax = entC.m_IntLocation.X + entC.m_IntRadius;
                    entC.m_IntYMin = entC.m_IntLocation.Y - entC.m_IntRadius;
                    entC.m_IntYMax = entC.m_IntLocation.Y + entC.m_IntRadius;
                    break;
                case CadEntity.EntityType.Clothoid:
                    CadClothoidEntity entClo = (CadClothoidEntity)entity;
                    entClo.m_IntStartPos = this.ToInteger_WithDisplayScale(entClo.m_Start);
                    entClo.m_IntEndPos = this.ToInteger_WithDisplayScale(entClo.m_End);
                    break;
                case CadEntity.EntityType.Text:
                    CadTextEntity ent = (CadTextEntity)entity;
                    ent.IntLocation = ToInteger_WithDisplayScale(ent.Location);
                    // Text height uses the plain rate; DrawText divides it by the scale to get
                    // pixels.
                    ent.IntHeight = ToInteger((double)ent.Height);
                    break;
                case CadEntity.EntityType.Icon:
                    CadIconEntity entI = (CadIconEntity)entity;
                    entI.IntLocation = ToInteger_WithDisplayScale(entI.Location);
                    break;

                    
            }
            entity.Integerlized = true;
        }
        private void SetBitmapSize(int width, int height)
        {
            this.m_DrawingWidth = width;
            this.m_DrawingHeight = height;
            // At 90° and 270° the width and height swap, so coordinate mapping measures against
            // the rotated size.
            switch (this.CurrentRotation)
            {
                case CadControl.Rotation.R0:
                case CadControl.Rotation.R180:
                    m_RotateBitmapSize = new System.Drawing.Size(width, height);
                    break;
                case CadControl.Rotation.R90:
                case CadControl.Rotation.R270:
                    m_RotateBitmapSize = new System.Drawing.Size(height, width);
                    break;
            }
            // This margin is replaced with 30 in OnPaint right after this call.
            this.m_SearchPointMargin = this.ConvertToDeviceLength(5, true);
        }
        // 表示領域更新 エンティティ追加時実行
        private void AddExtents(CadEntity entity)
        {
            try
            {
                // A missing layer throws here, and the empty catch skips that entity's extents.
                CadLayer layer = m_LayerDictionary[entity.Layer];
                // EntitiesExtents collects every visible entity whatever its layer, while
                // EntitiesViewExtents collects only entities on visible layers; the second one
                // drives fitting.
                Extents extents = entity.GetExtents();
                if (extents != null && entity.Vsible)
                {
                    m_CadCoreParameter.EntitiesExtents += extents;
                }
                if (layer.Visible && entity.Vsible)
                {
                    Extents viewExtents = entity.GetExtents();
                    if (viewExtents != null)
                    {
                        m_CadCoreParameter.EntitiesViewExtents += viewExtents;
                    }
                }
                // SetExtents is set whenever the entity's layer exists, even if the entity adds no
                // box.
                m_CadCoreParameter.SetExtents = true;
            }
            catch
            {
            }
        }
        //領域計算
        private IntViewPort IntGetCurrentViewport()
        {
            IntViewPort viewPort;
            viewPort.Min.X = viewPort.Min.Y = viewPort.Max.X = viewPort.Max.Y = 0;
            // Before the first fit the zero box is returned, and callers see an empty viewport.
            if (!m_CanDraw)
            {
                return viewPort;
            }

           
            //画面サイズ算出
            System.Drawing.Size realDrawingArea = this.ConvertRotateIntSize(
                this.m_DrawingWidth + 1, this.m_DrawingHeight + 1);

            // Integer units per pixel at the current zoom. For example, m_CadScale 40 at 200%
            // gives 20. The viewport is that many units times the rotated drawing size, centred on
            // m_CadCenter.
            int scale = m_CadScale * 100 / m_CurrentZoom;
            // The sizes are taken one pixel larger, and then one unit is subtracted from each
            // maximum so that Max is inclusive.
            viewPort.Min.X = m_CadCenter.X - (scale * realDrawingArea.Width / 2);
            viewPort.Min.Y = m_CadCenter.Y - (scale * realDrawingArea.Height / 2);
            viewPort.Max.X = viewPort.Min.X + (scale * realDrawingArea.Width) - 1;
            viewPort.Max.Y = viewPort.Min.Y + (scale * realDrawingArea.Height) - 1;

            return viewPort;
        }

        /// <summary>描画要素が表示領域に重なるかを検索する AddToSelectionList</summary>
        /// <param name="searchArea">探索領域(指定点)を点でなく矩形扱いする</param>
        /// <param name="cadEntityList">探索結果格納追加リスト</param>
        private void AddToSelectionList(IntViewPort searchArea, System.Collections.Generic.List<CadEntity> cadEntityList)
        {
            // prevEntity and parentEntity carry state across iterations: the previous entity
            // supplies a vertex's segment start, and the most recent Polyline is the entity added
            // when one of its vertex segments is hit.
            CadEntity prevEntity = null;
            CadPolylineEntity parentEntity = null;
            //ポリライン内蔵頂点に対しての重複検出にも使ってるので、必ず最終的に包含判定する
            List<CadEntity>.Enumerator enumerator = this.m_EntityList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                CadEntity entity = enumerator.Current;
                bool currentPassedEntity = 
                    false; // ポリラインにより検出された頂点部分を飛ばすためのフラグ。True時はm_EntityListのポインタ進行が発生する
                do
                {
                    // Only entities on visible layers are tested.
                    if (m_LayerDictionary[entity.Layer].Visible)
                    {
                        switch (entity.Type)
                        {
                            case CadEntity.EntityType.Point:
                                CadPointEntity ptEnt = (CadPointEntity)entity;
                                // Points are hit only when their integer location is inside the
                                // box; the symbol's size is not taken into account.
                                if (IsPointInRect(ptEnt.IntLocation, searchArea))
                                {
                                    //ポイントは包含判定
                                    cadEntityList.Add(entity);
                                }
                                break;
                            case CadEntity.EntityType.Line:
                                CadLineEntity lnEnt = (CadLineEntity)entity;
                                // Lines with an arc test the arc's bounding box first, and only a
                                // partial overlap walks the arc's segments.
                                if (lnEnt.BulgeParameter != null)
                                {
                                    //要素(BulgeParameterから必要部分を取り出す)
                                    ResultOverlap result = IsRectOverlapped(new IntViewPort(lnEnt.BulgeParameter.Min,
                                        lnEnt.BulgeParameter.Max), searchArea);
                                    switch (result)
                                    {
                                        // DestIncludedInBase means the whole entity box is inside
                                        // the search area, so the entity is selected without a
                                        // finer test.
                                        case ResultOverlap.DestIncludedInBase:
                                            cadEntityList.Add(entity);
                                            break;
                                        case ResultOverlap.Overlapped:
                                        case ResultOverlap.BaseIncludedInDest:
                                            if (CheckBulgeInArea(
                                                    lnEnt.IntLocationStart,
                                                    lnEnt.IntLocationEnd,
                                                    lnEnt.BulgeParameter,
                                                    searchArea))
                                            {
                                                cadEntityList.Add(entity);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    //要素
                                    ResultOverlap result =
                                        IsRectOverlapped(new IntViewPort(lnEnt.IntLocationStart, lnEnt.IntLocationEnd),
                                        searchArea);
                                    switch (result)
                                    {
                                        case ResultOverlap.DestIncludedInBase:
                                            cadEntityList.Add(entity);
                                            break;
                                        case ResultOverlap.Overlapped:
                                        case ResultOverlap.BaseIncludedInDest:
                                            // reflectClipArea is false, so the endpoints passed by
                                            // ref are left unchanged and only the result is used.
                                            if (ClippingLine(
                                                    ref lnEnt.IntLocationStart,
                                                    ref lnEnt.IntLocationEnd,
                                                    searchArea,
                                                    false) == ClippingResult.OutOfArea)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                cadEntityList.Add(entity);
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            case CadEntity.EntityType.Polyline:
                                //直後の頂点列のみビューで使用する
                                parentEntity = (CadPolylineEntity)entity;
                                break;

                            //強制的に矩形包含もしくは重複する場合は強制的に頂点をリストに追加する
                            case CadEntity.EntityType.Vertex:
                                // result2 becomes true when the segment from the previous vertex
                                // to this one touches the search area. The first vertex after a
                                // Polyline has no segment and leaves it false.
                                bool result2 = false;
                                CadVertexEntity ve = (CadVertexEntity)entity;

                                //1個前の要素がポリラインでない場合
                                if (prevEntity.Type != CadEntity.EntityType.Polyline)
                                {
                                    //1個前の要素が頂点要素の場合
                                    if (prevEntity.Type == CadEntity.EntityType.Vertex)
                                    {
                                        // An arc segment uses this vertex's BulgeParameter, which
                                        // was built from the previous vertex and that vertex's
                                        // bulge.
                                        if(((CadVertexEntity)entity).BulgeParameter != null)
                                        {
                                            //要素(BulgeParameterから必要部分を取り出す)
                                            BulgeParameter bp = ((CadVertexEntity)entity).BulgeParameter;
                                            ResultOverlap result = IsRectOverlapped(new IntViewPort(bp.Min, bp.Max),
                                                searchArea);
                                            switch (result)
                                            {
                                                case ResultOverlap.DestIncludedInBase:
                                                    result2 = true;
                                                    break;
                                                case ResultOverlap.Overlapped:
                                                case ResultOverlap.BaseIncludedInDest:
                                                    if (CheckBulgeInArea(((CadVertexEntity)prevEntity).IntLocation,
                                                        ve.IntLocation, ve.BulgeParameter,
                                                        searchArea))
                                                    {
                                                        result2 = true;
                                                    }
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            //要素
                                            ResultOverlap result =
                                                IsRectOverlapped(new IntViewPort(
                                                    ((CadVertexEntity)prevEntity).IntLocation, ve.IntLocation),
                                                searchArea);
                                            switch (result)
                                            {
                                                case ResultOverlap.DestIncludedInBase:
                                                    result2 = true;
                                                    break;
                                                case ResultOverlap.Overlapped:
                                                case ResultOverlap.BaseIncludedInDest:
                                                    if (ClippingLine(
                                                            ref ((CadVertexEntity)prevEntity).IntLocation,
                                                            ref ve.IntLocation,
                                                            searchArea,
                                                            false) != ClippingResult.OutOfArea)
                                                    {
                                                        result2 = true;
                                                    }
                                                    break;
                                                default:
                                                    break;
                                            }

                                        }
                                    }
                                }

                                if (result2)
                                {
                                    // ポリラインの頂点エンティティをすべて切り落とす
                                    cadEntityList.Add(parentEntity);
                                    bool hasNext = true;
                                    // Consumes the run of consecutive Vertex entities so that a
                                    // hit on any one segment adds the parent polyline only once.
                                    // The enumerator is left on the first entity that is not a
                                    // Vertex, and the do/while re-tests that entity.
                                    while (hasNext && enumerator.Current.Type == CadEntity.EntityType.Vertex)
                                    {
                                        //頂点要素だけが複数連続する部分を切り落とす
                                        hasNext = enumerator.MoveNext();
                                        // After the loop, entity is the first non-Vertex entity,
                                        // which the do/while tests next.
                                        entity = enumerator.Current;
                                    }
                                    if (!hasNext)
                                    {
                                        // When the list ends inside the vertex run, nothing is
                                        // left to test.
                                        return;
                                    }

                                    // The re-test must skip MoveNext, because the enumerator
                                    // already points at the next unprocessed entity. If it
                                    // advanced again, the entity that follows the polyline would
                                    // never be tested.
                                    currentPassedEntity = true;
                                    // continue in a do/while jumps to the condition, which is now
                                    // true, so the body runs again for the new entity without
                                    // calling MoveNext.
                                    continue;
                                }

                                break;
                            case CadEntity.EntityType.Circle:
                                CadCircleEntity crEnt = (CadCircleEntity)entity;
                                //判定条件を矩形外包形状変更する(IsPointInRectを矩形判定に改良)
                                ResultOverlap result3 = 
                                    IsRectOverlapped(
                                        new IntViewPort(new IntCoordinate(crEnt.m_IntXMin,crEnt.m_IntYMin),new IntCoordinate(crEnt.m_IntXMax,crEnt.m_IntYMax)), 
                                        searchArea);
                                switch (result3)
                                {
                                    case ResultOverlap.DestIncludedInBase:
                                        cadEntityList.Add(entity);
                                        break;
                                    case ResultOverlap.Overlapped:
                                    case ResultOverlap.BaseIncludedInDest:
                                        // A partial overlap walks the circle's pixels to see
                                        // whether any of them lies inside the area.
                                        if (CheckCircleInArea(crEnt, searchArea))
                                        {
                                            cadEntityList.Add(entity);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case CadEntity.EntityType.Clothoid:
                                CadClothoidEntity clEnt = (CadClothoidEntity)entity;
                                //判定条件を矩形外包形状変更する(IsPointInRectを矩形判定に改良)
                                ResultOverlap result4 =
                                    IsRectOverlapped(
                                        new IntViewPort(clEnt.m_IntStartPos, clEnt.m_IntEndPos),
                                        searchArea);
                                // Clothoids first test the box spanned by their start and end
                                // points, then walk the curve when the overlap is partial.
                                switch (result4)
                                {
                                    case ResultOverlap.DestIncludedInBase:
                                        cadEntityList.Add(entity);
                                        break;
                                    case ResultOverlap.Overlapped:
                                    case ResultOverlap.BaseIncludedInDest:
                                        if (CheckClothoidInArea(clEnt, searchArea))
                                        {
                                            cadEntityList.Add(entity);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case CadEntity.EntityType.Text:
                                CadTextEntity txEnt = (CadTextEntity)entity;
                                if (IsPointInRect(txEnt.IntLocation, searchArea))
                                {
                                    cadEntityList.Add(entity);
                                }
                                break;
                            case CadEntity.EntityType.Icon:
                                CadIconEntity icEnt = (CadIconEntity)entity;
                                IntCoordinate iconLocation;
                                // OffsetPoint icons are tested at the shifted symbol position: the
                                // location is moved to device space, offset, and converted back to
                                // integer units.
                                if (icEnt.SearchBound == CadEntity.SearchBound.OffsetPoint)
                                {
                                    //中心からのシンボルオフセットにした背景付きアイコン用
                                    System.Drawing.Point ptTmp;
                                    ptTmp = CoordinateToDevice(icEnt.Location);
                                    ptTmp.X = ptTmp.X + ConvertToDeviceLength(icEnt.Offset.Width, false);
                                    ptTmp.Y = ptTmp.Y + ConvertToDeviceLength(icEnt.Offset.Height, false);
                                    Coordinate convC = DeviceToCoordinate(ptTmp);
                                    iconLocation = ToInteger_WithDisplayScale(convC);
                                }
                                else
                                {
                                    iconLocation = icEnt.IntLocation;
                                }

                                // Like points, icons are hit only when their reference location is
                                // inside the box.
                                if (IsPointInRect(iconLocation, searchArea))
                                {
                                    cadEntityList.Add(entity);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // This reset makes an ordinary pass leave the do/while after one iteration.
                    currentPassedEntity = false;
                } while (currentPassedEntity);
                // Vertex飛ばした分だけ変数prevEntityはパスされる
                prevEntity = entity;
            }
        }

        /// <summary>描画に伴う再描画処理更新</summary>
        /// <param name="redraw">再描画判定</param>
        private void UpdateScreen(bool redraw)
        {
            // Every change funnels through here. The flag tells DrawMain to redraw the entities,
            // and Invalidate asks the host to paint.
            this.m_RedrawRequest = redraw;
            this.Invalidate();
        }
        //振向パターンに従って画面上の座標点をxy入れかえる(1点単位を回転方向に従って変換)
        private System.Drawing.Point ExchangeRotatedDevicePointToDrawDevicePoint(System.Drawing.Point srcPoint)
        {
            System.Drawing.Point ret = new Point();
            // Maps a point from the unrotated frame to the screen. For example, at 90° with a
            // logical width of 480, (100,20) maps to (460,100).
            switch (this.CurrentRotation)
            {
                case CadControl.Rotation.R0:
                    ret = srcPoint;
                    break;
                case CadControl.Rotation.R90:
                    // m_DrawingAreaSize is set in _Draw, so this mapping uses the size from the
                    // most recent redraw.
                    ret.X = this.m_DrawingAreaSize.Width - srcPoint.Y;
                    ret.Y = srcPoint.X;
                    break;
                case CadControl.Rotation.R180:
                    ret.X = this.m_DrawingAreaSize.Width - srcPoint.X;
                    ret.Y = this.m_DrawingAreaSize.Height - srcPoint.Y;
                    break;
                case CadControl.Rotation.R270:
                    ret.X = srcPoint.Y;
                    ret.Y = this.m_DrawingAreaSize.Height - srcPoint.X;
                    break;
            }
            return ret;
        }
        //ExchangeRotatedDevicePointToDrawDevicePoint()の逆の操作
        private Point ExchangeDevicePointToRotatedPoint(Point srcPoint)
        {
            System.Drawing.Point ret = new System.Drawing.Point();
            // This is the inverse mapping, using the bitmap size in device pixels. For example, at
            // 90° with a bitmap width of 480, (460,100) maps back to (100,20).
            switch (this.CurrentRotation)
            {
                case CadControl.Rotation.R0:
                    ret = srcPoint;
                    break;
                case CadControl.Rotation.R90:
                    ret.X = srcPoint.Y;
                    ret.Y = this.m_Bitmap.Width - srcPoint.X;
                    break;
                case CadControl.Rotation.R180:
                    ret.X = this.m_Bitmap.Width - srcPoint.X;
                    ret.Y = this.m_Bitmap.Height - srcPoint.Y;
                    break;
                case CadControl.Rotation.R270:
                    ret.X = this.m_Bitmap.Height - srcPoint.Y;
                    ret.Y = srcPoint.X;
                    break;
            }
            return ret;
        }
        //振向に従って幅と高さを変換する
        private Size ConvertRotateIntSize(Size srcSize)
        {
            // Only the quarter-turn rotations swap the axes; 180° keeps the width and height.
            if (this.CurrentRotation == CadControl.Rotation.R0 || this.CurrentRotation == CadControl.Rotation.R180)
            {
                return srcSize;
            }
            return new Size(srcSize.Height, srcSize.Width);
        }
        //振向に従って幅と高さを変換する
        private Size ConvertRotateIntSize(int width, int height)
        {
            return ConvertRotateIntSize(new System.Drawing.Size(width, height));
        }

        /// <summary>整数変換レートを求めておく</summary>
        public void CalculateIntRate()
        {
            //最大のエンティティ幅、エンティティ高さ
            double cadToBitmapZoom = Math.Max(
                m_CadCoreParameter.EntitiesExtents.GetWidth(),
                m_CadCoreParameter.EntitiesExtents.GetHeight());
            if (cadToBitmapZoom == 0)
            {
                // Empty or single-point extents would divide by zero, so the default rate is used
                // instead.
                m_CadCoreParameter.ToIntRate = DefaultIntRate;
                return;
            }
            // The larger data extent is mapped to one million integer units. For example, an
            // extent of 500 m gives a rate of 2000 units per metre. This keeps coordinates inside
            // int range after they are centred on ExtentsCenter.
            m_CadCoreParameter.ToIntRate = 1000 * 1000 / cadToBitmapZoom;  //エンティティ領域を1000分割した値cm
            // Integer positions are relative to ExtentsCenter, so the centre and the rate are set
            // together here.
            m_CadCoreParameter.ExtentsCenter = m_CadCoreParameter.EntitiesExtents.Center;
        }

        //整数座標系再変換
        private void ResetIntegerlized()
        {
            // Clearing m_PrevCadEntity restarts the vertex chain; _Draw sets it again before each
            // entity is converted.
            m_PrevCadEntity = null;
            foreach (CadEntity entity in m_EntityList)
            {
                entity.Integerlized = false;
            }
        }
        //論理座標系に戻す
        private int ConvertToLogicalLength(int devLen)
        {
            // On 2x displays without high resolution, device lengths are halved; for example, 960
            // becomes 480.
            if (this.m_System2XResolution && (!this.EnableHighResolution))
            {
                return devLen / 2;
            }
            return devLen;
        }
        //デバイス座標系に変換する
        private int ConvertToDeviceLength(int logLen, bool applyHighReso)
        {
            // Lengths are doubled on 2x displays unless high resolution is on and applyHighReso is
            // true. For example, 30 gives 60 on a 2x display with EnableHighResolution false, and
            // 30 with it true.
            if (this.m_System2XResolution)
            {
                if (this.EnableHighResolution && applyHighReso)
                {
                    return logLen;
                }
                return logLen * 2;
            }
            return logLen;
        }
        //X寸法の座標系変換を行う
        private int ChangeSizeX(int x)
        {
            return ConvertToDeviceLength(x, true);
        }
        //Y寸法の座標系変換を行う
        private int ChangeSizeY(int y)
        {
            return ConvertToDeviceLength(y, true);
        }
        //スケールの座標系変換を行う
        private int ChangeScale(int scale)
        {
            return ConvertToDeviceLength(scale, true);
        }
        //Locationで計算した論理値のX座標を描画用デバイス座標系に変換する
        private int ChangeLocationX(int x)
        {
            // -1 passes through unchanged, so it stays recognizable after the conversion.
            if (x != -1)
            {
                x = ConvertToDeviceLength(x, true);
            }
            return x;
        }
        //Locationで計算した論理値のY座標を描画用デバイス座標系に変換する
        private int ChangeLocationY(int y)
        {
            if (y != -1)
            {
                y = ConvertToDeviceLength(y, true);
            }
            return y;
        }
        //描画メイン
        private bool _Draw(CadGraphic gr)
        {
            // Without a graphics object the frame fails and is not blitted.
            if (gr == null) { return false; }

            using (SolidBrush brushBack = new SolidBrush(this.BackgroundColor))
            {
                //背景
                Rectangle rect = new Rectangle(0, 0, gr.Width, gr.Height);
                // The background is filled first, so nothing from the previous frame survives the
                // redraw.
                gr.FillRectangle(brushBack, rect);

                if (m_CadCoreParameter.ToIntRate == 0)
                {
                    // The rate is computed on first use, before any entity is converted to
                    // integers.
                    CalculateIntRate();
                }

                //描画領域座標計算
                //描画領域を整数スケールに変換
                int scale = ChangeScale(CalcDrawingScale(m_CurrentZoom));
                // scale is integer units per pixel for the first pass; ChangeScale doubles it on
                // 2x displays unless high resolution is on.
                IntViewPort viewPort = IntGetCurrentViewport();

                //直前に描画したエンティティ情報保存用
                CadEntity prevEntity = null;

                //描画領域設定
                this.m_DrawingAreaSize = new Size(ConvertToLogicalLength(m_Bitmap.Width), ConvertToLogicalLength(m_Bitmap.Height));

                //それぞれのエンティティの描画
                Font pointNameFont = new Font("Tahoma", this.PointNameFontSize, FontStyle.Regular);

                // The first pass draws geometry and point symbols; text and point names come in a
                // second pass, so they sit on top of the geometry.
                for (int i = 0; i < m_EntityList.Count; ++i)
                {
                    // PaintCancel stops the frame part-way; returning false keeps the half-drawn
                    // buffer off the canvas.
                    if (this.PaintCancel)
                    {
                        return false;
                    }

                    CadEntity entity = m_EntityList[i];
                    // Hidden entities are skipped and never become prevEntity, so a vertex chain
                    // links only visible vertices.
                    if (entity.Vsible)
                    {
                        if(!entity.Integerlized)
                        {
                            // The vertex chain needs the previously drawn visible entity, so
                            // m_PrevCadEntity is set just before each conversion.
                            m_PrevCadEntity = prevEntity;
                            Integerlize(entity);                            
                        }

                        CadLayer layer=null;
                        try
                        {
                            layer = m_LayerDictionary[entity.Layer];                            
                        }
                        catch
                        {
                            layer = null;
                            // An entity whose layer is not registered is skipped and does not
                            // become prevEntity.
                            continue;
                        }
                        if (layer.Visible)
                        {

                            // Line 描画色設定
                            if (entity.Type != CadEntity.EntityType.Vertex)
                            {
                                // Vertices keep the pen colour set for the Polyline or vertex
                                // drawn before them, so a polyline's segments share its colour.
                                if (entity.Selected)
                                {
                                    m_CadPen.Color = this.SelectionColor;
                                }
                                else
                                {
                                    // ColorNumber 0 means "use the layer colour".
                                    int ci = entity.ColorNumber == 0 ? layer.ColorNumber : entity.ColorNumber;
                                    m_CadPen.Color = ColorNubmerToRGB(ci);
                                }
                            }

                            // Line 描画パターン設定
                            if (entity.Type == CadEntity.EntityType.Line || entity.Type == CadEntity.EntityType.Polyline 
                                || entity.Type == CadEntity.EntityType.Circle || entity.Type == CadEntity.EntityType.Clothoid)
                            {
                                // BYLAYER takes the dash style from the entity's layer.
                                CadEntity.LineStyle ls = ((ICadLine)entity).GetLineStyle();
                                if (ls == CadEntity.LineStyle.BYLAYER)
                                {
                                    ls = layer.LineStyle;
                                }
                                m_CadPen.LineStyle = ls;
                                if (entity.Selected)
                                {
                                    // Selected line types use SelectionLineWidth. Any width other
                                    // than 1 makes DrawLine use a Pen instead of the dot pattern.
                                    m_CadPen.LineWidth = this.SelectionLineWidth;
                                }
                                else
                                {
                                    m_CadPen.LineWidth = ((ICadLine)entity).GetLineWidth();
                                }

                                // LineStyle values are 1-based indices into m_Lines, which holds 9
                                // entries. A style of 0 or above 9 would index out of range.
                                m_CadPen.LinePattern = m_Lines[(int)ls - 1];
                            }

                            // entity毎の処理
                            switch (entity.Type)
                            {
                                case CadEntity.EntityType.Point:
                                    CadPointEntity ptEnt = (CadPointEntity)entity;
                                    // Points outside the viewport are skipped before any pixel
                                    // conversion.
                                    if (ptEnt.IntLocation.X >= viewPort.Min.X &&
                                        ptEnt.IntLocation.X <= viewPort.Max.X &&
                                        ptEnt.IntLocation.Y >= viewPort.Min.Y &&
                                        ptEnt.IntLocation.Y <= viewPort.Max.Y)
                                    {
                                        // This pass draws only the symbol; the name is added in
                                        // the second pass.
                                        DrawPoint(gr, ptEnt, viewPort, scale, layer, DrawPointMode.SymbolOnly, pointNameFont);
                                    }                                    
                                    break;
                                case CadEntity.EntityType.Line:
                                    CadLineEntity lnEnt = (CadLineEntity)entity;
                                    if (lnEnt.BulgeParameter != null)
                                    {
                                        DrawBulge(gr, lnEnt.IntLocationStart, lnEnt.IntLocationEnd, lnEnt.BulgeParameter,
                                            viewPort, scale);
                                    }
                                    else
                                    {
                                        DrawLine(gr, lnEnt.IntLocationStart, lnEnt.IntLocationEnd, viewPort, scale);
                                    }
                                    break;
                                case CadEntity.EntityType.Polyline:
                                    // A Polyline draws nothing itself; the Vertex entities that
                                    // follow it draw the segments.
                                    break;
                                case CadEntity.EntityType.Vertex:
                                    CadVertexEntity vt = (CadVertexEntity)entity;
                                    //末尾がポリラインの時はなにもしない
                                    if (prevEntity.Type == CadEntity.EntityType.Polyline)
                                    {
                                        // The first vertex after its Polyline starts the chain and
                                        // draws nothing.
                                        break;
                                    }
                                    else if(prevEntity.Type == CadEntity.EntityType.Vertex)
                                    {
                                        if (((CadVertexEntity)entity).BulgeParameter != null)
                                        {
                                            DrawBulge(gr, ((CadVertexEntity)prevEntity).IntLocation,
                                                vt.IntLocation, vt.BulgeParameter, viewPort, scale);
                                        }
                                        else
                                        {
                                            DrawLine(gr, ((CadVertexEntity)prevEntity).IntLocation,
                                                vt.IntLocation, viewPort, scale);
                                        }
                                    }
                                    else
                                    {
                                        // A Vertex that does not follow a Polyline or a Vertex
                                        // breaks the list layout. The exception is caught in
                                        // Redraw and reported, so the frame is not drawn.
                                        throw new Exception("Unexpected vertex entity existed");
                                    }
                                    break;
                                case CadEntity.EntityType.Circle:
                                    CadCircleEntity crEnt = (CadCircleEntity)entity;
                                    if (crEnt.m_IntXMin > viewPort.Max.X ||
                                        crEnt.m_IntXMax < viewPort.Min.X ||
                                        crEnt.m_IntYMin > viewPort.Max.Y ||
                                        crEnt.m_IntYMax < viewPort.Min.Y)
                                    {
                                        break;
                                    }
                                    IntCoordinate intLocation;
                                    if (scale == 0)
                                    {
                                        break;
                                    }
                                    // The centre is in unrotated pixel coordinates; each dot is
                                    // rotated later in DrawSpecifyDotToBitmap.
                                    intLocation.X = (crEnt.m_IntLocation.X - viewPort.Min.X) / scale;
                                    intLocation.Y = (viewPort.Max.Y - crEnt.m_IntLocation.Y) / scale;

                                    //変数初期化(エラー回避用)
                                    int intRadius = 0;
                                    if (crEnt.SameDrawSize)
                                    {
                                        // SameDrawSize keeps the circle at FixedRadius pixels at
                                        // every zoom.
                                        intRadius = crEnt.FixedRadius;
                                    }
                                    else
                                    {
                                        intRadius = crEnt.m_IntRadius / scale;
                                    }
                                    DrawCircle(gr, intLocation, intRadius);
                                    break;
                                case CadEntity.EntityType.Clothoid:
                                    CadClothoidEntity clEnt = (CadClothoidEntity)entity;
                                    this.DrawClothoid(gr, clEnt, viewPort, scale);
                                    break;

                                case CadEntity.EntityType.Icon:
                                    CadIconEntity icEnt = (CadIconEntity)entity;
                                    DrawIcon(gr, icEnt, viewPort, scale);
                                    break;
                            }//end of switch(entity.Type)
                        }//end of if(layer.Visible)
                        prevEntity = entity;
                    }//end of if(entity.Vsible)
                }
                
                //テキストレイヤ
                scale = this.CalcDrawingScale(m_CurrentZoom);
                
                // The second pass uses the drawing scale without ChangeScale. On 2x displays
                // without high resolution, the two passes' scales differ by a factor of two.
                for (int i = 0; i < m_EntityList.Count; ++i)
                {
                    if (this.PaintCancel)
                    {
                        return false;
                    }

                    CadEntity entity = m_EntityList[i];

                    if (entity.Vsible)
                    {
                        CadLayer layer = null;
                        try
                        {
                            layer = m_LayerDictionary[entity.Layer];
                        }
                        catch
                        {
                            layer = null;
                            continue;
                        }
                        if (layer.Visible)
                        {

                            // Line 描画色設定
                            if (entity.Type != CadEntity.EntityType.Vertex)
                            {
                                if (entity.Selected)
                                {
                                    m_CadPen.Color = this.SelectionColor;
                                }
                                else
                                {
                                    int ci = entity.ColorNumber == 0 ? layer.ColorNumber : entity.ColorNumber;
                                    m_CadPen.Color = ColorNubmerToRGB(ci);
                                }
                            }

                            // entity毎の処理
                            switch(entity.Type)
                            {
                                case CadEntity.EntityType.Point:
                                    CadPointEntity ptEnt = (CadPointEntity)entity;
                                    if (ptEnt.IntLocation.X >= viewPort.Min.X &&
                                        ptEnt.IntLocation.X <= viewPort.Max.X &&
                                        ptEnt.IntLocation.Y >= viewPort.Min.Y &&
                                        ptEnt.IntLocation.Y <= viewPort.Max.Y)
                                    {
                                        // This pass reuses the integer positions computed in the
                                        // first pass and does not convert entities again.
                                        DrawPoint(gr, ptEnt, viewPort, scale, layer, DrawPointMode.NameOnly, pointNameFont);
                                    }
                                    break;
                                case CadEntity.EntityType.Text:
                                    CadTextEntity txEnt = (CadTextEntity)entity;
                                    // Text is drawn only in this pass.
                                    DrawText(gr, txEnt, viewPort, scale);
                                    break;


                            }//end of switch(entity.Type)

                        }//end of if(layer.Visible)

                    }//end of if(entity.Vsible)
                }//end of for(i)
                //using終わり
                if (pointNameFont != null)
                {
                    // The name font is created once per frame and disposed once after both passes.
                    pointNameFont.Dispose(); pointNameFont = null;
                }
            }//end of using(SolidBrush brushBack = new SolidBrush(this.BackgroundColor))
            return true;
        }

        #region CadControlクラスのエンティティ描画処理

        /// <summary>ポイントを描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="ptEnt">対象エンティティ</param>
        /// <param name="vp">ビューポート</param>
        /// <param name="scale">スケール</param>
        /// <param name="layer">レイヤ</param>
        /// <param name="mode">描画方式</param>
        /// <param name="ft">フォント</param>
        private void DrawPoint(CadGraphic gr, CadPointEntity ptEnt, IntViewPort vp, int scale,
                               CadLayer layer, DrawPointMode mode, Font ft = null)
        {
            Android.Graphics.Drawables.Drawable symbol;
            if (gr == null || scale == 0)
            {
                return;
            }
            //スケール1cm以下でもポイントは描画する
            if ((ForceDrawPoint) || (layer.ForceDrawPoint) || ((ToInteger((double)m_CadCoreParameter.PointSize) / scale) >= 1))
            {
                // A point is drawn when the control or its layer forces it, or when PointSize
                // covers at least one pixel at this scale.
                System.Drawing.Point dp = GetLocation(ptEnt.IntLocation, vp, scale);

                if (mode == DrawPointMode.SymbolOnly || mode == DrawPointMode.SymbolName)
                {
                    symbol = (ptEnt.Symbol == null) ? m_DefaultPointSymbol : ptEnt.Symbol;
                    // A symbol whose native handle is gone is skipped.
                    if (symbol.Handle != IntPtr.Zero)
                    {

                        int width = symbol.IntrinsicWidth;
                        int height = symbol.IntrinsicHeight;
                        // The symbol is centred on the point; for example, a 24x24 icon at
                        // (100,50) has its top-left corner at (88,38).
                        System.Drawing.Point topl = new System.Drawing.Point(dp.X - (width / 2), dp.Y - (height / 2));

                        //新シンボル描画形式
                        gr.DrawIcon(symbol, topl.X, topl.Y);
                    }
                }
                //Name(Symbol_Onは文字列と同じ場所に打ち直し)
                if (mode == DrawPointMode.NameOnly || mode == DrawPointMode.SymbolName)
                {
                    if (ptEnt.Name != null)
                    {
                        if (this.ShowPointName)
                        {
                            using (SolidBrush brush = new SolidBrush(m_CadPen.Color))
                            {
                                // Without a supplied font, one is created and disposed just for
                                // this name.
                                if (ft == null)
                                {
                                    //フォント初期化
                                    using (ft = new Font("Tahoma", PointNameFontSize, FontStyle.Regular))
                                    {
                                        gr.DrawString(ptEnt.Name,
                                            ft, brush,
                                            (float)(dp.X + ConvertToDeviceLength(ptEnt.NameOffset.X, false)),
                                            (float)(dp.Y + ConvertToDeviceLength(ptEnt.NameOffset.Y, false)));
                                    }
                                }
                                else
                                {
                                    gr.DrawString(ptEnt.Name,
                                        ft, brush,
                                        (float)(dp.X + ConvertToDeviceLength(ptEnt.NameOffset.X, false)),
                                        (float)(dp.Y + ConvertToDeviceLength(ptEnt.NameOffset.Y, false)));

                                }

                            }
                        }
                    }
                }
            }

        }

        /// <summary>弧を描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="p1">弧先行端点</param>
        /// <param name="p2">弧後続端点</param>
        /// <param name="bm">弧特性</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        private void DrawBulge(CadGraphic gr, IntCoordinate p1, IntCoordinate p2, BulgeParameter bm,
             IntViewPort vp, int scale)
        {
            // An arc whose box misses the viewport is skipped before any segments are computed.
            if (bm.Min.X > vp.Max.X || bm.Max.X < vp.Min.X ||
                bm.Min.Y > vp.Max.Y || bm.Max.Y < vp.Min.Y)
            {
                return;
            }
            if (gr == null)
            {
                return;
            }


            // bm.Radius is in real units, so each sample offset goes through ToInteger back into
            // integer units.
            double r = bm.Radius;
            // The segment angle keeps the chord sagitta near half a pixel: t = 2·acos((r -
            // s/2)/r). Example: r=100 and s=1 give t≈0.2 rad. Beyond 1000 segments the arc is
            // skipped.
            double t = 2 * Math.Acos((((Distance)r - 0.5 * ToDouble(scale)) / r));
            int n = (int)Math.Ceiling(Math.Abs(bm.InternalAngle) / t);
            if (n < 0 || n > 1000)
            {
                return;
            }
            // The real step divides the arc evenly into n parts, and the last segment ends exactly
            // at p2.
            t = bm.InternalAngle / (n);
            double dir = bm.Bearing;
            IntCoordinate start = p1;
            for (int i = 0; i < n - 1; ++i)
            {
                dir += t;
                IntCoordinate end;
                // Samples follow bearings measured from north: X uses the sine and Y the cosine.
                end.X = bm.Center.X + ToInteger((r * Math.Sin(dir)));
                end.Y = bm.Center.Y + ToInteger((r * Math.Cos(dir)));
                DrawLine(gr, start, end, vp, scale);
                start = end;
            }
            DrawLine(gr, start, p2, vp, scale);
        }

        /// <summary>線分を描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="p1">要素始点</param>
        /// <param name="p2">要素終点</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        private void DrawLine(CadGraphic gr, IntCoordinate p1, IntCoordinate p2, IntViewPort vp, int scale)
        {
            // A zero scale would divide by zero in the pixel conversion.
            if (scale == 0) { return; }
            if (gr == null) { return; }
            // Ordering the endpoints by X means the left clip always moves p1 and the right clip
            // always moves p2.
            if (p1.X > p2.X)
            {
                Swap(ref p1.X, ref p2.X);
                Swap(ref p1.Y, ref p2.Y);
            }
            int s256;
            if ((p1.X < vp.Min.X) && (p2.X > vp.Min.X))
            {
                // Clipping uses a slope in 8-bit fixed point (×256) to stay within integer
                // arithmetic. Each clip first orders the endpoints along the clipped axis.
                s256 = ((p2.Y - p1.Y) << 8) / (p2.X - p1.X);
                // For example, p1 (0,0) and p2 (100,50) clipped at Min.X 20 give s256 = 128, and
                // p1.Y = 50 + ((128 × -80) >> 8) = 10.
                p1.X = vp.Min.X;
                p1.Y = p2.Y + (((s256 * (p1.X - p2.X)) >> 8));
            }
            if ((p1.X < vp.Max.X) && (p2.X > vp.Max.X))
            {
                s256 = ((p2.Y - p1.Y) << 8) / (p2.X - p1.X);
                p2.X = vp.Max.X;
                p2.Y = p1.Y + (((s256 * (p2.X - p1.X)) >> 8));
            }
            // Reordering by Y lets the bottom and top clips follow the same pattern as the X
            // clips.
            if (p1.Y > p2.Y)
            {
                Swap(ref p1.X, ref p2.X);
                Swap(ref p1.Y, ref p2.Y);
            }
            if ((p1.Y < vp.Min.Y) && (p2.Y > vp.Min.Y))
            {
                s256 = ((p2.X - p1.X) << 8) / (p2.Y - p1.Y);
                p1.Y = vp.Min.Y;
                p1.X = p2.X + (((s256 * (p1.Y - p2.Y)) >> 8));
            }
            if ((p1.Y < vp.Max.Y) && (p2.Y > vp.Max.Y))
            {
                s256 = ((p2.X - p1.X) << 8) / (p2.Y - p1.Y);
                p2.Y = vp.Max.Y;
                p2.X = p1.X + (((s256 * (p2.Y - p1.Y)) >> 8));
            }

            // A line is drawn only if both clipped endpoints lie inside the viewport. Lines
            // entirely outside are therefore dropped.
            if (p1.X >= vp.Min.X && p1.X <= vp.Max.X &&
                p1.Y >= vp.Min.Y && p1.Y <= vp.Max.Y &&
                p2.X >= vp.Min.X && p2.X <= vp.Max.X &&
                p2.Y >= vp.Min.Y && p2.Y <= vp.Max.Y)
            {
                IntCoordinate p1Tmp;
                // Integer coordinates are converted to pixels from the viewport's top-left corner,
                // with Y flipped.
                p1Tmp.X = (p1.X - vp.Min.X) / scale;
                p1Tmp.Y = (vp.Max.Y - p1.Y) / scale;
                IntCoordinate p2Tmp;
                p2Tmp.X = (p2.X - vp.Min.X) / scale;
                p2Tmp.Y = (vp.Max.Y - p2.Y) / scale;
                {
                    if (m_CadPen.LineWidth == 1)
                    {
                        // Width-1 lines are plotted pixel by pixel so that the dash bit pattern
                        // applies. Wider lines use a Pen with a plain dash instead.
                        DrawLinePotion(gr, p1Tmp, p2Tmp);
                    }
                    else
                    {
                        // The Pen path rotates its endpoints here itself, because gr.DrawLine
                        // works in screen coordinates.
                        using (Pen pn = new Pen(m_CadPen.Color, m_CadPen.LineWidth))
                        {
                            if (m_CadPen.LineStyle != CadEntity.LineStyle.SOLID)
                            {
                                // Any non-solid style becomes a plain dash here; the bit pattern
                                // is used only on the width-1 dot path.
                                pn.DashStyle = DashStyle.Dash;
                            }
                            System.Drawing.Point ld, ed;
                            ld = ExchangeRotatedDevicePointToDrawDevicePoint(new System.Drawing.Point(p1Tmp.X, p1Tmp.Y));
                            ed = ExchangeRotatedDevicePointToDrawDevicePoint(new System.Drawing.Point(p2Tmp.X, p2Tmp.Y));
                            gr.DrawLine(pn,ld.X, ld.Y, ed.X, ed.Y);
                        }
                    }
                }
            }
        }


        /// <summary>円を描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="cent">中心座標</param>
        /// <param name="rad">半径</param>
        private void DrawCircle(CadGraphic gr, IntCoordinate cent, int rad)
        {
            // A radius under one pixel draws nothing.
            if (rad < 1) { return; }

            bool[] pattern = new bool[32];
            int idx1, idx2, idx3, idx4, idx5, idx6, idx7, idx8;
            int x1, y1, x2, y2, x3, y3, x4, y4;

            // A solid pattern turns every dot on and leaves all indices at 0.
            if (m_CadPen.LinePattern == 0xFFFFFFFF)
            {
                for (int i = 0; i < 32; ++i)
                {
                    pattern[i] = true;
                }
                idx1 = idx2 = idx3 = idx4 = idx5 = idx6 = idx7 = idx8 = 0;
            }
            else
            {
                for (int i = 0; i < 32; ++i)
                {
                    // Bit i of the line pattern becomes entry i of pattern.
                    pattern[i] = ((m_MaskPattern[i] & m_CadPen.LinePattern) == 0) ? false : true;
                }
                //1/8円弧あたりのドット数を数える
                int nIdx = 0;
                // This repeats the midpoint walk used below to count the dots in one octant, so
                // the pattern index runs on continuously around the circle.
                int d = 1;
                int e = rad;
                int f = 3 - 2 * rad;
                for (; d < e || d == e && rad != 2; d++)
                {
                    nIdx += d < e ? 2 : 1;
                    f = f < 0 ? f + d * 4 + 6 : f + (d - e--) * 4 + 10;
                }
                idx1 = 0;
                // For example, with 10 dots per octant the eight indices start at 0, 9, 10, 19,
                // 20, 29, 30 and 39; the second index of each pair counts down because that octant
                // is walked backwards.
                idx2 = (idx3 = nIdx) - 1;
                idx4 = (idx5 = 2 * nIdx) - 1;
                idx6 = (idx7 = 3 * nIdx) - 1;
                idx8 = 4 * nIdx - 1;
            }
            int tmp = 1;
            int n = rad;
            int t = 3 - 2 * rad;
            for (; tmp < n || (tmp == n && rad != 2); ++tmp)
            {
                // Each pass plots the eight symmetric midpoint-circle pixels. The & 31 wraps the
                // pattern index.
                DrawCircleDotToBitmap(gr, x1 = cent.X + tmp - 1, y1 = cent.Y - n, pattern[(idx1++) & (32 - 1)]);
                DrawCircleDotToBitmap(gr, x2 = cent.X + n - 1, y2 = cent.Y + tmp - 1, pattern[(idx3++) & (32 - 1)]);
                DrawCircleDotToBitmap(gr, x3 = cent.X - tmp, y3 = cent.Y + n - 1, pattern[(idx5++) & (32 - 1)]);
                DrawCircleDotToBitmap(gr, x4 = cent.X - n, y4 = cent.Y - tmp, pattern[(idx7++) & (32 - 1)]);
                if (tmp < n)
                {
                    DrawCircleDotToBitmap(gr, x2, y4, pattern[(idx2--) & (32 - 1)]);
                    DrawCircleDotToBitmap(gr, x1, y3, pattern[(idx4--) & (32 - 1)]);
                    DrawCircleDotToBitmap(gr, x4, y2, pattern[(idx6--) & (32 - 1)]);
                    DrawCircleDotToBitmap(gr, x3, y1, pattern[(idx8--) & (32 - 1)]);
                }
                // Midpoint decision: a negative t keeps the current n, otherwise n shrinks by one
                // and the walk moves one pixel inward.
                t = t < 0 ? t + tmp * 4 + 6 : t + ((tmp - n--) * 4 + 10);
            }
        }

        /// <summary>クロソイド曲線を描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="clEnt">クロソイドエンティティ</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        private void DrawClothoid(CadGraphic gr, CadClothoidEntity clEnt, IntViewPort vp, int scale)
        {
            double a, b, p, side;
            double p1, lMin, x1, y1, r1;
            double p2, lMax, x2, y2, r2;

            // The view centre relative to the clothoid start, computed as Min/2 + Max/2 so that
            // the sum stays in int range, then converted to real units.
            a = ToDouble(vp.Min.X / 2 + vp.Max.X / 2 - clEnt.m_IntStartPos.X);
            b = ToDouble(vp.Min.Y / 2 + vp.Max.Y / 2 - clEnt.m_IntStartPos.Y);
            p = Math.Sqrt(a * a + b * b);
            // Atan2(a, b) gives a bearing from north, matching m_Bearing; subtracting that bearing
            // expresses the centre in the curve's own frame.
            a = (p == 0) ? 0.0 : Math.Atan2(a, b);
            a -= clEnt.m_Bearing;
            // side is the centre's offset across the start tangent, and p its distance along that
            // tangent.
            side = p * Math.Sin(a);
            p = p * Math.Cos(a);
            a = ToDouble(vp.Max.X - vp.Min.X);
            b = ToDouble(vp.Max.Y - vp.Min.Y);
            // p1 is half the viewport diagonal, the radius of a circle that covers the whole view.
            p1 = Math.Sqrt(a * a + b * b) / 2;

            double rangeMin = side - p1;
            double rangeMax = side + p1;
            // The curve is skipped when the view's perpendicular band lies entirely on the side
            // opposite the curve's bend.
            if (clEnt.m_Radius > 0 && (rangeMax < 0 || rangeMin > clEnt.m_Dx) ||
                clEnt.m_Radius < 0 && (rangeMin > 0 || rangeMax < clEnt.m_Dx))
            {
                return;
            }

            double scd = ToDouble(scale);
            lMin = x1 = y1 = 0;
            lMax = x2 = y2 = 0;
            // ClothoidCalcLength is called for the tangent distances at both edges of that circle;
            // the lengths and offsets it returns bound what is drawn.
            clEnt.ClothoidCalcLength(p - p1, scd, ref lMin, ref x1, ref y1);
            clEnt.ClothoidCalcLength(p + p1, scd, ref lMax, ref x2, ref y2);

            double temp = Math.Min(x1, x2);
            // If the offsets at both ends of that range lie outside the view's band, nothing is
            // drawn.
            if (Math.Max(x1, x2) < rangeMin || temp > rangeMax)
            {
                return;
            }
            // The step length is derived from the radius at lMax. This keeps the chord error
            // around half a pixel.
            p2 = clEnt.m_Radius * (clEnt.m_Length + clEnt.m_OriginOffset) / (lMax + clEnt.m_OriginOffset);
            r2 = p2 - scd * 0.5;
            r1 = 2 * Math.Sqrt(Math.Abs(p2 * p2 - r2 * r2));
            p = lMin;

            // The walk starts at the curve point for lMin, advances by r1 each step, and clamps
            // the last step to lMax so the curve ends exactly there.
            IntCoordinate oldPoint = ToInteger(clEnt.ClothodCalcRotation(x1, y1));

            do
            {
                p += r1;
                if (p > lMax) p = lMax;
                clEnt.ClothoidCalcOffset(p, ref a, ref b);
                IntCoordinate newPoint = ToInteger(clEnt.ClothodCalcRotation(a, b));
                DrawLine(gr, oldPoint, newPoint, vp, scale);
                oldPoint = newPoint;
            } while (p < lMax);
        }

        /// <summary>文字を描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="txEnt">文字エンティティ</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        private void DrawText(CadGraphic gr, CadTextEntity txEnt, IntViewPort vp, int scale)
        {
            if (scale == 0 || gr == null) { return; }
            if (txEnt == null) { return; }

            // The reference point is converted to screen pixels, rotation included.
            System.Drawing.Point disp = GetLocation(txEnt.IntLocation, vp, scale);

            if (txEnt.Text != null)
            {
                // Text height in pixels is converted to points through DpiY/72. Text outside
                // 3..1000 points is not drawn.
                float fh = (txEnt.IntHeight / scale) / (gr.DpiY / 72f);
                // For example, an IntHeight of 4800, a scale of 20 and a DpiY of 160 give 240 /
                // 2.22 ≈ 108 points.
                if (fh >= 3 && fh <= 1000)
                {
                    using (Font f = new Font("Tahoma", fh, FontStyle.Regular))
                    {
                        // The measured size and the anchor turn the reference point into the
                        // top-left corner for DrawString.
                        System.Drawing.RectangleF loc = GetTextLocation(gr.MeasureString(txEnt.Text, f).ToSize(), disp, txEnt.Anchor);
                        using (SolidBrush brush = new SolidBrush(m_CadPen.Color))
                        {
                            gr.DrawString(txEnt.Text, f, brush, loc.X, loc.Y);
                        }
                    }
                }
            }
        }

        /// <summary>文字の描画位置を求める</summary>
        /// <param name="strSize">文字列の描画サイズ[Logical座標系]</param>
        /// <param name="location">中央基準点[Device座標系]</param>
        /// <param name="anchor">アンカー位置</param>
        /// <returns>左上のデバイス座標</returns>
        private static System.Drawing.RectangleF GetTextLocation(System.Drawing.Size strSize, System.Drawing.Point location, CadTextEntity.AnchorPosition anchor)
        {
            System.Drawing.RectangleF loc = new RectangleF();
            //幅
            loc.Height = strSize.Height;
            loc.Width = strSize.Width;
            //style = Center | VCenter
            switch (anchor)
            {
                case CadTextEntity.AnchorPosition.HLeft_VBottom:
                case CadTextEntity.AnchorPosition.HLeft_VCenter:
                case CadTextEntity.AnchorPosition.HLeft_VTop:
                    loc.X = location.X;
                    break;
                case CadTextEntity.AnchorPosition.HCenter_VCenter:
                case CadTextEntity.AnchorPosition.HCenter_VBottom:
                case CadTextEntity.AnchorPosition.HCenter_VTop:
                    loc.X = location.X - strSize.Width / 2;
                    break;
                case CadTextEntity.AnchorPosition.HRight_VTop:
                case CadTextEntity.AnchorPosition.HRight_VCenter:
                case CadTextEntity.AnchorPosition.HRight_VBottom:
                    loc.X = location.X - strSize.Width;
                    break;
            }
            switch (anchor)
            {
                case CadTextEntity.AnchorPosition.HCenter_VTop:
                case CadTextEntity.AnchorPosition.HLeft_VTop:
                case CadTextEntity.AnchorPosition.HRight_VTop:
                    loc.Y = location.Y;
                    break;
                case CadTextEntity.AnchorPosition.HCenter_VCenter:
                case CadTextEntity.AnchorPosition.HLeft_VCenter:
                case CadTextEntity.AnchorPosition.HRight_VCenter:
                    loc.Y = location.Y - strSize.Height / 2;
                    break;
                case CadTextEntity.AnchorPosition.HCenter_VBottom:
                case CadTextEntity.AnchorPosition.HLeft_VBottom:
                case CadTextEntity.AnchorPosition.HRight_VBottom:
                    loc.Y = location.Y - strSize.Height;
                    break;
            }
            return loc;
        }

        //アイコン描画 050113
        /// <summary>アイコンを描画する</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="icEnt">アイコンエンティティ</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        private void DrawIcon(CadGraphic gr, CadIconEntity icEnt, IntViewPort vp, int scale)
        {
            if (scale == 0 || gr == null) { return; }
            if (icEnt == null) { return; }

            // The reference point is converted to screen pixels, rotation included.
            System.Drawing.Point textloc = GetLocation(icEnt.IntLocation, vp, scale);

            if (icEnt.Icon != null)
            {
                int width = icEnt.Icon.IntrinsicWidth;
                int height = icEnt.Icon.IntrinsicHeight;
                // For example, a 24x24 icon gets a top-left offset of -12 + 1 = -11 on both axes.
                System.Drawing.Size center = new Size(-(width / 2), -(height / 2));
                // Even-sized icons are shifted by one pixel so that the centre falls on the
                // lower-left middle pixel.
                if(height%2==0)
                {
                    //偶数の場合には、xy座標は中心左下に旗合わせして、左下寄り1ドットの位置に表示をもっていく
                    center.Width += 1;
                }
                if(height%2==0)
                {
                    center.Height += 1;
                }
                gr.DrawIcon(icEnt.Icon, textloc.X + center.Width + icEnt.Offset.Width, textloc.Y + center.Height + icEnt.Offset.Height);
            }
        }

        /// <summary>スケール情報を参照して、整数座標系のポイントをデバイス座標系に変換する</summary>
        /// <param name="intLocation">整数座標</param>
        /// <param name="vp">描画領域</param>
        /// <param name="scale">スケール</param>
        /// <returns>デバイス座標</returns>
        private System.Drawing.Point GetLocation(IntCoordinate intLocation, IntViewPort vp, int scale)
        {
            //座標系変更
            int x = (intLocation.X - vp.Min.X) / scale;
            // For example, with viewport Min.X 1000, Max.Y 9000 and scale 20, the point
            // (3000,5000) gives pixel (100,200) before rotation.
            int y = (vp.Max.Y - intLocation.Y) / scale;
            System.Drawing.Point newP = ExchangeRotatedDevicePointToDrawDevicePoint(new System.Drawing.Point(x, y));
            x = newP.X;
            y = newP.Y;
            return new System.Drawing.Point(x, y);
        }

        /// <summary>線分(フルピッチ線幅無し線)の描画</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="p1">線分始点</param>
        /// <param name="p2">線分終点</param>
        private void DrawLinePotion(CadGraphic gr, IntCoordinate p1, IntCoordinate p2)
        {
            if (gr == null) { return; }
            // Bresenham walk: it steps one pixel along the longer axis and moves along the shorter
            // axis whenever the error term l drops below zero.
            int dx;
            int dy;
            dx = dy = 1;

            int i;
            int x = p2.X - p1.X;
            int y = p2.Y - p1.Y;
            if (x < 0)
            {
                x = -x;
                dx = -dx;
            }
            if (y < 0)
            {
                y = -y;
                dy = -dy;
            }
            int l;
            if (y > x)
            {
                // l starts at half the longer length, so the first step along the shorter axis
                // happens half-way and the line rounds to the nearest pixels.
                l = y >> 1;
                // The <= bound draws both endpoints, so y + 1 dots in total.
                for (i = 0; i <= y; ++i)
                {
                    //DotConv1u_Patn
                    DrawLineDotToBitmap(gr, p1.X, p1.Y);
                    p1.Y += dy;
                    l -= x;
                    if (l < 0)
                    {
                        l += y;
                        p1.X += dx;
                    }
                }
            }
            else
            {
                l = x >> 1;
                for (i = 0; i <= x; ++i)
                {
                    DrawLineDotToBitmap(gr, p1.X, p1.Y);
                    p1.X += dx;
                    l -= y;
                    if (l < 0)
                    {
                        l += x;
                        p1.Y += dy;
                    }
                }
            }
        }
        //ドットの描画
        private void DrawLineDotToBitmap(CadGraphic gr, int x, int y)
        {
            if (gr == null) { return; }
            if (m_CadPen == null) { return; }
            // The pen's GetLinePatternPixel decides for each dot whether it is drawn, which is how
            // dashed width-1 lines appear.
            if (m_CadPen.GetLinePatternPixel())
            {
                DrawSpecifyDotToBitmap(gr, x, y, m_CadPen.Color);
            }
        }
        //ドットの描画
        private void DrawCircleDotToBitmap(CadGraphic gr, int x, int y, bool onOff)
        {
            if (gr == null) { return; }
            if (m_CadPen == null) { return; }
            if (onOff)
            {
                DrawSpecifyDotToBitmap(gr, x, y, m_CadPen.Color);
            }
        }

        /// <summary>指定色ドットの描画
        ///SpecifyLinePatternDotConv1uB</summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="color">ドットカラー</param>
        private void DrawSpecifyDotToBitmap(CadGraphic gr, int x, int y, Color color)
        {
            if (gr == null) { return; }
            // Dots arrive in the unrotated frame and are rotated to screen pixels here.
            System.Drawing.Point drawDevicePoint = ExchangeRotatedDevicePointToDrawDevicePoint(new System.Drawing.Point(x, y));
            SetPixelToBitmap(gr, drawDevicePoint.X, drawDevicePoint.Y, color);
        }

        /// <summary>
        /// Rotateの状態を考慮しつつ、バッファイメージを直接ドットを打ち直す
        /// 但し、渡される座標値は、旋回する前の座標軸での座標を渡してくるから、
        /// 改めて旋回後の座標を計算するように注意するように
        /// </summary>
        /// <param name="gr">カレントグラフィックス</param>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="color">ドットカラー</param>
        private void SetPixelToBitmap(CadGraphic gr, int x, int y, Color color)
        {
            if (gr == null) { return; }
            // Pixels outside the drawing bounds are dropped silently.
            if (x >= 0 && x <= this.m_DrawingWidth - 1 && y >= 0 && y <= this.m_DrawingHeight - 1)
            {
                gr.SetPixel(x, y, color);
            }
        }

        /// <summary>画面拡大率によるスケールの取得</summary>
        /// <param name="zoom">画面拡大率</param>
        /// <returns>スケール</returns> 
        private int CalcDrawingScale(int zoom)
        {
            // Without core parameters there is no scale.
            if (m_CadCoreParameter == null) { return 0; }
            // Example: with m_CadScale=50, a ToIntRate of 1000 and zoom=200,
            // (50*1000)/((200*1000)/100) = 50000/2000 = 25. Integer units per device pixel halve
            // as zoom doubles. A zoom of 0 divides by zero.
            return (int)(m_CadScale * m_CadCoreParameter.ToIntRate / ((zoom * m_CadCoreParameter.ToIntRate) / 100));
        }

        /// <summary>描画色の取得</summary>
        /// <param name="index">色番号</param>
        /// <returns>描画色</returns>
        public Color ColorNubmerToRGB(int index)
        {
            // Row i holds the red, green and blue values of colour number i; the table is built on
            // each call.
            int[,] cr = new int[,]   {
                                       {	0,	0,	0},	//0.黒(BLACK)
                                       {	255,0,	0},	//1.赤(RED)
                                       {	255,255,0},	//2.黄(YELLOW)
                                       {	0,	255,0},	//3.緑(GREEN)
                                       {	0,	255,255},	//4.水色(CYAN)
                                       {	0,	0,	255},	//5.青(BLUE)
                                       {	255,0,	255},	//6.紫(MAGENTA)
                                       {	255,255,255},	//7.白(WHITE)
                                       {	255,255,255},	//8.白(DKGRAY)
                                       {	255,255,255},	//9.白(LTGRAY)
                                       {	255,0,	0},	//10.
                                       {	255,127,127},	//11.
                                       {	165,0,	0},	//12.
                                       {	165,82,	82},	//13.
                                       {	127,0,	0},	//14.
                                       {	127,63,	63},	//15.
                                       {	76,0,	0},	//16.
                                       {	76,	38,	38},	//17.
                                       {	38,	0,	0},	//18.
                                       {	38,	19,	19},	//19.
                                       {	255,63,	0},	//20.
                                       {	255,159,127},	//21.
                                       {	165,41,	0},	//22.
                                       {	165,103,82},	//23.
                                       {	127,31,	0},	//24.
                                       {	127,79,	63},	//25.
                                       {	76,	19,	0},	//26.
                                       {	76,	47,	38},	//27.
                                       {	38,	9,	0},	//28.
                                       {	38,	23,	19},	//29.
                                       {	255,127,0},	//30.
                                       {	255,191,127},	//31.
                                       {	165,82,	0},	//32.
                                       {	165,124,82},	//33.
                                       {	127,63,	0},	//34.
                                       {	127,95,	63},	//35.
                                       {	76,	38,	0},	//36.
                                       {	76,	57,	38},	//37.
                                       {	38,	19,	0},	//38.
                                       {	38,	28,	19},	//39.
                                       {	255,191,0},	//40.
                                       {	255,223,127},	//41.
                                       {	165,124,0},	//42.
                                       {	165,145,82},	//43.
                                       {	127,95,	0},	//44.
                                       {	127,111,63},	//45.
                                       {	76,	57,	0},	//46.
                                       {	76,	66,	38},	//47.
                                       {	38,	28,	0},	//48.
                                       {	38,	33,	19},	//49.
                                       {	255,255,0},	//50.
                                       {	255,255,127},	//51.
                                       {	165,165,0},	//52.
                                       {	165,165,82},	//53.
                                       {	127,127,0},	//54.
                                       {	127,127,63},	//55.
                                       {	76,	76,	0},	//56.
                                       {	76,	76,	38},	//57.
                                       {	38,	38,	0},	//58.
                                       {	38,	38,	19},	//59.
                                       {	191,255,0},	//60.
                                       {	223,255,127},	//61.
                                       {	124,165,0},	//62.
                                       {	145,165,82},	//63.
                                       {	95,	127,0},	//64.
                                       {	111,127,63},	//65.
                                       {	57,	76,	0},	//66.
                                       {	66,	76,	38},	//67.
                                       {	28,	38,	0},	//68.
                                       {	33,	38,	19},	//69.
                                       {	127,255,0},	//70.
                                       {	191,255,127},	//71.
                                       {	82,	165,0},	//72.
                                       {	124,165,82},	//73.
                                       {	63,	127,0},	//74.
                                       {	95,	127,63},	//75.
                                       {	38,	76,	0},	//76.
                                       {	57,	76,	38},	//77.
                                       {	19,	38,	0},	//78.
                                       {	28,	38,	19},	//79.
                                       {	63,	255,0},	//80.
                                       {	159,255,127},	//81.
                                       {	41,	165,0},	//82.
                                       {	103,165,82},	//83.
                                       {	31,	127,0},	//84.
                                       {	79,	127,63},	//85.
                                       {	19,	76,	0},	//86.
                                       {	47,	76,	38},	//87.
                                       {	9,	38,	0},	//88.
                                       {	23,	38,	19},	//89.
                                       {	0,	255,0},	//90.
                                       {	127,255,127},	//91.
                                       {	0,	165,0},	//92.
                                       {	82,	165,82},	//93.
                                       {	0,	127,0},	//94.
                                       {	63,	127,63},	//95.
                                       {	0,	76,	0},	//96.
                                       {	38,	76,	38},	//97.
                                       {	0,	38,	0},	//98.
                                       {	19,	38,	19},	//99.
                                       {	0,	255,63},	//100.
                                       {	127,255,159},	//101.
                                       {	0,	165,41},	//102.
                                       {	82,	165,103},	//103.
                                       {	0,	127,31},	//104.
                                       {	63,	127,79},	//105.
                                       {	0,	76,	19},	//106.
                                       {	38,	76,	47},	//107.
                                       {	0,	38,	9},	//108.
                                       {	19,	38,	23},	//109.
                                       {	0,	255,127},	//110.
                                       {	127,255,191},	//111.
                                       {	0,	165,82},	//112.
                                       {	82,	165,124},	//113.
                                       {	0,	127,63},	//114.
                                       {	63,	127,95},	//115.
                                       {	0,	76,	38},	//116.
                                       {	38,	76,	57},	//117.
                                       {	0,	38,	19},	//118.
                                       {	19,	38,	28},	//119.
                                       {	0,	255,191},	//120.
                                       {	127,255,223},	//121.
                                       {	0,	165,124},	//122.
                                       {	82,	165,145},	//123.
                                       {	0,	127,95},	//124.
                                       {	63,	127,111},	//125.
                                       {	0,	76,	57},	//126.
                                       {	38,	76,	66},	//127.
                                       {	0,	38,	28},	//128.
                                       {	19,	38,	33},	//129.
                                       {	0,	255,255},	//130.
                                       {	127,255,255},	//131.
                                       {	0,	165,165},	//132.
                                       {	82,	165,165},	//133.
                                       {	0,	127,127},	//134.
                                       {	63,	127,127},	//135.
                                       {	0,	76,	76},	//136.
                                       {	38,	76,	76},	//137.
                                       {	0,	38,	38},	//138.
                                       {	19,	38,	38},	//139.
                                       {	0,	191,255},	//140.
                                       {	127,223,255},	//141.
                                       {	0,	124,165},	//142.
                                       {	82,	145,165},	//143.
                                       {	0,	95,	127},	//144.
                                       {	63,	111,127},	//145.
                                       {	0,	57,	76},	//146.
                                       {	38,	66,	76},	//147.
                                       {	0,	28,	38},	//148.
                                       {	19,	33,	38},	//149.
                                       {	0,	127,255},	//150.
                                       {	127,191,255},	//151.
                                       {	0,	82,	165},	//152.
                                       {	82,	124,165},	//153.
                                       {	0,	63,	127},	//154.
                                       {	63,	95,	127},	//155.
                                       {	0,	38,	76},	//156.
                                       {	38,	57,	76},	//157.
                                       {	0,	19,	38},	//158.
                                       {	19,	28,	38},	//159.
                                       {	0,	63,	255},	//160.
                                       {	127,159,255},	//161.
                                       {	0,	41,	165},	//162.
                                       {	82,	103,165},	//163.
                                       {	0,	31,	127},	//164.
                                       {	63,	79,	127},	//165.
                                       {	0,	19,	76},	//166.
                                       {	38,	47,	76},	//167.
                                       {	0,	9,	38},	//168.
                                       {	19,	23,	38},	//169.
                                       {	0,	0,	255},	//170.
                                       {	127,127,255},	//171.
                                       {	0,	0,	165},	//172.
                                       {	82,	82,	165},	//173.
                                       {	0,	0,	127},	//174.
                                       {	63,	63,	127},	//175.
                                       {	0,	0,	76},	//176.
                                       {	38,	38,	76},	//177.
                                       {	0,	0,	38},	//178.
                                       {	19,	19,	38},	//179.
                                       {	63,	0,	255},	//180.
                                       {	159,127,255},	//181.
                                       {	41,	0,	165},	//182.
                                       {	103,82,	165},	//183.
                                       {	31,	0,	127},	//184.
                                       {	79,	63,	127},	//185.
                                       {	19,	0,	76},	//186.
                                       {	47,	38,	76},	//187.
                                       {	9,	0,	38},	//188.
                                       {	23,	19,	38},	//189.
                                       {	127,0,	255},	//190.
                                       {	191,127,255},	//191.
                                       {	82,	0,	165},	//192.
                                       {	124,82,	165},	//193.
                                       {	63,	0,	127},	//194.
                                       {	95,	63,	127},	//195.
                                       {	38,	0,	76},	//196.
                                       {	57,	38,	76},	//197.
                                       {	19,	0,	38},	//198.
                                       {	28,	19,	38},	//199.
                                       {	191,0,	255},	//200.
                                       {	223,127,255},	//201.
                                       {	124,0,	165},	//202.
                                       {	145,82,	165},	//203.
                                       {	95,	0,	127},	//204.
                                       {	111,63,	127},	//205.
                                       {	57,	0,	76},	//206.
                                       {	66,	38,	76},	//207.
                                       {	28,	0,	38},	//208.
                                       {	33,	19,	38},	//209.
                                       {	255,0,	255},	//210.
                                       {	255,127,255},	//211.
                                       {	165,0,	165},	//212.
                                       {	165,82,	165},	//213.
                                       {	127,0,	127},	//214.
                                       {	127,63,	127},	//215.
                                       {	76,	0,	76},	//216.
                                       {	76,	38,	76},	//217.
                                       {	38,	0,	38},	//218.
                                       {	38,	19,	38},	//219.
                                       {	255,0,	191},	//220.
                                       {	255,127,223},	//221.
                                       {	165,0,	124},	//222.
                                       {	165,82,	145},	//223.
                                       {	127,0,	95},	//224.
                                       {	127,63,	111},	//225.
                                       {	76,	0,	57},	//226.
                                       {	76,	38,	66},	//227.
                                       {	38,	0,	28},	//228.
                                       {	38,	19,	33},	//229.
                                       {	255,0,	127},	//230.
                                       {	255,127,191},	//231.
                                       {	165,0,	82},	//232.
                                       {	165,82,	124},	//233.
                                       {	127,0,	63},	//234.
                                       {	127,63,	95},	//235.
                                       {	76,	0,	38},	//236.
                                       {	76,	38,	57},	//237.
                                       {	38,	0,	19},	//238.
                                       {	38,	19,	28},	//239.
                                       {	255,0,	63},	//240.
                                       {	255,127,159},	//241.
                                       {	165,0,	41},	//242.
                                       {	165,82,	103},	//243.
                                       {	127,0,	31},	//244.
                                       {	127,63,	79},	//245.
                                       {	76,	0,	19},	//246.
                                       {	76,	38,	47},	//247.
                                       {	38,	0,	9},	//248.
                                       {	38,	19,	23},	//249.
                                       {	84,	84,	84},	//250.
                                       {	118,118,118},	//251.
                                       {	152,152,152},	//252.
                                       {	186,186,186},	//253.
                                       {	220,220,220},	//254.
                                       {	255,255,255}	//255.
                        };
            // Colour 7 is not a fixed white. It switches to black on light backgrounds so that it
            // stays visible: with R+G+B at 382 or more (about half of 765) it is drawn black.
            if (index == 7)
            {
                if (this.BackgroundColor.R + this.BackgroundColor.G + this.BackgroundColor.B >= 382)
                {
                    return Color.Black;
                }
                return Color.White;
            }
            // index must be in the range 0..255, because there is no bounds check on the table.
            return Color.FromArgb(cr[index, 0], cr[index, 1], cr[index, 2]);
        }

        #region static helper functions

        /// <summary>コーディネートが矩形の中に含まれているかを判定する</summary>
        /// <param name="c">判定コーディネート</param>
        /// <param name="rc">判定要素矩形</param>
        /// <returns>true:含まれている　false:含まれていない</returns>
        public static bool IsPointInRect(Coordinate c, Coordinate[] rc)
        {
            // rc[0] must be the minimum corner and rc[1] the maximum, as GetCurrentViewport
            // returns them.
            if (rc[0].N <= c.N && c.N <= rc[1].N && rc[0].E <= c.E && c.E <= rc[1].E)
            {
                return true;
            }
            return false;
        }

        /// <summary>始点c1と終点c2の矩形matricesの領域から必要な部分だけを纏める(複数要素に対して使用する場合)</summary>
        /// <param name="coords">要素座標群</param>
        /// <returns>始点c1と終点c2の矩形</returns>
        public static Coordinate[] CalcExtentes(Coordinate[] coords)
        {
            Coordinate[] extentes = new Coordinate[2];
            // The starting values are deliberately inverted. Index 0 collects the maximum N/E and
            // index 1 collects the minimum, so rect[0] is the upper corner. ZoomWindow sorts the
            // corners itself. An empty array leaves the ±1E+37 sentinels in place.
            extentes[0].N = -1E+37;
            extentes[0].E = -1E+37;
            extentes[1].N = +1E+37;
            extentes[1].E = +1E+37;
            foreach (Coordinate cd in coords)
            {
                if (cd.N > extentes[0].N) extentes[0].N = cd.N;
                if (cd.E > extentes[0].E) extentes[0].E = cd.E;
                if (cd.N < extentes[1].N) extentes[1].N = cd.N;
                if (cd.E < extentes[1].E) extentes[1].E = cd.E;
            }
            return extentes;
        }
#endregion
        #region helper functions

        /// <summary>矩形領域の両端を開始、終了で取らせる</summary>
        /// <param name="startPt">始点ref</param>
        /// <param name="endPt">終点ref</param>
        internal static void NormalizeRect(ref System.Drawing.Point startPt, ref System.Drawing.Point endPt)
        {
            // Each axis is swapped on its own, so startPt ends up with the smaller X and the
            // smaller Y.
            if (startPt.X > endPt.X)
            {
                int tmp = startPt.X; startPt.X = endPt.X; endPt.X = tmp;
            }
            if (startPt.Y > endPt.Y)
            {
                int tmp = startPt.Y; startPt.Y = endPt.Y; endPt.Y = tmp;
            }
        }

        /// <summary>矩形領域の両端を開始、終了で取らせる</summary>
        /// <param name="startPt">始点ref</param>
        /// <param name="endPt">終点ref</param>
        internal static void NormalizeRect(ref Coordinate startPt, ref Coordinate endPt)
        {
            if (startPt.N > endPt.N)
            {
                Distance tmp = startPt.N; startPt.N = endPt.N; endPt.N = tmp;
            }
            if (startPt.E > endPt.E)
            {
                Distance tmp = startPt.E; startPt.E = endPt.E; endPt.E = tmp;
            }
        }

        /// <summary>矩形領域の両端を開始、終了で取らせる</summary>
        /// <param name="startPt">始点ref</param>
        /// <param name="endPt">終点ref</param>
        internal static void NormalizeRect(ref IntCoordinate startPt, ref IntCoordinate endPt)
        {
            if (startPt.Y > endPt.Y)
            {
                int tmp = startPt.Y; startPt.Y = endPt.Y; endPt.Y = tmp;
            }
            if (startPt.X > endPt.X)
            {
                int tmp = startPt.X; startPt.X = endPt.X; endPt.X = tmp;
            }
        }
        
        /// <summary>位置が矩形に含まれるか</summary>
        /// <param name="pt">判定座標</param>
        /// <param name="vp">判定矩形</param>
        /// <returns>true:含まれる　false:非含有</returns>
        private static bool IsPointInRect(IntCoordinate pt, IntViewPort vp)
        {
            // All four sides are inclusive, and vp must already be normalized.
            if (vp.Min.X <= pt.X && pt.X <= vp.Max.X &&
                vp.Min.Y <= pt.Y && pt.Y <= vp.Max.Y)
            {
                return true;
            }
            return false;
        }

        /// <summary>第一引数の矩形と第二引数の矩形の重なり具合を判定する</summary>
        /// <param name="rDest">対象矩形</param>
        /// <param name="rBase">基準矩形</param>
        /// <returns>重複検出結果</returns>
        ///この関数は、rDestが含まれるrBaseを指定すること(rBaseのMin、Maxを出力するとDestがはみ出る可能性を内包している)
        private static ResultOverlap IsRectOverlapped(IntViewPort rDest, IntViewPort rBase)
        {
            // Corner counting: 4 means rDest lies inside rBase. 0 triggers a reverse count; 4 in
            // the reverse count means rBase lies inside rDest. A corner-free cross overlap is
            // detected separately.
            int nPoint = 0;
            nPoint += (IsPointInRect(rDest.Min, rBase)) ? 1 : 0;
            nPoint += (IsPointInRect(rDest.Max, rBase)) ? 1 : 0;
            nPoint += (IsPointInRect(new IntCoordinate(rDest.Min.X, rDest.Max.Y), rBase)) ? 1 : 0;
            nPoint += (IsPointInRect(new IntCoordinate(rDest.Max.X, rDest.Min.Y), rBase)) ? 1 : 0;
            if (nPoint == 4)
            {
                //矩形が矩形内に含まれている
                return ResultOverlap.DestIncludedInBase;
            }
            else if (nPoint == 0)
            {
                nPoint += (IsPointInRect(rBase.Min, rDest)) ? 1 : 0;
                nPoint += (IsPointInRect(rBase.Max, rDest)) ? 1 : 0;
                nPoint += (IsPointInRect(new IntCoordinate(rBase.Min.X, rBase.Max.Y), rDest)) ? 1 : 0;
                nPoint += (IsPointInRect(new IntCoordinate(rBase.Max.X, rBase.Min.Y), rDest)) ? 1 : 0;
                if (nPoint == 4)
                {
                    //矩形が矩形を内包する形になっている
                    return ResultOverlap.BaseIncludedInDest;
                }
                else if(nPoint == 0)
                {
                    bool result = false;
                    //縦（横）長の矩形が十字に交差する形になっている
                    result = (rDest.Min.X >= rBase.Min.X && rDest.Max.X <= rBase.Max.X &&
                        rDest.Min.Y <= rBase.Min.Y && rDest.Max.Y >= rBase.Max.Y)
                        || (rBase.Min.X >= rDest.Min.X && rBase.Max.X <= rDest.Max.X &&
                            rBase.Min.Y <= rDest.Min.Y && rBase.Max.Y >= rDest.Max.Y);
                    return (result) ? ResultOverlap.Overlapped : ResultOverlap.Separated;
                }
                else
                {
                    // Some, but not all, of the base corners inside rDest means a partial overlap.
                    return ResultOverlap.Overlapped;
                }
            }
            //矩形が交差している
            return ResultOverlap.Overlapped;
        }

        /// <summary>弧の特性(中心、半径、外接矩形)を整数座標系で求める</summary>
        /// <param name="start">弧始点</param>
        /// <param name="end">弧終点</param>
        /// <param name="bulge">bulge値</param>
        /// <param name="bp">結果格納先</param>
        private void CalculateBulge(IntCoordinate start, IntCoordinate end, double bulge, BulgeParameter bp)
        {
            // For example, bulge 1 gives an angle of π, a half circle, and a bulge of 0.414 gives
            // about π/2.
            double angle = 4 * Math.Atan(bulge);
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double chord = Math.Sqrt(dx * dx + dy * dy);
            // For a half circle the radius is half the chord; for example, a chord of 200 gives
            // 100.
            double radius = chord / 2 / Math.Sin(angle / 2);
            // angle = 4·atan(bulge) is the arc's included angle. A negative radius, from the sine
            // sign, is flipped, and the centre direction is flipped with it.
            double toCenter = (chord == 0 ? 0 : Math.Atan2(dx, dy)) + (Math.PI - angle) / 2;
            double bearing = toCenter + Math.PI;
            if (radius < 0)
            {
                radius = -radius;
                toCenter += Math.PI;
                bearing -= Math.PI;
            }
            // The centre lies from start along toCenter, with bearings measured from north: X uses
            // the sine and Y the cosine.
            IntCoordinate center = new IntCoordinate(start.X + (int)(radius * Math.Sin(toCenter)), start.Y + (int)(radius * Math.Cos(toCenter)));
            // The box starts as the chord's box and is widened only where the arc passes one of
            // the circle's extreme points.
            IntCoordinate min = new IntCoordinate(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y));
            IntCoordinate max = new IntCoordinate(Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            int intRadius = (int)radius;
            IntCoordinate circleMin = new IntCoordinate(center.X - intRadius, center.Y - intRadius);
            IntCoordinate circleMax = new IntCoordinate(center.X + intRadius, center.Y + intRadius);

            //弧が各象限の境界を跨ぐ場合は外接矩形を円の外接矩形まで広げる
            bool positive = angle > 0;
            double from = bearing;
            double to = from + angle;
            // Each time the swept angle crosses a quadrant boundary, the box is widened to the
            // full circle on that side.
            for (int quadrant = 0; quadrant < 4; quadrant++)
            {
                // Each pass turns both ends a quarter turn and takes the remainder by 2π. When
                // their order flips against the sweep direction, the arc spans that boundary.
                from = (from + Math.PI / 2) % (Math.PI * 2);
                to = (to + Math.PI / 2) % (Math.PI * 2);
                if (positive && to < from || !positive && to > from)
                {
                    switch (quadrant)
                    {
                        case 0:
                            min.X = circleMin.X;
                            break;
                        case 1:
                            min.Y = circleMin.Y;
                            break;
                        case 2:
                            max.X = circleMax.X;
                            break;
                        case 3:
                            max.Y = circleMax.Y;
                            break;
                    }
                }
            }
            // Centre, box and angles stay in integer space for culling and hit testing.
            bp.Center = center;
            // Radius is stored in real units but used with integer centres elsewhere, so it is
            // converted back through ToInteger when drawing.
            bp.Radius = radius / m_CadCoreParameter.ToIntRate;
            bp.InternalAngle = angle;
            bp.Bearing = bearing;
            bp.Min = min;
            bp.Max = max;
        }

        /// <summary>線分を矩形領域でクリッピングする</summary>
        /// <param name="startPt">線分始点</param>
        /// <param name="endPt">線分終点</param>
        /// <param name="vp">クリッピング領域</param>
        /// <param name="reflectClipArea">true:クリッピング結果を端点に反映する</param>
        /// <returns>クリッピング結果</returns>
        private ClippingResult ClippingLine(ref IntCoordinate startPt, ref IntCoordinate endPt, IntViewPort vp, bool reflectClipArea)
        {
            // Cohen–Sutherland outcodes for both ends.
            int startCode = CalcSeqCode(startPt, vp);
            int endCode = CalcSeqCode(endPt, vp);
            // These are Cohen–Sutherland outcodes. Both equal to 0 means the segment is fully
            // inside. A shared bit means both ends are on the same outside side.
            if (startCode == 0 && endCode == 0)
            {
                return ClippingResult.NotNeeded;
            }
            if ((startCode & endCode) != 0)
            {
                return ClippingResult.OutOfArea;
            }
            // Each outside endpoint must have an intersection with the area; if it has none, the
            // segment passes beside the area and is reported as out of area.
            if (startCode != 0)
            {
                IntCoordinate clipped = new IntCoordinate();
                if (!CalcClippedPoint(startCode, startPt, endPt, vp, ref clipped))
                {
                    return ClippingResult.OutOfArea;
                }
                if (reflectClipArea)
                {
                    startPt = clipped;
                }
            }
            if (endCode != 0)
            {
                IntCoordinate clipped = new IntCoordinate();
                if (!CalcClippedPoint(endCode, startPt, endPt, vp, ref clipped))
                {
                    return ClippingResult.OutOfArea;
                }
                if (reflectClipArea)
                {
                    endPt = clipped;
                }
            }
            return ClippingResult.Clipped;
        }

        /// <summary>点の領域に対する位置コードを求める</summary>
        /// <param name="pt">判定座標</param>
        /// <param name="vp">判定領域</param>
        /// <returns>位置コード(0:領域内)</returns>
        private int CalcSeqCode(IntCoordinate pt, IntViewPort vp)
        {
            int code = 0;
            // ClipTop marks Y below Min.Y and ClipBottom Y above Max.Y; the tests work only on the
            // integer values.
            if (pt.X < vp.Min.X)
            {
                code |= ClipLeft;
            }
            if (pt.X > vp.Max.X)
            {
                code |= ClipRight;
            }
            if (pt.Y < vp.Min.Y)
            {
                code |= ClipTop;
            }
            if (pt.Y > vp.Max.Y)
            {
                code |= ClipBottom;
            }
            return code;
        }

        /// <summary>線分と領域境界の交点を求める</summary>
        /// <param name="code">位置コード</param>
        /// <param name="startPt">線分始点</param>
        /// <param name="endPt">線分終点</param>
        /// <param name="vp">領域</param>
        /// <param name="cp">交点</param>
        /// <returns>true:交点あり　false:交点なし</returns>
        private bool CalcClippedPoint(int code, IntCoordinate startPt, IntCoordinate endPt, IntViewPort vp, ref IntCoordinate cp)
        {
            // Each side flagged in the code is tried in turn, and the first intersection that
            // falls inside the range of the other axis is used.
            if ((code & ClipLeft) != 0 && endPt.X != startPt.X)
            {
                // long is used so that the product of two int differences cannot overflow before
                // the division.
                long y = ((long)endPt.Y - (long)startPt.Y) * ((long)vp.Min.X - (long)startPt.X) / ((long)endPt.X - (long)startPt.X) + startPt.Y;
                // For example, start (0,0), end (100,50) and Min.X 20 give y = 50 × 20 / 100 + 0 =
                // 10.
                if ((int)y >= vp.Min.Y && (int)y <= vp.Max.Y)
                {
                    cp.X = vp.Min.X;
                    cp.Y = (int)y;
                    return true;
                }
            }
            if ((code & ClipRight) != 0 && endPt.X != startPt.X)
            {
                long y = ((long)endPt.Y - (long)startPt.Y) * ((long)vp.Max.X - (long)startPt.X) / ((long)endPt.X - (long)startPt.X) + startPt.Y;
                if ((int)y >= vp.Min.Y && (int)y <= vp.Max.Y)
                {
                    cp.X = vp.Max.X;
                    cp.Y = (int)y;
                    return true;
                }
            }
            if ((code & ClipTop) != 0 && endPt.Y != startPt.Y)
            {
                long x = ((long)endPt.X - (long)startPt.X) * ((long)vp.Min.Y - (long)startPt.Y) / ((long)endPt.Y - (long)startPt.Y) + startPt.X;
                if ((int)x >= vp.Min.X && (int)x <= vp.Max.X)
                {
                    cp.X = (int)x;
                    cp.Y = vp.Min.Y;
                    return true;
                }
            }
            if ((code & ClipBottom) != 0 && endPt.Y != startPt.Y)
            {
                long x = ((long)endPt.X - (long)startPt.X) * ((long)vp.Max.Y - (long)startPt.Y) / ((long)endPt.Y - (long)startPt.Y) + startPt.X;
                if ((int)x >= vp.Min.X && (int)x <= vp.Max.X)
                {
                    cp.X = (int)x;
                    cp.Y = vp.Max.Y;
                    return true;
                }
            }
            return false;
        }

        /// <summary>弧が領域に掛かるかを判定する</summary>
        /// <param name="p1">弧先行端点</param>
        /// <param name="p2">弧後続端点</param>
        /// <param name="bm">弧特性</param>
        /// <param name="vp">判定領域</param>
        /// <returns>true:掛かる　false:掛からない</returns>
        private bool CheckBulgeInArea(IntCoordinate p1, IntCoordinate p2, BulgeParameter bm, IntViewPort vp)
        {
            // This uses the same segment rule as DrawBulge with the current drawing scale, so the
            // tested polyline follows the drawn arc.
            int scale = CalcDrawingScale(m_CurrentZoom);
            double r = bm.Radius;
            double t = 2 * Math.Acos((((Distance)r - 0.5 * ToDouble(scale)) / r));
            int n = (int)Math.Ceiling(Math.Abs(bm.InternalAngle) / t);
            // The hit test uses a tighter limit of 100 segments than drawing does. Arcs that need
            // more segments report no hit.
            if (n < 0 || n > 100)
            {
                return false;
            }
            t = bm.InternalAngle / n;
            double dir = bm.Bearing;
            IntCoordinate start = p1;
            for (int i = 0; i < n - 1; ++i)
            {
                dir += t;
                IntCoordinate end;
                end.X = bm.Center.X + ToInteger(r * Math.Sin(dir));
                end.Y = bm.Center.Y + ToInteger(r * Math.Cos(dir));
                // Any segment that is not wholly outside counts as a hit, and the walk stops
                // there.
                if (ClippingLine(ref start, ref end, vp, false) != ClippingResult.OutOfArea)
                {
                    return true;
                }
                start.X = end.X;
                start.Y = end.Y;
            }
            if (ClippingLine(ref start, ref p2, vp, false) != ClippingResult.OutOfArea)
            {
                return true;
            }
            return false;
        }

        /// <summary>円が領域に掛かるかを判定する</summary>
        /// <param name="crEnt">円エンティティ</param>
        /// <param name="vp">判定領域</param>
        /// <returns>true:掛かる　false:掛からない</returns>
        private bool CheckCircleInArea(CadCircleEntity crEnt, IntViewPort vp)
        {
            int scale = CalcDrawingScale(m_CurrentZoom);
            if (scale == 0)
            {
                return false;
            }
            IntCoordinate cent = new IntCoordinate();
            // The circle and area are reduced to pixel units so that the midpoint walk matches the
            // drawn pixels.
            cent.X = crEnt.m_IntLocation.X / scale;
            cent.Y = crEnt.m_IntLocation.Y / scale;
            int rad = crEnt.m_IntRadius / scale;
            IntViewPort area = new IntViewPort();
            area.Max.X = vp.Max.X / scale;
            area.Max.Y = vp.Max.Y / scale;
            area.Min.X = vp.Min.X / scale;
            area.Min.Y = vp.Min.Y / scale;
            // A circle smaller than one pixel at this scale never hits.
            if (rad < 1)
            {
                return false;
            }
            int tmp = 1;
            int n = rad;
            int t = 3 - 2 * rad;
            // The walk matches DrawCircle's midpoint loop and returns at the first pixel inside
            // the area.
            for (; tmp < n || (tmp == n && rad != 2); ++tmp)
            {
                int x1, y1, x2, y2, x3, y3, x4, y4;
                if (IsPointInRect(new IntCoordinate(x1 = cent.X + tmp - 1, y1 = cent.Y - n), area))
                {
                    return true;
                }
                if (IsPointInRect(new IntCoordinate(x2 = cent.X + n - 1, y2 = cent.Y + tmp - 1), area))
                {
                    return true;
                }
                if (IsPointInRect(new IntCoordinate(x3 = cent.X - tmp, y3 = cent.Y + n - 1), area))
                {
                    return true;
                }
                if (IsPointInRect(new IntCoordinate(x4 = cent.X - n, y4 = cent.Y - tmp), area))
                {
                    return true;
                }
                if (tmp < n)
                {
                    if (IsPointInRect(new IntCoordinate(x2, y4), area))
                    {
                        return true;
                    }
                    if (IsPointInRect(new IntCoordinate(x1, y3), area))
                    {
                        return true;
                    }
                    if (IsPointInRect(new IntCoordinate(x4, y2), area))
                    {
                        return true;
                    }
                    if (IsPointInRect(new IntCoordinate(x3, y1), area))
                    {
                        return true;
                    }
                }
                t = t < 0 ? t + tmp * 4 + 6 : t + ((tmp - n--) * 4 + 10);
            }
            return false;
        }

        /// <summary>クロソイド曲線が領域に掛かるかを判定する</summary>
        /// <param name="clEnt">クロソイドエンティティ</param>
        /// <param name="vp">判定領域</param>
        /// <returns>true:掛かる　false:掛からない</returns>
        private bool CheckClothoidInArea(CadClothoidEntity clEnt, IntViewPort vp)
        {
            int scale = CalcDrawingScale(m_CurrentZoom);
            // The length range comes from the current viewport, not the search area, so it covers
            // the whole visible part of the curve; each segment is then clipped against vp.
            IntViewPort view = IntGetCurrentViewport();
            double a, b, p;
            a = ToDouble(view.Min.X / 2 + view.Max.X / 2 - clEnt.m_IntStartPos.X);
            b = ToDouble(view.Min.Y / 2 + view.Max.Y / 2 - clEnt.m_IntStartPos.Y);
            p = Math.Sqrt(a * a + b * b);
            double angle = (p == 0) ? 0.0 : Math.Atan2(a, b);
            angle -= clEnt.m_Bearing;
            p = p * Math.Cos(angle);
            a = ToDouble(view.Max.X - view.Min.X);
            b = ToDouble(view.Max.Y - view.Min.Y);
            double p1 = Math.Sqrt(a * a + b * b) / 2;
            double scd = ToDouble(scale);
            double lMin = 0, x1 = 0, y1 = 0;
            double lMax = 0, x2 = 0, y2 = 0;
            clEnt.ClothoidCalcLength(p - p1, scd, ref lMin, ref x1, ref y1);
            clEnt.ClothoidCalcLength(p + p1, scd, ref lMax, ref x2, ref y2);
            double p2 = clEnt.m_Radius * (clEnt.m_Length + clEnt.m_OriginOffset) / (lMax + clEnt.m_OriginOffset);
            double r2 = p2 - 0.5 * scd;
            double r1 = 2 * Math.Sqrt(Math.Abs(p2 * p2 - r2 * r2));
            double l = lMin;
            IntCoordinate oldPoint = ToInteger(clEnt.ClothodCalcRotation(x1, y1));
            do
            {
                l += r1;
                if (l > lMax)
                {
                    l = lMax;
                }
                clEnt.ClothoidCalcOffset(l, ref a, ref b);
                IntCoordinate newPoint = ToInteger(clEnt.ClothodCalcRotation(a, b));
                // The first segment that is not wholly outside the search area counts as a hit.
                if (ClippingLine(ref oldPoint, ref newPoint, vp, false) != ClippingResult.OutOfArea)
                {
                    return true;
                }
                oldPoint = newPoint;
            } while (l < lMax);
            return false;
        }
        #endregion
#region 座標変換

        /// <summary>実数から整数座標系変換</summary>
        /// <param name="cd">変換対象座標</param>
        private IntCoordinate ToInteger(Coordinate cd)
        {
            IntCoordinate icd;
            icd.X = icd.Y = 0;
            if (m_CadCoreParameter != null)
            {
                // Coordinates are made relative to ExtentsCenter before scaling, so large survey
                // coordinates do not overflow int.
                icd.Y = ToInteger(cd.N - m_CadCoreParameter.ExtentsCenter.Y);
                // N becomes Y and E becomes X, both at the plain rate.
                icd.X = ToInteger(cd.E - m_CadCoreParameter.ExtentsCenter.X);
            }
            return icd;
        }

        /// <summary>実数から整数座標系変換</summary>
        /// <param name="cd">変換対象座標</param>
        private IntCoordinate ToInteger(CadCoordinate cd)
        {
            IntCoordinate icd;
            icd.X = icd.Y = 0;
            if (m_CadCoreParameter != null)
            {
                // CadCoordinate's X and Y hold the same axes as Coordinate's E and N.
                icd.X = ToInteger(cd.X - m_CadCoreParameter.ExtentsCenter.X);
                icd.Y = ToInteger(cd.Y - m_CadCoreParameter.ExtentsCenter.Y);
            }
            return icd;
        }

        /// <summary>実数から整数座標系変換 (Draw用)</summary>
        /// <param name="cd">変換対象座標</param>
        private IntCoordinate ToInteger_WithDisplayScale(Coordinate cd)
        {
            IntCoordinate icd;
            icd.X = icd.Y = 0;
            if (m_CadCoreParameter != null)
            {
                icd.X = ToInteger((cd.E - m_CadCoreParameter.ExtentsCenter.X));
                // Only Y (N) is scaled by DisplayRate. X is converted at the plain rate, so
                // DisplayRate stretches the drawing vertically only.
                icd.Y = ToInteger_WithDisplayScale((cd.N - m_CadCoreParameter.ExtentsCenter.Y));
            }
            return icd;
        }

        /// <summary>実数から整数座標系変換 (Draw用)</summary>
        /// <param name="cd">変換対象座標</param>
        private IntCoordinate ToInteger_WithDisplayScale(CadCoordinate cd)
        {
            IntCoordinate icd;
            icd.X = icd.Y = 0;
            if (m_CadCoreParameter != null)
            {
                icd.X = ToInteger(cd.X - m_CadCoreParameter.ExtentsCenter.X);
                icd.Y = ToInteger_WithDisplayScale(cd.Y - m_CadCoreParameter.ExtentsCenter.Y);
            }
            return icd;
        }

        /// <summary>整数変換レートをかけるための関数</summary>
        /// <param name="d">実数値</param>
        /// <returns>変換値(1mm=10の時、d=10 return 100)</returns>
        private int ToInteger(double d)
        {
            // The cast truncates toward zero; for example, a rate of 2000 and 1.2345 give 2469.
            return (int)(m_CadCoreParameter.ToIntRate * d);
        }

        /// <summary>整数変換レートをかける(Draw用)</summary>
        /// <param name="d">実数値</param>
        /// <returns>変換値(1mm=10の時、d=10 return 100)</returns>
        private int ToInteger_WithDisplayScale(double d)
        {
            // For example, a DisplayRate of 200 doubles the value before the rate is applied.
            if (this.DisplayRate == 100)
            {
                return ToInteger(d);
            }
            else
            {
                return ToInteger((d * ((double)this.DisplayRate / 100))); //高精度選択不可
            }
        }


        /// <summary>整数座標系変換 = 実数変換</summary>
        /// <param name="icd">整数変換対象座標</param>
        private CadCoordinate ToDouble(IntCoordinate icd)
        {
            // Adds ExtentsCenter back, the reverse of ToInteger.
            return new CadCoordinate(ToDouble(icd.X) + m_CadCoreParameter.ExtentsCenter.X, ToDouble(icd.Y) + m_CadCoreParameter.ExtentsCenter.Y);
        }

        /// <summary>整数座標系変換 = 実数変換 (Draw用)</summary>
        /// <param name="icd">整数変換対象座標</param>
        private CadCoordinate ToDouble_WithDisplayScale(IntCoordinate icd)
        {
            return new CadCoordinate(ToDouble(icd.X) + m_CadCoreParameter.ExtentsCenter.X, ToDouble_WithDisplayScale(icd.Y) + m_CadCoreParameter.ExtentsCenter.Y);
        }

        /// <summary>整数変換レートを除く(Real値に戻す処理)</summary>
        /// <param name="id">整数値</param>
        /// <returns>変換値(id=100時 return 10)</returns>
        private Distance ToDouble(int id)
        {
            // This is the reverse of ToInteger; for example, 2469 at a rate of 2000 gives 1.2345.
            return (Distance)(id / m_CadCoreParameter.ToIntRate);
        }

        /// <summary>整数変換レートを除く(Real値に戻す処理 Draw用)</summary>
        /// <param name="id">整数値</param>
        /// <returns>変換値(id=100時 return 10)</returns>
        private Distance ToDouble_WithDisplayScale(int id)
        {

            if (this.DisplayRate == 100)
            {
                return ToDouble(id);
            }
            else
            {

                // Divides by the rate multiplied by DisplayRate/100, the reverse of
                // ToInteger_WithDisplayScale.
                return (Distance)(id / (m_CadCoreParameter.ToIntRate * ((double)this.DisplayRate / 100)));//高精度選択不可
            }
        }

        /// <summary>実数座標系変換</summary>
        /// <param name="d">実数値</param>
        /// <returns>実数値</returns>
        private double ImplyDisplayScale(double d)
        {
            // Applies the same factor as ToInteger_WithDisplayScale, but to real values.
            if (this.DisplayRate == 100)
            {
                return d;
            }
            else
            {
                return d * ((double)this.DisplayRate / 100);	//高精度選択不可
            }
        }

        /// <summary>実数座標系変換 逆変換</summary>
        /// <param name="d">実数値</param>
        /// <returns>実数値</returns>
        private double RestoreDisplayScale(double d)
        {
            // Divides by the same factor, so this is the reverse of ImplyDisplayScale.
            if (this.DisplayRate == 100)
            {
                return d;
            }
            else
            {
                return d / ((double)this.DisplayRate / 100);	//高精度選択不可
            }
        }

#endregion
        private void Swap(ref int a, ref int b)
        {
            // Used by DrawLine and ZoomWindow to order endpoint coordinates in place.
            int tmp = a;
            a = b;
            b = tmp;
        }
        private void Swap(ref double a, ref double b)
        {
            double tmp = a;
            a = b;
            b = tmp;
        }
#endregion
#endregion
        #region Enum定義[CadEntity]
        /// <summary>クリッピング結果定義</summary>
        private enum ClippingResult
        {
            /// <summary>クリッピング境界線操作後が必要なもの</summary>
            Clipped = 0,
            /// <summary>クリッピング不要</summary>
            NotNeeded,
            /// <summary>領域外</summary>
            OutOfArea,
        }
        /// <summary>描画モード</summary>
        public enum DrawPointMode
        {
            /// <summary>記号のみ</summary>
            SymbolOnly = 1,
            /// <summary>名称のみ</summary>
            NameOnly = 2,
            /// <summary>記号-名称</summary>
            SymbolName = NameOnly | SymbolOnly
        }
#endregion
    }
}
