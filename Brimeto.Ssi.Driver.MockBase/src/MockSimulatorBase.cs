using System;
using System.Threading;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Tilt;

namespace Brimeto.Ssi.Driver.MockBase
{
    /// <summary>
    /// The base class to use when implementing a service mock.
    /// </summary>
    public abstract class MockSimulatorBase : IDisposable
    {
        #region Fields

        private readonly Random rnd = new Random();
        private readonly ManualResetEvent isNotBusyWaitHandle = new ManualResetEvent(false);
        private readonly ManualResetEvent disposedWaitHandle = new ManualResetEvent(false);

        private readonly double distanceOffset;
        private readonly double zeroAngleHorizontalOffset;
        private readonly double zeroAngleVerticalOffset;

        private double horizontalAngleAdjustment;
        private SphericalAngles idleAngles;

        private double joystickTurnAziSlewSpeed;
        private double joystickTurnVertSlewSpeed;

        private bool endOfLife;
        private bool isBusy;

        private int instrumentTimerMilliseconds = 500;
        private bool suspendInstrumentTimer;
        #endregion

        #region Constructor / Finalizer

        /// <summary>
        /// Initializes a new instance of the <see cref="MockSimulatorBase"/> class.
        /// </summary>
        protected MockSimulatorBase()
        {
            // Idle pointing starts within 2.5 degrees of horizontal 0 and vertical 90 degrees,
            // stored in radians.
            this.idleAngles = new SphericalAngles(((0 + ((Rnd.NextDouble() - 0.5) * 5.0)) / 180.0) * Math.PI, ((90 + ((Rnd.NextDouble() - 0.5) * 5.0)) / 180.0) * Math.PI);
            // Fixed per instance collimation-like offsets of up to 0.15 degrees; GetTilt turns
            // them into tilt components.
            this.zeroAngleHorizontalOffset = ((Rnd.NextDouble() - 0.5) * 0.3 / 180.0) * Math.PI;
            // Base distance lies between 7.5 and 12.5; GetRandomizedDistance adds only a tiny
            // jitter to it.
            this.distanceOffset = 10 + ((Rnd.NextDouble() - 0.5) * 5);
            this.zeroAngleVerticalOffset = ((Rnd.NextDouble() - 0.5) * 0.3 / 180.0) * Math.PI;

            // The timer thread runs until Dispose sets endOfLife and is not a background thread,
            // so an undisposed instance keeps the process alive.
            new Thread(this.InstrumentTimerTick).Start();
        }

        #endregion

        #region Event handling

        private void InstrumentTimerTick()
        {
            while (!this.endOfLife)
            {
                // The interval is reread every loop, so SetInstrumentTimer takes effect after the
                // current sleep ends.
                WaitTimeOut(this.instrumentTimerMilliseconds);

                if (this.suspendInstrumentTimer != true)
                {
                    this.OnInstrumentTimerTicks();
                }
            }

            // Signals Dispose that the loop has finished and no further tick will run.
            this.disposedWaitHandle.Set();
        }

        /// <summary>
        /// An event that is raised when the instrument timer ticks
        /// </summary>
        public event EventHandler? InstrumentTimerTicks;

        /// <summary>
        /// An event that is raised when the tilt is changed
        /// </summary>
        public event EventHandler<TiltChangedEventArgs>? TiltChanged;

        #endregion

        #region Public methods

        /// <summary>
        /// A blocking method to wait for a fixed amount of time.
        /// </summary>
        /// <param name="milliseconds">The milliseconds to wait.</param>
        public static void WaitTimeOut(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this mock simulator is busy.
        /// </summary>
        public  bool IsBusy
        {
            get => this.isBusy;

            set
            {
                if (value == false)
                {
                    // Only the transition to not busy signals waiters; setting busy does not reset
                    // the handle.
                    this.isNotBusyWaitHandle.Set();
                }

                this.isBusy = value;
            }
        }

        /// <summary>
        /// Gets or sets the simulators idle state that it suppose to return to after it is done moving.
        /// </summary>
        public SphericalAngles IdleAngles { get => this.idleAngles; protected set => this.idleAngles = value; }

        /// <summary>
        /// Gets a Random number generator to be used by derived classes. This ensures that all calls are
        /// made in the same random context and no similar values are generated.
        /// </summary>
        protected Random Rnd => this.rnd;

        /// <summary>
        /// Blocks until the simulator is no longer busy.
        /// </summary>
        public void WaitOnNoLongerBusy()
        {
            // Only block if the simulator is busy.
            if (this.isBusy == false)
            {
                return;
            }

            this.isNotBusyWaitHandle.Reset();

            // The handle is reset here rather than when busy is set, so a release that happened
            // before this reset is lost and the wait runs to the full 20 second timeout before
            // throwing.
            if (this.isNotBusyWaitHandle.WaitOne(20000) == false)
            {
                throw new InvalidOperationException("Mock simulator base is still blocked waiting to be released.");
            }
        }

        /// <summary>
        /// Suspend the instrument timer
        /// </summary>
        protected void SuspendInstrumentTimer() => this.suspendInstrumentTimer = true;

        /// <summary>
        /// Resume the instrument timer
        /// </summary>
        protected void ResumeInstrumentTimer() => this.suspendInstrumentTimer = false;

        /// <summary>
        /// Simulates the instrument's physical turn to a given set of angles.
        /// </summary>
        /// <param name="targetedAngles">The angles to turn too.</param>
        public void TurnTo(SphericalAngles targetedAngles)
        {
            // Set busy.
            this.IsBusy = true;

            // The angles are moved towards the target in steps, combined with some noise,
            // until both axes are close enough to the target angles.
            while (Math.Abs(this.idleAngles.HorizontalAngle - targetedAngles.HorizontalAngle) > 0.1 || Math.Abs(this.idleAngles.VerticalAngle - targetedAngles.VerticalAngle) > 0.1)
            {
                // Each step closes one fifth of the remaining gap on an axis still more than 0.1
                // rad away, so the gap shrinks geometrically; a 1 rad gap falls below 0.1 after
                // about 11 steps of 200 ms.
                var horizontalOffset = Math.Abs(this.idleAngles.HorizontalAngle - targetedAngles.HorizontalAngle) > 0.1 ? Math.Abs(this.idleAngles.HorizontalAngle - targetedAngles.HorizontalAngle) / 5.0 : 0.0;
                var verticalOffset = Math.Abs(this.idleAngles.VerticalAngle - targetedAngles.VerticalAngle) > 0.1 ? Math.Abs(this.idleAngles.VerticalAngle - targetedAngles.VerticalAngle) / 5.0 : 0.0;

                var randomAngles = this.GetRandomizedIdleAngles();

                var horizontalDelta = this.idleAngles.HorizontalAngle - targetedAngles.HorizontalAngle;

                if (Math.Abs(horizontalDelta) > 0.1)
                {
                    // Both axis updates start from the same randomAngles, so when both axes move
                    // in one pass the vertical update overwrites the horizontal one and only the
                    // vertical axis advances that step.
                    this.idleAngles = SphericalAngles.Add(randomAngles, -horizontalOffset * Math.Sign(horizontalDelta), 0);
                }

                var verticalDelta = this.idleAngles.VerticalAngle - targetedAngles.VerticalAngle;

                if (Math.Abs(verticalDelta) > 0.1)
                {
                    this.idleAngles = SphericalAngles.Add(randomAngles, 0, -verticalOffset * Math.Sign(verticalDelta));
                }

                // Wait a bit.
                WaitTimeOut(200);
            }

            // Set to the target angles.
            this.idleAngles = targetedAngles;

            // Clear busy.
            this.IsBusy = false;
        }

        /// <summary>
        /// Determines if the instrument is currently on face 1.
        /// </summary>
        /// <returns>True if the instrument is on face 1.</returns>
        /// <remarks>Works for both dual and single axis instruments at their idle state.</remarks>
        public bool IsInstrumentOnFace1()
        {
            // Counts whole half turns of the vertical angle: 0 to just under pi gives face 1, pi
            // to 2 pi gives face 2. The int cast truncates toward zero, so negative angles down to
            // just above -2 pi also report face 1.
            return (int)(this.idleAngles.VerticalAngle / Math.PI) % 2 == 0;
        }

        /// <summary>
        /// Set the mock simulator instrument timer in miliseconds
        /// </summary>
        public void SetInstrumentTimer(int ms)
        {
            this.instrumentTimerMilliseconds = ms;
        }

        /// <summary>
        /// Simulates the behavior of the instrument while the operator is using the joystick.
        /// </summary>
        /// <param name="turn"><see cref="DirectionPreset"/> referring to the joystick direction being turned.</param>
        /// <param name="speed">Integer value referring to the joystick slew speed as a percentage</param>
        public virtual void StartJoystick(DirectionPreset turn, int speed)
        {
            this.IsBusy = true;
            int horizontalMultiplier;
            int verticalMultiplier;
            var face1 = this.IsInstrumentOnFace1();

            // Simulate the maximum span of the joystick offset in the horizontal and vertical axis.
            double newVerticalSpeed;
            // Base joystick step of 3 degrees per tick for speeds up to 33; 34 to 65 gives 5 and
            // 66 or more gives 10.
            var newHorizontalSpeed = newVerticalSpeed = 3d;

            // Change speed to match the simulator settings.
            if (speed <= 33)
            {
                // Nothing to do.
            }
            else if (speed < 66)
            {
                newHorizontalSpeed = newVerticalSpeed = 5d;
            }
            else
            {
                newHorizontalSpeed = newVerticalSpeed = 10d;
            }

            // Ensure radians.
            newHorizontalSpeed = (newHorizontalSpeed / 180) * Math.PI;
            newVerticalSpeed = (newVerticalSpeed / 180) * Math.PI;

            if (turn == DirectionPreset.UpLeft)
            {
                // Up left.
                horizontalMultiplier = -1;
                // On face 2 the telescope is flipped, so the vertical direction for the same stick
                // movement is inverted.
                verticalMultiplier = face1 ? -1 : 1;
            }
            else if (turn == DirectionPreset.Left)
            {
                // Left and Right.
                horizontalMultiplier = -1;
                verticalMultiplier = 0;
            }
            else if (turn == DirectionPreset.DownLeft)
            {
                // Down left.
                horizontalMultiplier = -1;
                verticalMultiplier = face1 ? 1 : -1;
            }
            else if (turn == DirectionPreset.Down)
            {
                // Up and down.
                horizontalMultiplier = 0;
                // Down on face 1 increases the vertical angle, because the vertical angle is
                // measured down from the zenith.
                verticalMultiplier = face1 ? 1 : -1;
            }
            else if (turn == DirectionPreset.UpRight)
            {
                // Up right.
                horizontalMultiplier = 1;
                verticalMultiplier = face1 ? -1 : 1;
            }
            else if (turn == DirectionPreset.Right)
            {
                horizontalMultiplier = 1;
                verticalMultiplier = 0;
            }
            else if (turn == DirectionPreset.DownRight)
            {
                // Down right.
                horizontalMultiplier = 1;
                verticalMultiplier = face1 ? 1 : -1;
            }
            else if (turn == DirectionPreset.Up)
            {
                // Up and down.
                horizontalMultiplier = 0;
                verticalMultiplier = face1 ? -1 : 1;
            }
            else
            {
                // Any DirectionPreset value not listed here is rejected, and IsBusy stays true.
                throw new ArgumentException("Unknown joystick turn found.");
            }

            // Start the turn.
            this.StartJoystick(newHorizontalSpeed * horizontalMultiplier, newVerticalSpeed * verticalMultiplier);

            // Turn is over.
            this.IsBusy = false;
        }

        /// <summary>
        /// Simulates the behavior of the instrument while the operator is using the joystick.
        /// </summary>
        /// <param name="horizontalSpeed">The rotational speed in the horizontal axis measured in radians per instrument timer tick.</param>
        /// <param name="verticalSpeed">The rotational speed in the vertical axis measured in radians per instrument timer tick.</param>
        public virtual void StartJoystick(double horizontalSpeed, double verticalSpeed)
        {
            // Initial the slew.
            WaitTimeOut(500);

            // Set the speed; please note that both could be 0 radians, 
            // which means that the user might be stopping a current slew operation.
            this.joystickTurnAziSlewSpeed = horizontalSpeed;
            this.joystickTurnVertSlewSpeed = verticalSpeed;
        }


        /// <summary>
        /// Simulates the operator releasing the joystick: the slew stops.
        /// </summary>
        public virtual void StopJoystick()
        {
            this.StartJoystick(0d, 0d);
        }

        /// <summary>
        /// Sets the simulated adjustment to the horizontal angle.
        /// </summary>
        /// <param name="value">The simulated coordinate adjustment (in radians) to the horizontal angle</param>
        public void SetHorizontalAngleAdjustment(double value)
        {
            this.horizontalAngleAdjustment = value;
        }

        /// <summary>
        /// Gets the simulated adjustment to the horizontal angle.
        /// </summary>
        /// <returns>The latest simulated coordinate adjustment (in radians) to the horizontal angle.</returns>
        public double GetHorizontalAngleAdjustment()
        {
            return this.horizontalAngleAdjustment;
        }

        /// <summary>
        /// Gets the tilt values combining their values from an integrated mock tilt sensor contained in the instrument idle position.
        /// </summary>
        /// <returns>A set of values representing the tilt state of the instrument.</returns>
        public LevelTilt GetTilt()
        {
            var idleAngles = this.GetRandomizedIdleAngles();

            var alpha = idleAngles.HorizontalAngle;

            var b = this.GetZeroAngleVerticalOffset();
            var c = this.GetZeroAngleHorizontalOffset();

            // Rotates the fixed offsets by the current horizontal angle, so the reported tilt
            // changes as the instrument turns.
            var angleX = (c * Math.Cos(alpha)) + (b * Math.Sin(alpha));
            var angleY = (c * Math.Sin(alpha)) + (b * Math.Cos(alpha));

            var tiltState = TiltState.Fine;

            // Either component beyond 0.15 degrees reports coarse. Because the base offsets are at
            // most 0.15 degrees, coarse can occur only when both offsets add up near alpha of 45
            // degrees.
            if (Math.Abs(angleX) > 0.15 / 180 * Math.PI || Math.Abs(angleY) > 0.15 / 180 * Math.PI)
            {
                tiltState = TiltState.Coarse;
            }

            // Return the tilt components.
            return new LevelTilt(tiltState, angleY, angleX);
        }

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        public virtual void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Gets the idle angles plus a very small randomization.
        /// </summary>
        /// <returns>The idle angles and randomization offset.</returns>
        protected SphericalAngles GetRandomizedIdleAngles()
        {
            // Jitter of at most 0.00005 degrees per axis, so repeated readings differ without
            // visibly moving.
            return new SphericalAngles(this.IdleAngles.HorizontalAngle + ((this.Rnd.NextDouble() - 0.5) * 0.0001 / 180.0 * Math.PI), this.IdleAngles.VerticalAngle + ((this.Rnd.NextDouble() - 0.5) * 0.0001 / 180.0 * Math.PI));
        }

        /// <summary>
        /// Generates a random distance and randomization
        /// </summary>
        /// <returns>The Distance and randomization </returns>
        protected double GetRandomizedDistance()
        {
            return this.distanceOffset + ((this.Rnd.NextDouble() - 0.5) * 0.001);
        }

        /// <summary>
        /// Only the disposing path does work, because no finalizer calls it with false, and only
        /// once: a later call would wait for a timer thread that has already ended.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && !this.endOfLife)
            {
                // Waits up to 20 seconds for a running turn to finish before stopping the timer
                // thread; a turn still running after that makes Dispose throw and leaves the
                // thread alive.
                if (this.isBusy && this.isNotBusyWaitHandle.WaitOne(20000) == false)
                {
                    throw new InvalidOperationException("MockSimulatorBase is still blocked waiting to be released.");
                }

                // Must be reset before endOfLife is raised so the signal from the timer thread
                // cannot be cleared after it is set; the WaitOne below then blocks until the loop
                // has exited, which can take up to one timer interval plus one tick.
                this.disposedWaitHandle.Reset();

                this.endOfLife = true;
                this.disposedWaitHandle.WaitOne();
            }
        }

        /// <summary>
        /// Invokes the <see cref="InstrumentTimerTicks"/> event.
        /// </summary>
        protected virtual void OnInstrumentTimerTicks()
        {
            InstrumentTimerTicks?.Invoke(this, EventArgs.Empty);
            // Each tick applies the joystick slew speeds once, so they are radians per tick: with
            // 5 degrees (about 0.0873 rad) and a 500 ms timer the pointing moves about 10 degrees
            // per second.
            this.idleAngles = SphericalAngles.Add(this.GetRandomizedIdleAngles(), this.joystickTurnAziSlewSpeed, this.joystickTurnVertSlewSpeed);
            TiltChanged?.Invoke(this, new TiltChangedEventArgs(this.GetTilt()));
        }

        #endregion

        #region Private methods

        private double GetZeroAngleHorizontalOffset()
        {
            return this.zeroAngleHorizontalOffset + (((Rnd.NextDouble() - 0.5) * 0.0001 / 180.0) * Math.PI);
        }

        private double GetZeroAngleVerticalOffset()
        {
            return this.zeroAngleVerticalOffset + (((Rnd.NextDouble() - 0.5) * 0.0001 / 180.0) * Math.PI);
        }

        #endregion
    }
}
