/*
 * Hosts a CAD drawing on an Android surface. One of three CadControl variants is created by type,
 * and a background loop waits on an auto-reset event, locks the surface canvas, lets the control
 * paint, then raises Paint. The control's invalidate callback and surface changes signal that
 * event. Touch input goes through a small state machine that turns single-finger movement into
 * drags and a changing two-finger gap into dynamic zoom, forwarding both to the control. A press
 * the control accepts arms a 1000 ms timer that calls the registered timer function, while an
 * unhandled press opens a 250 ms window in which a second press triggers ZoomExtent.
 * CadControlInitialize must run before StartPaint or touch input, since both go through
 * CadControl.
 */
using System;
using System.Timers;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

using Task = System.Threading.Tasks.Task;

namespace ObveDex.Mobile.Cad
{
    /// <summary>
    /// Implements ISurfaceHolderCallback so it can register itself on its own Holder in Initialize.
    /// </summary>
    public class CadControlImageView : SurfaceView, ISurfaceHolderCallback
    {
        /// <summary>
        /// Fires 1000 ms after a press the control accepted; Up, Cancel or a double tap stop it
        /// first, and timer_Tick stops it so it never repeats.
        /// </summary>
        Timer m_Timer = null;
        /// <summary>
        /// Bounds the 250 ms window in which a second press counts as a double tap.
        /// </summary>
        Timer m_DoubleTapTimer = null;
        /// <summary>
        /// FirstDown from an unhandled press until the window elapses or another pointer event
        /// clears it.
        /// </summary>
        DoubleTapState m_DoubleTapState = DoubleTapState.Default;

        #region Paint task

        /// <summary>
        /// Wakes the paint loop. Because it is auto-reset, several Sets before the loop waits
        /// collapse into a single repaint.
        /// </summary>
        System.Threading.AutoResetEvent m_AutoResetEvent;
        Task m_Task;
        /// <summary>
        /// Checked before and after each wait, so StopPaint must set it before signalling the
        /// event.
        /// </summary>
        bool m_TaskStop;

        ISurfaceHolder m_Holder;

        #endregion

        /// <summary>
        /// Hooked to the active control's events in CadControlInitialize, so these must be assigned
        /// before that call.
        /// </summary>
        public Cad.CadControl.EntitySelectedHandler EntitySelected;
        public Cad.CadControl.EntitySelectedHandler EntityClicked;
        public EventHandler Paint;
        /// <summary>
        /// Holds at most one handler, set through SetOnTimer.
        /// </summary>
        private EventHandler TimerFunction;
        /// <summary>
        /// Stops invalidate callbacks from touching the view once disposal has begun.
        /// </summary>
        private bool IsDisposed = false;

        #region Constructor

        public CadControlImageView( Context context, IAttributeSet attrs ) : base( context, attrs ) { Initialize(); }
        public CadControlImageView( Context context, IAttributeSet attrs, int defStyle ) : base( context, attrs, defStyle ) { Initialize(); }
        public CadControlImageView( Context context ) : base( context ) { Initialize(); }

        #endregion

        #region Member Variables
        /// <summary>
        /// Each is set only when CadControlInitialize is called with its type.
        /// </summary>
        public RoadCadControl RoadCadControl { get; private set; } = null;
        public VerticalCadControl VerticalCadControl { get; private set; } = null;
        public XSectionCadControl XSectionCadControl { get; private set; } = null;

        /// <summary>
        /// Resolves the control for the current type; an unknown type falls back to the road
        /// control, matching SetCadControl's default.
        /// </summary>
        private CadControl CadControl
        {
            get
            {
                switch( CadType )
                {
                    case CadControl.Type.Road: return RoadCadControl;
                    case CadControl.Type.Vertical: return VerticalCadControl;
                    case CadControl.Type.XSection: return XSectionCadControl;
                    default: break;
                }
                return RoadCadControl;
            }
        }

        /// <summary>
        /// Order matters: the type must be stored before the control is created and then looked up
        /// through CadControl.
        /// </summary>
        public void CadControlInitialize( CadControl.Type type )
        {
            CadType = type;
            SetCadControl( type );

            if( CadControl != null )
            {
                // Assigning null first leaves this lambda as the only invalidate handler, even if
                // initialisation runs again.
                CadControl.InvalidateCallback = null;
                CadControl.InvalidateCallback += ( sender, e ) =>
                {
                    // Invalidate asks Android to redraw the view, while the Set wakes the
                    // background loop that draws on the surface.
                    if( IsDisposed == false )
                    {
                        Invalidate();//invalidate은 ui thread 내에서 실행 되어야 한다.
                        m_AutoResetEvent.Set();
                    }
                };
                // Binds the view's current delegate instances through Invoke, so handlers added to
                // EntitySelected or EntityClicked afterwards are not forwarded.
                CadControl.EntitySelected += new CadControl.EntitySelectedHandler( EntitySelected.Invoke );
                CadControl.EntityClicked += new CadControl.EntitySelectedHandler( EntityClicked.Invoke );
            }
        }

        private CadControl.Type CadType { get; set; }

        /// <summary>
        /// Creates a new control on each call; only the property for the chosen type changes.
        /// </summary>
        private void SetCadControl( CadControl.Type type )
        {
            switch( type )
            {
                case CadControl.Type.Road: RoadCadControl = new RoadCadControl(); break;
                case CadControl.Type.Vertical: VerticalCadControl = new VerticalCadControl(); break;
                case CadControl.Type.XSection: XSectionCadControl = new XSectionCadControl(); break;
                default: RoadCadControl = new RoadCadControl(); break;
            }
        }

        #endregion

        #region Initialize
        /// <summary>
        /// Called by every constructor. The timers start stopped and the event starts unsignalled,
        /// so nothing paints until a callback or surface change signals it.
        /// </summary>
        private void Initialize()
        {
            FocusableInTouchMode = true;
            Clickable = true;
            
            // The listener returns false, so OnTouchEvent still receives every event.
            this.SetOnTouchListener(new CadControlTouchListenr());

            m_Timer = new Timer();
            m_Timer.Interval = 1000;
            m_Timer.Elapsed += timer_Tick;

            m_DoubleTapTimer = new Timer();
            m_DoubleTapTimer.Interval = 250;
            m_DoubleTapTimer.Elapsed += doubletaptimer_Tick;


            m_Holder = Holder;
            m_Holder.AddCallback(this);
            m_AutoResetEvent = new System.Threading.AutoResetEvent(false);
            m_AutoResetEvent.Reset();
        }

        class CadControlTouchListenr : Java.Lang.Object, IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // While a finger is down, parent views may not intercept the gesture; Up gives
                // interception back to them.
                if (e.Action == MotionEventActions.Down)
                {
                    v.Parent.RequestDisallowInterceptTouchEvent(true);
                }
                if (e.Action == MotionEventActions.Up)
                {
                    v.Parent.RequestDisallowInterceptTouchEvent(false);
                }
                return false;
            }
        }
        #endregion

        #region Attributes
        /// <summary>
        /// A non-null function is ignored while one is already set, and null clears it. For
        /// example, SetOnTimer(a) then SetOnTimer(b) keeps a until SetOnTimer(null) is called.
        /// </summary>
        public void SetOnTimer( EventHandler function )
        {
            if( function != null )
            {
                if( TimerFunction == null )
                {
                    TimerFunction += new EventHandler( function );
                }
            }
            else
            {
                TimerFunction = null;
            }
        }

        #endregion

        #region Task Functions
        /// <summary>
        /// Clears both stop flags, then runs the loop on the thread pool; each call starts another
        /// loop task.
        /// </summary>
        public void StartPaint()
        {
            m_TaskStop = false;
            CadControl.PaintCancel = false;
            m_Task = Task.Run(() =>
            {
                WorkPaint();
            });
        }

        /// <summary>
        /// Flags are set before signalling so the woken loop sees m_TaskStop and returns without
        /// painting.
        /// </summary>
        public void StopPaint()
        {
            try
            {
                CadControl.PaintCancel = true;
                m_TaskStop = true;
                m_AutoResetEvent.Set();
            }
            catch { }
        }

        #endregion

        #region Paint
        /// <summary>
        /// Runs on a worker thread until stopped. A null canvas skips the frame, and exceptions are
        /// reported without ending the loop.
        /// </summary>
        void WorkPaint()
        {
            while( !m_TaskStop )
            {
                m_AutoResetEvent.WaitOne();
                if( m_TaskStop ) return;
                m_AutoResetEvent.Reset();

                Canvas canvas = null;
                try
                {
                    canvas = m_Holder.LockCanvas();
                    // continue still runs the finally block, which skips the unlock when no canvas
                    // was obtained.
                    if( canvas == null ) continue;
                    // Paint listeners draw on the same locked canvas after the control, with the
                    // canvas as sender, and only when OnPaint returns true.
                    if( CadControl != null && CadControl.OnPaint( canvas ) )
                    {
                        if( Paint != null ) Paint.Invoke( canvas, EventArgs.Empty );
                    }
                }
                catch( Exception ex )
                {
                    MesBox.ShowUnexpected( ex );
                }
                finally
                {
                    try
                    {
                        // A locked canvas has to be posted back even after a paint failure, or the
                        // surface stays locked.
                        if( canvas != null ) m_Holder.UnlockCanvasAndPost( canvas );
                    }
                    catch { }
                }
            }
        }
        #endregion

        public void SurfaceCreated( ISurfaceHolder holder )
        {
        }

        /// <summary>
        /// A resize or format change wakes the loop so the drawing is redone for the new surface.
        /// </summary>
        public void SurfaceChanged( ISurfaceHolder holder, Format format, int width, int height )
        {
            m_AutoResetEvent.Set();
        }

        public void SurfaceDestroyed( ISurfaceHolder holder )
        {
        }

        public override void Draw( Canvas canvas )
        {
            base.Draw( canvas );
        }

        #region Touch Control
        /// <summary>
        /// Waiting follows a press, Checking means a start position is recorded, then Draging or
        /// Zooming follows once movement passes MIN_DISTANCE.
        /// </summary>
        enum TuchState
        {
            None,
            Waiting,
            Draging,
            Checking,
            Zooming,
            Rotationg
        }

        TuchState State { get; set; } 

        /// <summary>
        /// Pixel threshold that one finger's position or the gap between two fingers must change by
        /// before a gesture starts.
        /// </summary>
        const float MIN_DISTANCE = 15;
        enum DoubleTapState
        {
            Default,
            FirstDown,
        }

        CadPoint m_PrimaryCoord = new CadPoint();
        CadPoint m_SecondCoord = new CadPoint();
        
        /// <summary>
        /// Masking removes the pointer index bits, so PointerDown and PointerUp match whichever
        /// finger caused them.
        /// </summary>
        public override bool OnTouchEvent( MotionEvent e )
        {
            MouseEventArgs ev = new MouseEventArgs( e );
            switch( e.Action & MotionEventActions.Mask )
            {
                case MotionEventActions.Down:
                    
                    // A second press inside the 250 ms window cancels both timers and zooms to the
                    // extent instead of starting a new gesture.
                    if ( m_DoubleTapState == DoubleTapState.FirstDown )
                    {
                        KillTimer();
                        KillDoubleTapTimer();
                        CadControl.ZoomExtent();
                    }
                    else
                    {
                        TouchWaiting( e );
                        // A press the control handles arms the hold timer; otherwise it opens the
                        // double-tap window.
                        if( CadControl.OnMouseDown( ev ) )
                        {
                            KillDoubleTapTimer();
                            StartTimer();
                        }
                        else
                        {
                            m_DoubleTapState = DoubleTapState.FirstDown;
                            StartDoubleTapTimer();
                        }
                    }

                    break;
                case MotionEventActions.PointerDown:
                    // A second finger cancels any pending double tap.
                    TouchStartMulti( e );
                    KillDoubleTapTimer();
                    break;
                case MotionEventActions.Move:
                    TouchMoveModule( e );
                    break;
                case MotionEventActions.Cancel:
                    KillTimer();
                    KillDoubleTapTimer();
                    break;
                // Clears the gesture state and the hold timer but leaves an open double-tap window
                // running.
                case MotionEventActions.Up:
                    State = TuchState.None;
                    CadControl.OnMouseUp( ev );
                    KillTimer();
                    break;
                case MotionEventActions.PointerUp:
                    // When one finger lifts, the gesture restarts from Waiting, so the remaining
                    // finger's next move is measured afresh.
                    TouchWaiting( e );
                    KillDoubleTapTimer();
                    break;
            }
            return true;//불이면 여러 event return
        }

        /// <summary>
        /// Both points take the first pointer's position; the primary gets ID 0 and the second
        /// keeps -1.
        /// </summary>
        private void TouchWaiting( MotionEvent e )
        {
            m_PrimaryCoord.SetCoord( e, -1 );
            m_SecondCoord.SetCoord( e, -1 );
            m_PrimaryCoord.ID = 0;

            State = TuchState.Waiting;
        }

        private void TouchStartMulti( MotionEvent e )
        {
            // Records both fingers' start positions, against which CheckZooming later compares the
            // current gap.
            if( GetTouchLocations( e, ref m_PrimaryCoord, ref m_SecondCoord ) )
            {
                State = TuchState.Checking;
                CadControl.OnMouseDwonMulti( m_PrimaryCoord.Coordinate, m_SecondCoord.Coordinate );
            }
        }

        /// <summary>
        /// With one finger, Waiting records a start point, Checking waits for movement beyond
        /// MIN_DISTANCE, and only Draging forwards moves. With several fingers, Checking waits for
        /// the gap to change beyond MIN_DISTANCE, then Zooming passes fresh positions on each move.
        /// A state that belongs to the other branch is ignored.
        /// </summary>
        private void TouchMoveModule( MotionEvent e )
        {
            if( e.PointerCount == 1 )
            {
                switch( State )
                {
                    case TuchState.Waiting:
                        // The first move, not the press, becomes the reference point for the drag
                        // threshold.
                        if( GetTouchLocation( e, ref m_PrimaryCoord ) ) State = TuchState.Checking;
                        break;
                    case TuchState.Checking:
                        if( CheckMoving( e, m_PrimaryCoord ) ) State = TuchState.Draging;
                        break;
                    case TuchState.Draging:
                        MouseEventArgs ev = new MouseEventArgs( e );
                        CadControl.OnMouseMove( ev );
                        break;
                }
            }
            else
            {
                switch( State )
                {
                    case TuchState.Checking:
                        if( CheckZooming( e, m_PrimaryCoord, m_SecondCoord ) ) State = TuchState.Zooming;
                        break;
                    case TuchState.Zooming:
                        {
                            CadPoint primary = new CadPoint();
                            CadPoint second = new CadPoint();
                            if( GetTouchLocations( e, ref primary, ref second ) )
                            {
                                CadControl.OnDynamicZoom( primary.Coordinate, second.Coordinate );
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Succeeds when the first pointer reports a non-negative ID.
        /// </summary>
        private static bool GetTouchLocation( MotionEvent e, ref CadPoint primary )
        {
            if( e != null && primary != null )
            {
                primary.SetCoord( e, 0 );
                return primary.ID >= 0;
            }
            return false;
        }

        private static bool GetTouchLocations( MotionEvent e, ref CadPoint primary, ref CadPoint second )
        {
            if( e != null && primary != null && second != null && e.PointerCount > 1 )
            {
                primary.SetCoord( e, 0 );
                second.SetCoord( e, 1 );
                return primary.ID >= 0 && second.ID >= 0;
            }
            return false;
        }

        /// <summary>
        /// For example, fingers 100 px apart at the start and 120 px now differ by 20, which is
        /// more than 15, so zooming starts; 110 px would not.
        /// </summary>
        private static bool CheckZooming( MotionEvent e, CadPoint primary, CadPoint secondary )
        {
            if( e != null && primary != null && secondary != null )
            {
                CadPoint primaryNew = new CadPoint();
                CadPoint secondNew = new CadPoint();
                if( GetTouchLocations( e, ref primaryNew, ref secondNew ) )
                {
                    float oldDistance = primary.CalcDistance( secondary );
                    float newDistance = primaryNew.CalcDistance( secondNew );

                    return Math.Abs( oldDistance - newDistance ) > MIN_DISTANCE;
                }
            }
            return false;
        }

        /// <summary>
        /// For example, a start at (0,0) and a move to (9,12) is exactly 15 px, not more than 15,
        /// so no drag starts yet.
        /// </summary>
        private static bool CheckMoving( MotionEvent e, CadPoint primary )
        {
            if( e != null && primary != null )
            {
                CadPoint primaryNew = new CadPoint();
                if( GetTouchLocation( e, ref primaryNew ) )
                {
                    return primaryNew.CalcDistance( primary ) > MIN_DISTANCE;
                }
            }
            return false;
        }
        #endregion


        /// <summary>
        /// IsDisposed is set before the controls are disposed and cleared, so later invalidate
        /// callbacks do nothing.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                IsDisposed = true;
                if(RoadCadControl != null)
                {
                    RoadCadControl.Dispose();
                    RoadCadControl = null;
                }
                if(VerticalCadControl != null)
                {
                    VerticalCadControl.Dispose();
                    VerticalCadControl = null;
                }
                if(XSectionCadControl != null)
                {
                    XSectionCadControl.Dispose();
                    XSectionCadControl = null;
                }
            }

            base.Dispose( disposing );
        }


        #region For double tap event
        private void StartTimer()
        {
            if( m_Timer != null )
            {
                m_Timer.Start();
            }
        }

        private void KillTimer()
        {
            if( m_Timer != null )
            {
                m_Timer.Stop();
            }
        }

        /// <summary>
        /// Runs on a System.Timers thread-pool thread, not the UI thread. Stopping first makes the
        /// timer fire only once.
        /// </summary>
        private void timer_Tick( object sender, ElapsedEventArgs e )
        {
            try
            {
                KillTimer();
                if( TimerFunction != null ) this.TimerFunction( this, EventArgs.Empty );
            }
            catch( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }

        private void StartDoubleTapTimer()
        {
            if( m_DoubleTapTimer != null )
            {
                m_DoubleTapTimer.Start();
            }
        }

        /// <summary>
        /// Also resets the tap state, so every path that stops the window ends double-tap
        /// detection.
        /// </summary>
        private void KillDoubleTapTimer()
        {
            if( m_DoubleTapTimer != null )
            {
                m_DoubleTapTimer.Stop();
                m_DoubleTapState = DoubleTapState.Default;
            }
        }

        /// <summary>
        /// The window elapsed without a second press, so the tap state returns to Default.
        /// </summary>
        private void doubletaptimer_Tick( object sender, ElapsedEventArgs e )
        {
            try
            {
                KillDoubleTapTimer();
            }
            catch( Exception ex )
            {
                MesBox.ShowError( ex.Message );
            }
        } 
        #endregion
    }
}
