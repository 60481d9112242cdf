// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Calibration), which can't be had:
// written from the callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon;

namespace Brimeto.Ssi.Interfaces.Calibration
{
    /// <summary>A kind of calibration; <see cref="CalibrationType{T}"/> names the container that runs it.</summary>
    public class CalibrationType : NamedType
    {
        /// <summary>No calibration, as the active calibration type when none runs.</summary>
        public static readonly CalibrationType None = new CalibrationType("None");

        /// <summary>The calibration of a receiver's tilt sensor.</summary>
        public static readonly CalibrationType TiltSensorCalibration = new CalibrationType("Tilt Sensor");

        protected CalibrationType(string name) : base(name)
        {
            RequiredLibraries = Array.Empty<string>();
        }

        /// <summary>The calibration that must run before this one, or null.</summary>
        public CalibrationType Prerequisite { get; protected set; }

        /// <summary>The libraries the calibration needs on the instrument side.</summary>
        public IEnumerable<string> RequiredLibraries { get; protected set; }
    }

    public class CalibrationType<TCalibration> : CalibrationType where TCalibration : CalibrationContainer
    {
        public CalibrationType(string name) : base(name)
        {
        }

        public CalibrationType(string name, CalibrationType prerequisite) : base(name)
        {
            Prerequisite = prerequisite;
        }

        public CalibrationType(string name, IEnumerable<string> requiredLibraries) : base(name)
        {
            RequiredLibraries = requiredLibraries ?? Array.Empty<string>();
        }
    }

    /// <summary>A kind of parameter a calibration takes.</summary>
    public class CalibrationParameterType : NamedType
    {
        /// <summary>Run the calibration even where the instrument warns.</summary>
        public static readonly CalibrationParameterType IgnoreWarning = new CalibrationParameterType("Ignore Warning");

        protected CalibrationParameterType(string name) : base(name)
        {
        }
    }

    public interface ICalibrationParameter
    {
        CalibrationParameterType Type { get; }
    }

    /// <summary>A kind of requirement a calibration states before it runs (an angle, a distance...).</summary>
    public class CalibrationRequirementType : NamedType
    {
        protected CalibrationRequirementType(string name) : base(name)
        {
        }
    }

    public class CalibrationRequirementType<TRequirement> : CalibrationRequirementType where TRequirement : ICalibrationRequirement
    {
        public CalibrationRequirementType(string name) : base(name)
        {
        }
    }

    public interface ICalibrationRequirement
    {
        CalibrationRequirementType Type { get; }
    }

    /// <summary>A kind of result a calibration gives.</summary>
    public class CalibrationResultType : NamedType
    {
        protected CalibrationResultType(string name) : base(name)
        {
        }
    }

    public class CalibrationResultType<TResult> : CalibrationResultType where TResult : ICalibrationResult
    {
        public CalibrationResultType(string name) : base(name)
        {
        }
    }

    public interface ICalibrationResult
    {
        CalibrationResultType CalibrationResultType { get; }
    }

    /// <summary>A step of a calibration.</summary>
    public interface ICalibrationStep
    {
        event EventHandler<CalibrationStateChangedEventArgs> StateChanged;
    }

    /// <summary>A step the instrument carries out by itself.</summary>
    public interface ICalibrationStepAutomatic : ICalibrationStep
    {
    }

    /// <summary>A step the user carries out (aiming, focusing...).</summary>
    public interface ICalibrationStepManual : ICalibrationStep
    {
        /// <summary>Tells the instrument the user has done the step, so the calibration goes on.</summary>
        void Confirm();

        /// <summary>Stops the calibration at this step.</summary>
        void Cancel();
    }

    /// <summary>The step that shows the results.</summary>
    public interface ICalibrationStepResult : ICalibrationStep
    {
    }

    /// <summary>The state of a calibration or of one of its steps.</summary>
    public enum CalibrationState
    {
        Cancelled,
        Running,
        Completed,
    }

    public class CalibrationStateChangedEventArgs : EventArgs
    {
        public CalibrationStateChangedEventArgs(CalibrationState state, int progress)
        {
            State = state;
            Progress = progress;
        }

        public CalibrationState State { get; }

        public int Progress { get; }
    }

    public class CalibrationStepChangedEventArgs : EventArgs
    {
        public CalibrationStepChangedEventArgs(ICalibrationStep step)
        {
            Step = step;
        }

        public ICalibrationStep Step { get; }
    }

    /// <summary>One calibration of an instrument: its parameters, requirements and steps, and how to run it.</summary>
    public abstract class CalibrationContainer
    {
        public abstract CalibrationType Type { get; }

        public abstract IEnumerable<ICalibrationStep> Steps { get; }

        public virtual event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged;

        public abstract IEnumerable<CalibrationParameterType> ListSupportedParameterTypes();

        public abstract ICalibrationParameter CreateParameter(CalibrationParameterType type);

        public abstract IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes();

        public abstract ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type);

        public abstract ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type,
            IEnumerable<ICalibrationParameter> parameters);

        public abstract void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters);

        public virtual IAsyncResult BeginRunCalibration(IEnumerable<ICalibrationParameter> parameters, AsyncCallback callback, object state)
        {
            return AsyncHelper.BeginMethod(RunCalibrationBlocking, parameters, callback, state);
        }

        public virtual void EndRunCalibration(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }
    }

    /// <summary>The calibrations an instrument offers.</summary>
    public interface ISsiCalibration : ISsiInterface
    {
        CalibrationType ActiveCalibrationType { get; }

        IEnumerable<CalibrationType> ListSupportedCalibrationsTypes();

        CalibrationContainer GetCalibration(CalibrationType calibrationType);
    }
}
