using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Joystick;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Operation for joystick.
    /// </summary>
    public class TsOperation : BaseTsOperation
    {
        #region class TsErrorCode

        /// <summary>
        /// Error codes
        /// </summary>
        public enum TsErrorCode
        {
            /// <summary>
            /// No error.
            /// </summary>
            tsNoError
        }

        #endregion class TsErrorCode

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sensor">Instrument.</param>
        /// <param name="joystick">Joystick interface.</param>
        internal TsOperation(ISensor sensor, ISsiJoystick joystick)
            : base(sensor, joystick)
        {
            // The base constructor keeps only the sensor, so the joystick is stored here. If it is
            // null, Cancel, Destroy and IsFinished all return false.
            this.ISsiInterface = joystick;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~TsOperation()
        {

        }

        /// <summary>
        /// Stop Joystick pointing.
        /// </summary>
        /// <returns>True if no error.</returns>
        private bool StopJoystick()
        {
            // False covers two cases: the operation had already finished, so no stop was sent, or
            // the stop call threw.
            bool returnValue = false;
            try
            {
                // Stop Joystick if operation is not completed. 
                if (!this.IsFinished())
                {
                    returnValue = ConstApiTS.JoystickStop(this.Sensor);
                }
            }
            catch
            {
                // Any exception from the stop call is swallowed and surfaces only as false.
                returnValue = false;
            }
            return returnValue;
        }

        #region ISsiInterface

        /// <summary>
        /// Joystick interface.
        /// </summary>
        private ISsiJoystick ISsiInterface { get; set; }
        #endregion

        #region BaseTsFinalizer

        /// <summary>
        /// Run cancellation.
        /// </summary>
        public override bool Cancel()
        {
            if (this.ISsiInterface != null)
            {
                return this.StopJoystick();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Destruct method for the operation.
        /// </summary>
        public override bool Destroy()
        {
            if (this.ISsiInterface != null)
            {
                return this.StopJoystick();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Check if operation is finished.
        /// </summary>
        /// <returns>True if operation finished.</returns>
        public override bool IsFinished()
        {
            try
            {
                // A missing or disconnected sensor counts as not finished, so callers polling
                // IsFinished keep waiting.
                if (this.Sensor == null)
                {
                    return false;
                }
                if (this.Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
                {
                    return false;
                }

                if (this.ISsiInterface != null)
                {

                    // Turning counts as done once the joystick reports the instrument centred on
                    // an edge or a point.
                    return ((this.ISsiInterface.TurningState == Brimeto.Ssi.Interfaces.Joystick.TurningState.inCenterEdge ||
                    this.ISsiInterface.TurningState == Brimeto.Ssi.Interfaces.Joystick.TurningState.inCenterPoint));
                }
            }
            catch (System.Exception ex)
            {
                // The error is shown to the user, and the operation is then reported as not
                // finished.
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        /// <summary>
        /// Wait for operation to finish.
        /// </summary>
        /// <returns>True if operation was successful.</returns>
        public override bool WaitForFinish()
        {
            return true;
        }

        /// <summary>
        /// Check if operation run without error.
        /// </summary>
        /// <remarks>
        /// Must be used after operation completed.
        /// </remarks>
        /// <returns>True if Operation run without error.</returns>
        public override bool DidFinishSuccessfully()
        {
            return true;
        }

        /// <summary>
        /// Report error code.
        /// </summary>
        /// <returns></returns>
        public TsErrorCode GetErrorCode()
        {
            return TsErrorCode.tsNoError;
        }

        #endregion BaseTsFinalizer
    }
}
