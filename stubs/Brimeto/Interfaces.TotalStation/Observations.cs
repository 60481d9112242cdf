// Stand-in for the Brimeto SDK's total-station observation and measurement interfaces that Brimeto.Ssi.Interfaces.TotalStation names and
// lacks; compiled into its assembly. Written from their callers and
// from the Brimeto.Ssi.DriverCommon.Interfaces.TotalStation classes that implement them.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>One value of a measurement (angles, a distance, a tilt, a time...).</summary>
    public interface IObservation
    {
    }

    /// <summary>The observations of one measurement, looked up by their interface.</summary>
    public interface IObservationContainer
    {
        int Count { get; }

        T GetObservation<T>() where T : IObservation;

        bool HasObservation<T>() where T : IObservation;
    }

    public interface IAngleObservation : IObservation
    {
        SphericalAngles Angles { get; }
    }

    public interface IAnglePrecisionObservation : IObservation
    {
        double HorizontalAnglePrecision { get; }

        double VerticalAnglePrecision { get; }
    }

    public interface IAngleAccuracyObservation : IObservation
    {
        double HorizontalAngleAccuracy { get; }

        double VerticalAngleAccuracy { get; }
    }

    public interface IDirectionalPrecisionObservation : IObservation
    {
        double DirectionalPrecision { get; }
    }

    public interface IDistanceObservation : IObservation
    {
        double SlopeDistance { get; }
    }

    public interface IDistanceAccuracyObservation : IObservation
    {
        double SlopeDistanceAccuracy { get; }
    }

    public interface IDistancePrecisionObservation : IObservation
    {
        double SlopeDistancePrecision { get; }
    }

    public interface ITiltObservation : IObservation
    {
        double Trunnion { get; }

        double Sighting { get; }
    }

    public interface ITimeObservation : IObservation
    {
        DateTime TimeUtc { get; }

        long TickCount { get; }
    }

    public interface IMotionObservation : IObservation
    {
        double Orientation { get; }

        double X { get; }

        double Y { get; }

        double Z { get; }

        double Confidence { get; }
    }

    /// <summary>The kinds of measurement. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum MeasurementType
    {
        IdleMeasurement,
        TargetMeasurement,
        MtAngles = IdleMeasurement,
        MtAnglesAndDistance = TargetMeasurement,
        Distance = TargetMeasurement,
        DirectAndDistance = TargetMeasurement,
    }

    /// <summary>The state of a measurement. Members spelt in other ways by callers stand for the same state.</summary>
    public enum MeasurementState
    {
        Idle,
        Measuring,
        Cancel,
        ResultReadyInvalid,
        Working = Measuring,
    }

    /// <summary>The speeds a measurement can run at.</summary>
    public enum MeasurementMode
    {
        Tracking,
        Tracking_High_Speed,
    }

    /// <summary>The kinds of measurement parameter. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum MeasurementParameterType
    {
        DistancePrecision,
        DirectionalPrecision,
        EdmTimeout,
        PointList,
        MeasurementMode,
        DistancePrecisionMeasurementParameter = DistancePrecision,
        DeviceActualMode = MeasurementMode,
    }

    public interface IMeasurementParameter
    {
        MeasurementParameterType Type { get; }
    }

    public interface IMeasurementParameterDistancePrecision : IMeasurementParameter
    {
        double StandardDeviation { get; set; }

        double StandardDeviationMinLimit { get; }

        double StandardDeviationMaxLimit { get; }
    }

    public interface IMeasurementParameterDirectionalPrecision : IMeasurementParameter
    {
        double StandardDeviation { get; set; }

        double StandardDeviationMinLimit { get; }

        double StandardDeviationMaxLimit { get; }
    }

    public interface IMeasurementParameterEdmTimeout : IMeasurementParameter
    {
        int EdmTimeout { get; set; }

        int EdmTimeoutMinLimit { get; }

        int EdmTimeoutMaxLimit { get; }
    }

    public interface IMeasurementParameterPointList : IMeasurementParameter
    {
        ICollection<Spherical3DPoint> PointList { get; set; }
    }

    public interface IMeasurementParameterMode : IMeasurementParameter
    {
        MeasurementMode Mode { get; set; }

        IEnumerable<MeasurementMode> ListSupportedMeasurementModes();
    }

    public interface ISsiMeasurement : ISsiInterface
    {
        event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;

        MeasurementState MeasurementState { get; }

        IEnumerable<MeasurementType> ListSupportedMeasurementTypes();

        IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType);

        bool IsSupported(MeasurementType measurementType);

        bool IsSupported(MeasurementType measurementType, MeasurementParameterType measurementParameterType);

        IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType);

        IObservationContainer Measure(MeasurementSettings measurementSettings);

        IAsyncResult BeginMeasure(MeasurementSettings measurementSettings, AsyncCallback callback, object state);

        IAsyncResult BeginMeasure(MeasurementSettings measurementSettings, AsyncCallback callback);

        IObservationContainer EndMeasure(IAsyncResult asyncResult);

        void CancelMeasure();

        IAsyncResult BeginCancelMeasure(AsyncCallback callback, object state);

        IAsyncResult BeginCancelMeasure(AsyncCallback callback);

        void EndCancelMeasure(IAsyncResult asyncResult);
    }

    public interface ISsiMeasurePoints : ISsiInterface
    {
        event EventHandler<MeasureDataEventArgs> Data;

        event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;

        MeasurementState MeasurementState { get; }

        IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes();

        bool IsSupported(MeasurementParameterType measurementParameterType);

        IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType);

        void Measure(IEnumerable<IMeasurementParameter> parameters);

        IAsyncResult BeginMeasure(IEnumerable<IMeasurementParameter> parameters, AsyncCallback callback, object state);

        IAsyncResult BeginMeasure(IEnumerable<IMeasurementParameter> parameters, AsyncCallback callback);

        void EndMeasure(IAsyncResult asyncResult);

        void CancelMeasure();

        IAsyncResult BeginCancelMeasure(AsyncCallback callback, object state);

        IAsyncResult BeginCancelMeasure(AsyncCallback callback);

        void EndCancelMeasure(IAsyncResult asyncResult);
    }

    /// <summary>The state of tracking. Members spelt in other ways by callers stand for the same state.</summary>
    public enum TrackingState
    {
        Idle,
        Starting,
        Tracking,
        Stopping,
        Paused,
        TrackingInvalidResult,
        NotTracking = Idle,
        Off = Idle,
        Working = Tracking,
        TrackingOrTransition = Starting,
        TransitionOrSearching = Stopping,
    }

    /// <summary>The speeds and rates tracking can run at.</summary>
    public enum TrackingMode
    {
        Slow,
        Medium,
        Fast,
        Normal,
        TenHz,
        TwentyHz,
        SinglePointMeasurement,
    }

    public interface ISsiTracking : ISsiInterface
    {
        event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        event EventHandler<TrackingObservationsEventArgs> NewTrackingObservations;

        TrackingState TrackingState { get; }

        IEnumerable<TrackingMode> ListSupportedTrackingModes();

        bool IsSupported(TrackingMode mode);

        bool IsTargetSupported(ITarget target);

        bool IsTargetSupported(ITarget target, TrackingMode speed);

        void StartTracking();

        void StartTracking(TrackingMode speed);

        IAsyncResult BeginStartTracking(AsyncCallback callback, object state);

        IAsyncResult BeginStartTracking(AsyncCallback callback);

        IAsyncResult BeginStartTracking(TrackingMode speed, AsyncCallback callback, object state);

        IAsyncResult BeginStartTracking(TrackingMode speed, AsyncCallback callback);

        void EndStartTracking(IAsyncResult asyncResult);

        void StopTracking();

        IAsyncResult BeginStopTracking(AsyncCallback callback, object state);

        IAsyncResult BeginStopTracking(AsyncCallback callback);

        void EndStopTracking(IAsyncResult asyncResult);
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.Search
{
    using Brimeto.Ssi.Interfaces.TotalStation.Observations;

    /// <summary>The state of a search. Members spelt in other ways by callers stand for the same state.</summary>
    public enum SearchState
    {
        Idle,
        Searching,
        Errored,
        NotSearching = Idle,
        Ready = Idle,
        Ongoing = Searching,
        Running = Searching,
    }

    /// <summary>The kinds of search parameter. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum SearchParameterType
    {
        AbsoluteAngles,
        HorizontalAngle,
        RelativeAngles,
        SearchMode,
        SearchView,
        TargetMode,
        AbsoluteAngle = AbsoluteAngles,
        RelativeAngle = RelativeAngles,
        Relative = RelativeAngles,
        Mode = SearchMode,
        View = SearchView,
        SPT_AbsoluteAngles = AbsoluteAngles,
        SPT_HorizontalAngle = HorizontalAngle,
        SPT_RelativeAngles = RelativeAngles,
        SPT_SearchMode = SearchMode,
        SPT_SearchView = SearchView,
        SPT_TargetMode = TargetMode,
    }

    /// <summary>How a search goes over the targets.</summary>
    public enum SearchMode
    {
        COARSE_AND_FINE,
        TARGET_BY_TARGET,
        DOWNLOAD,
    }

    /// <summary>The field of view a search uses.</summary>
    public enum SearchView
    {
        SmallView,
        WideView,
    }

    /// <summary>Which targets a search looks for.</summary>
    public enum TargetMode
    {
        Prism,
        Cateye,
        Foil,
    }

    public interface ISearchParameter
    {
        SearchParameterType Type { get; }
    }

    public interface ISearchParameterAbsoluteAngles : ISearchParameter
    {
        double HorizontalStartAngle { get; set; }

        double HorizontalStopAngle { get; set; }

        double VerticalAngle { get; set; }
    }

    public interface ISearchParameterHorizontalAngle : ISearchParameter
    {
        double HorizontalAngle { get; set; }

        double HorizontalAngleMinimum { get; }

        double HorizontalAngleMaximum { get; }
    }

    public interface ISearchParameterRelativeAngles : ISearchParameter
    {
        double HorizontalAngle { get; set; }

        double VerticalAngle { get; set; }

        double HorizontalAngleMinimum { get; }

        double HorizontalAngleMaximum { get; }

        double VerticalAngleMinimum { get; }

        double VerticalAngleMaximum { get; }
    }

    public interface ISearchParameterMode : ISearchParameter
    {
        SearchMode Mode { get; set; }
    }

    public interface ISearchParameterView : ISearchParameter
    {
        SearchView View { get; set; }
    }

    public interface ISearchParameterTargetMode : ISearchParameter
    {
        TargetMode TargetMode { get; set; }
    }

    public interface ISsiSearch : ISsiInterface
    {
        event EventHandler<SearchStateChangedEventArgs> SearchStateChanged;

        event EventHandler<SearchObservationsEventArgs> NewSearchObservations;

        SearchState SearchState { get; }

        IEnumerable<SearchParameterType> ListSupportedParameterTypes();

        bool IsSupported(SearchParameterType type);

        ISearchParameter CreateParameter(SearchParameterType parameterType);

        bool IsTargetSupported(ITarget target);

        void Search(ISearchParameter parameter);

        IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback, object state);

        IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback);

        void EndSearch(IAsyncResult asyncResult);

        void CancelSearch();

        IAsyncResult BeginCancelSearch(AsyncCallback callback, object state);

        IAsyncResult BeginCancelSearch(AsyncCallback callback);

        void EndCancelSearch(IAsyncResult asyncResult);
    }

    public interface ISsiMultiTargetSearch : ISsiInterface
    {
        event EventHandler<SearchStateChangedEventArgs> SearchStateChanged;

        event EventHandler<SearchObservationsEventArgs> NewSearchObservations;

        event EventHandler<SearchProgressEventArgs> NewSearchProgress;

        SearchState SearchState { get; }

        IEnumerable<SearchParameterType> ListSupportedParameterTypes();

        bool IsSupported(SearchParameterType type);

        ISearchParameter CreateParameter(SearchParameterType parameterType);

        void Search(IEnumerable<ISearchParameter> parameter);

        IAsyncResult BeginSearch(IEnumerable<ISearchParameter> parameter, AsyncCallback callback, object state);

        IAsyncResult BeginSearch(IEnumerable<ISearchParameter> parameter, AsyncCallback callback);

        void EndSearch(IAsyncResult asyncResult);

        void CancelSearch();

        IAsyncResult BeginCancelSearch(AsyncCallback callback, object state);

        IAsyncResult BeginCancelSearch(AsyncCallback callback);

        void EndCancelSearch(IAsyncResult asyncResult);
    }
}
