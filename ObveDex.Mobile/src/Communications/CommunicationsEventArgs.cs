using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Gnss;
using TPSDKCalibrationState = Brimeto.Ssi.Interfaces.Calibration.CalibrationState;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Event about Measurement Conditions state.
    /// </summary>
    public class MsrConditionEventArgs : EventArgs
    {
        /// <summary>
        /// Event type.
        /// </summary>
        MsrConditionEventType eventTypeField;
        /// <summary>
        /// Event type.
        /// </summary>
        public MsrConditionEventType EventType
        {
            get { return eventTypeField; }
            // The setter lets a handler change the type after the event is raised. All subscribers
            // share one instance, so later handlers see the changed value. The same holds for the
            // other event args here that have a setter.
            set { eventTypeField = value; }
        }

        /// <summary>
        /// Sets event arguments.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public MsrConditionEventArgs(MsrConditionEventType eventType)
        {
            eventTypeField = eventType;
        }
    }

    /// <summary>
    /// Event about correction condition state.
    /// </summary>
    public class CorrConditionEventArgs : EventArgs
    {
        /// <summary>
        /// Event type.
        /// </summary>
        CorrConditionEventType eventTypeField;
        /// <summary>
        /// Event type.
        /// </summary>
        public CorrConditionEventType EventType
        {
            get { return eventTypeField; }
            // Settable like MsrConditionEventArgs, so a handler's change reaches any handler
            // called after it.
            set { eventTypeField = value; }
        }

        /// <summary>
        /// Sets event arguments.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public CorrConditionEventArgs(CorrConditionEventType eventType)
        {
            eventTypeField = eventType;
        }
    }

    /// <summary>
    /// Gives event about dist
    /// </summary>
    public class MsrDistEventArgs : EventArgs
    {
        /// <summary>
        /// Event type
        /// </summary>
        MsrDistEventType eventTypeField;
        /// <summary>
        /// Event type.
        /// </summary>
        public MsrDistEventType EventType
        {
            get { return eventTypeField; }
            set { eventTypeField = value; }
        }

        /// <summary>
        /// Sets event arguments.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public MsrDistEventArgs(MsrDistEventType eventType)
        {
            eventTypeField = eventType;
        }
    }

    /// <summary>
    /// Gives event about UIrequest
    /// </summary>
    public class UIRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Gets type of request.
        /// </summary>
        public UIRequestEventType EventType { get { return eventTypeField; } }

        /// <summary>
        /// Gets parameter
        /// </summary>
        public object Param { get { return paramField; } }

        /// <summary>
        /// UIRequest type
        /// </summary>
        UIRequestEventType eventTypeField;
        /// <summary>
        /// Can store a request parameter.
        /// </summary>
        object paramField;

        /// <summary>
        /// Initializes UIRequestEventArgs.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public UIRequestEventArgs(UIRequestEventType eventType)
        {
            this.eventTypeField = eventType;
            // Param is null for requests that carry no parameter, so handlers must check it before
            // casting.
            this.paramField = null;
        }

        /// <summary>
        /// Initializes UIRequestEventArgs with parameter.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="param">Parameter.</param>
        public UIRequestEventArgs(UIRequestEventType eventType, object param)
        {
            this.eventTypeField = eventType;
            // Param is stored untyped and may be null. The receiver casts it to whatever type its
            // request type implies.
            this.paramField = param;
        }

    }

    /// <summary>
    /// Gives battery warning information
    /// </summary>
    public class BatteryWaningEventArgs : EventArgs
    {

        /// <summary>
        /// Read-only, unlike most event args in this file: the battery condition is fixed at
        /// construction.
        /// </summary>
        public BatteryConditionType EventType { get { return eventTypeField; } }
        BatteryConditionType eventTypeField;

        public BatteryWaningEventArgs(BatteryConditionType eventType)
        {
            eventTypeField = eventType;
        }
    }

    /// <summary>
    /// Gives event about connection.
    /// This or derived type of EventArgs should be given to the informed component.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Event type.
        /// </summary>
        ConnectionEventType eventTypeField;
        /// <summary>
        /// Event type.
        /// </summary>
        public ConnectionEventType EventType
        {
            get { return eventTypeField; }
            // Settable, so one handler can change the type that later subscribers of the same
            // event see.
            set { eventTypeField = value; }
        }

        /// <summary>
        /// Sets event arguments.
        /// </summary>
        /// <param name="eventType">Type of event.</param>
        public ConnectionEventArgs(ConnectionEventType eventType)
        {
            eventTypeField = eventType;
        }
    }

    /// <summary>
    /// Carries the instrument's calibration state directly, not an enum made for this event.
    /// </summary>
    public class CalibrationStataEventArgs : EventArgs
    {
        TPSDKCalibrationState eventTypeField;
        /// <summary>
        /// Event type.
        /// </summary>
        public TPSDKCalibrationState EventType
        {
            get { return eventTypeField; }
            set { eventTypeField = value; }
        }

        /// <summary>
        /// Sets event arguments.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public CalibrationStataEventArgs(TPSDKCalibrationState eventType)
        {
            eventTypeField = eventType;
        }
    }
}
