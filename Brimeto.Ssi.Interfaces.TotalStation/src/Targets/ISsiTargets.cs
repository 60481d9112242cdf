using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Interface for getting and setting targets. 
    /// </summary>
    public interface ISsiTargets : ISsiInterface
    {
        /// <summary>
        /// Returns a list of supported target types from the instrument.
        /// </summary>
        /// <returns>A list of supported target types.</returns>
        IEnumerable<TargetType> ListSupportedTargetTypes();

        /// <summary>
        /// Probes if a target type is supported by the instrument or not.
        /// </summary>
        /// <param name="type">Target type in question.</param>
        /// <returns>True if supported.</returns>
        bool IsSupported(TargetType type);

        /// <summary>
        /// Event for target changes.
        /// </summary>
        event EventHandler<TargetChangedEventArgs> TargetChanged;

        /// <summary>
        /// Gets the current target from the instrument.
        /// </summary>
        /// <returns>Current target.</returns>
        ITarget GetTarget();

        /// <summary>
        /// Coroutine method for getting target.
        /// </summary>
        /// <param name="callback">Callback function for the end of the operation.</param>
        /// <param name="state">State object.</param>
        /// <returns>An asynchronous result.</returns>
        IAsyncResult BeginGetTarget(AsyncCallback callback, object state);

        /// <summary>
        /// Coroutine method for getting target.
        /// </summary>
        /// <param name="callback">Callback function for the end of the operation.</param>
        /// <returns>An asynchronous result.</returns>
        IAsyncResult BeginGetTarget(AsyncCallback callback);

        /// <summary>
        /// Coroutine method for getting target.
        /// </summary>
        /// <param name="asyncResult">Asynchronous result object defined by Begin method.</param>
        /// <returns>Target interface.</returns>
        ITarget EndGetTarget(IAsyncResult asyncResult);

        /// <summary>
        /// Set a new target on the instrument.
        /// </summary>
        /// <param name="target">Target object. The target object must be created with the CreateTarget() method. <seealso cref="ISsiTargets.CreateTarget"/></param>
        void SetTarget(ITarget target);

        /// <summary>
        /// Coroutine method for setting target.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="callback">Callback function for the end of the operation.</param>
        /// <param name="state">State object.</param>
        /// <returns>
        /// An asynchronous result.
        /// </returns>
        IAsyncResult BeginSetTarget(ITarget target, AsyncCallback callback, object state);

        /// <summary>
        /// Coroutine method for setting a target.
        /// </summary>
        /// <param name="target">Target interface.</param>
        /// <param name="callback">Callback function for the end of the operation.</param>
        /// <returns>An asynchronous result.</returns>
        IAsyncResult BeginSetTarget(ITarget target, AsyncCallback callback);

        /// <summary>
        /// Coroutine method for setting a target.
        /// </summary>
        /// <param name="asyncResult">Asynchronous result object defined by Begin method.</param>
        void EndSetTarget(IAsyncResult asyncResult);

        /// <summary>
        /// Creates a target object according to the generic target type.
        /// </summary>
        /// <param name="targetType"></param>
        /// <returns>Target object.</returns>
        ITarget CreateTarget(TargetType targetType);
    }

    /// <summary>
    /// Possible values for target type
    /// </summary>
    public enum TargetType
    {
        /// <summary>
        /// Target type is direct reflex
        /// </summary>
        DirectReflex,

        /// <summary>
        /// Target type is direct reflex (with high power laser option)
        /// </summary>
        DirectReflexHighPowerLaser,

        /// <summary>
        /// Target type is direct reflex with advanced properties
        /// </summary>
        DirectReflexAdvanced,

        /// <summary>
        /// Target type is prism
        /// </summary>
        Prism,

        /// <summary>
        /// Target type is prism with target ID
        /// </summary>
        PrismId,

        /// <summary>
        /// Target type is prism with advanced properties
        /// </summary>
        PrismAdvanced,

        /// <summary>
        /// Target type is Brimeto 360 degree
        /// </summary>
        Brimeto360,

        /// <summary>
        /// Target type is Brimeto 360 degree passive
        /// </summary>
        Brimeto360Passive,

        /// <summary>
        /// Target type is Brimeto MultiTrack
        /// </summary>
        BrimetoMultiTrack,

        /// <summary>
        /// Target type is Brimeto MultiTrack Passive
        /// </summary>
        BrimetoMultiTrackPassive,

        /// <summary>
        /// Target type is Brimeto MultiTrack Machine Control
        /// </summary>
        BrimetoMultiTrackMachineControl,

        /// <summary>
        /// Target type is prism (Geocom FINELOCK)
        /// </summary>
        PrismFinelock,

        /// <summary>
        /// Target type is prism, long range (Geocom Longrange Finelock)
        /// </summary>
        PrismFinelockLongRange,

        /// <summary>
        /// Target type is prism, long range
        /// </summary>
        PrismLongRange,

        /// <summary>
        /// Target type is green high power laser.
        /// </summary>
        GreenHighPowerLaser,

        /// <summary>
        /// Target type is Brimeto ActiveTrack 360.
        /// </summary>
        BrimetoActiveTrack360,

        /// <summary>
        /// Target type is prism w/ target size.
        /// </summary>
        PrismWithSize,

        /// <summary>
        /// Target type is reflective foil sticker.
        /// </summary>
        ReflectiveFoilSticker,

        /// <summary>
        /// Target type is Cateye sticker.
        /// </summary>
        CateyeSticker,

        /// <summary>
        /// Target type is a 360 degree prism.
        /// </summary>
        Prism360Degree,

        /// <summary>
        /// Target type is a Cateye 360 degree prism.
        /// </summary>
        Cateye360Degree,

        /// <summary>
        /// Target type is Brimeto laser pointer advanced.
        /// </summary>
        LaserPointerAdvanced,

        /// <summary>
        /// Target types the instrument reports besides the ones above: no target,
        /// other 360 degree prisms and the error states of the 360 degree and rover targets.
        /// </summary>
        Unknown,
        Bellerio360,
        Bellerio360Error,
        Brimeto360Error,
        Rover360Error,
        Other360,
        InvalidDevice,
        Custom,

        /// <summary>
        /// Other names of the target types above, as their callers write them.
        /// </summary>
        ActiveTarget = BrimetoActiveTrack360,
        BrimetoMultiTrackTarget = BrimetoMultiTrack,
        BrimetoMultiTrackPassiveTarget = BrimetoMultiTrackPassive,
        BrimetoMultiTrackMachineControlTarget = BrimetoMultiTrackMachineControl,
        Cateye360DegreeTarget = Cateye360Degree,
        DirectReflexAdvancedTarget = DirectReflexAdvanced,
        DirectReflexHighPowerLaserTarget = DirectReflexHighPowerLaser,
        PrismFinelockLongrange = PrismFinelockLongRange,

        /// <summary>
        /// The direct reflex kinds as the app names them: it asks IsSupported(PrismRound) for direct reflex,
        /// and treats PrismRound and PrismMini targets as IDirectReflexTarget and PrismRoundDirectError ones
        /// as IDirectReflexAdvancedTarget.
        /// </summary>
        PrismRound = DirectReflex,
        PrismMini = DirectReflexHighPowerLaser,
        PrismRoundDirectError = DirectReflexAdvanced
    }

    /// <summary>
    /// Target interface.
    /// </summary>
    public interface ITarget
    {
        /// <summary>
        /// Gets the type of target.
        /// </summary>
        /// <value>The type of target.</value>
        TargetType TargetType { get; }
    }
}
