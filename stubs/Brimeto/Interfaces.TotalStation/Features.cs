// Stand-in for the Brimeto SDK's total-station feature interfaces that Brimeto.Ssi.Interfaces.TotalStation names and lacks; compiled into
// its assembly. Written from their callers and from the Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
// base classes that implement them.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced;

namespace Brimeto.Ssi.Interfaces.TotalStation
{
    /// <summary>The two faces (telescope positions) of an instrument. Members spelt in other ways by callers stand for the same face.</summary>
    public enum InstrumentFace
    {
        Face1,
        Face2,
        FaceOne = Face1,
        FaceTwo = Face2,
    }

    /// <summary>The states of the tracking light.</summary>
    public enum TrackLightState
    {
        Unknown,
        Off,
        On,
        DarkMode,
    }

    public interface ISsiFace : ISsiInterface
    {
        bool IsSupported(InstrumentFace face);

        IEnumerable<InstrumentFace> ListSupportedInstrumentFaces();

        InstrumentFace GetFace();

        IAsyncResult BeginGetFace(AsyncCallback callback, object state);

        IAsyncResult BeginGetFace(AsyncCallback callback);

        InstrumentFace EndGetFace(IAsyncResult asyncResult);

        void ChangeFace();

        IAsyncResult BeginChangeFace(AsyncCallback callback, object state);

        IAsyncResult BeginChangeFace(AsyncCallback callback);

        void EndChangeFace(IAsyncResult asyncResult);
    }

    public interface ISsiHorizontalAngleAdjustment : ISsiInterface
    {
        void SetHorizontalAngleOffset(double horizontalAngleOffset);

        IAsyncResult BeginSetHorizontalAngleOffset(double horizontalAngleOffset, AsyncCallback callback, object state);

        IAsyncResult BeginSetHorizontalAngleOffset(double horizontalAngleOffset, AsyncCallback callback);

        void EndSetHorizontalAngleOffset(IAsyncResult asyncResult);

        double GetHorizontalAngleOffset();

        IAsyncResult BeginGetHorizontalAngleOffset(AsyncCallback callback, object state);

        IAsyncResult BeginGetHorizontalAngleOffset(AsyncCallback callback);

        double EndGetHorizontalAngleOffset(IAsyncResult asyncResult);
    }

    public interface ISsiIdleAngles : ISsiInterface
    {
        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        event EventHandler<IdleAnglesEventArgs> IdleAnglesChanged;

        StreamingState CurrentStreamingState { get; }

        SphericalAngles GetIdleAngles();

        IAsyncResult BeginGetIdleAngles(AsyncCallback callback, object state);

        IAsyncResult BeginGetIdleAngles(AsyncCallback callback);

        SphericalAngles EndGetIdleAngles(IAsyncResult asyncResult);

        void StartStreamingIdleAngles();

        IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback asyncCallback, object state);

        IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback asyncCallback);

        void EndStartStreamingIdleAngles(IAsyncResult asyncResult);

        void StopStreamingIdleAngles();

        IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback asyncCallback, object state);

        IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback asyncCallback);

        void EndStopStreamingIdleAngles(IAsyncResult asyncResult);
    }

    public interface ISsiLaserPlummet : ISsiInterface
    {
        void SetBrightness(int brightness);

        IAsyncResult BeginSetBrightness(int brightness, AsyncCallback callback, object state);

        IAsyncResult BeginSetBrightness(int brightness, AsyncCallback callback);

        void EndSetBrightness(IAsyncResult asyncResult);

        int GetBrightness();

        IAsyncResult BeginGetBrightness(AsyncCallback callback, object state);

        IAsyncResult BeginGetBrightness(AsyncCallback callback);

        int EndGetBrightness(IAsyncResult asyncResult);
    }

    public interface ISsiReferenceCircle : ISsiInterface
    {
        void SetHorizontalAngle(double horizontalAngle);

        IAsyncResult BeginSetHorizontalAngle(double horizontalAngle, AsyncCallback callback, object state);

        IAsyncResult BeginSetHorizontalAngle(double horizontalAngle, AsyncCallback callback);

        void EndSetHorizontalAngle(IAsyncResult asyncResult);
    }

    public interface ISsiReticle : ISsiInterface
    {
        void SetReticleBrightness(int level);

        IAsyncResult BeginSetReticleBrightness(int level, AsyncCallback callback, object state);

        IAsyncResult BeginSetReticleBrightness(int level, AsyncCallback callback);

        void EndSetReticleBrightness(IAsyncResult asyncResult);

        int GetReticleBrightness();

        IAsyncResult BeginGetReticleBrightness(AsyncCallback callback, object state);

        IAsyncResult BeginGetReticleBrightness(AsyncCallback callback);

        int EndGetReticleBrightness(IAsyncResult asyncResult);
    }

    public interface ISsiServoFocus : ISsiInterface
    {
        void SetFocusDistance(double slopeDistance);

        IAsyncResult BeginSetFocusDistance(double slopeDistance, AsyncCallback asyncCallback, object state);

        IAsyncResult BeginSetFocusDistance(double slopeDistance, AsyncCallback callback);

        void EndSetFocusDistance(IAsyncResult asyncResult);
    }

    public interface ISsiServoFocusAdvanced : ISsiInterface
    {
        event EventHandler<ServoFocusStateChangedEventArgs> ServoFocusStateChanged;

        ServoFocusState ServoFocusState { get; }

        IEnumerable<ServoFocusParameterType> ListSupportedParameterTypes();

        bool IsSupported(ServoFocusParameterType servoFocusParameterType);

        IServoFocusAdvancedParameter CreateParameter(ServoFocusParameterType servoFocusParameterType);

        void SetParameter(IServoFocusAdvancedParameter parameter);

        IAsyncResult BeginSetParameter(IServoFocusAdvancedParameter parameter, AsyncCallback callback, object state);

        IAsyncResult BeginSetParameter(IServoFocusAdvancedParameter parameter, AsyncCallback callback);

        void EndSetParameter(IAsyncResult asyncResult);

        IServoFocusAdvancedParameter GetParameter(ServoFocusParameterType parameter);

        IAsyncResult BeginGetParameter(ServoFocusParameterType parameter, AsyncCallback callback, object state);

        IAsyncResult BeginGetParameter(ServoFocusParameterType parameter, AsyncCallback callback);

        IServoFocusAdvancedParameter EndGetParameter(IAsyncResult asyncResult);
    }

    public interface ISsiTargetIdScanning : ISsiInterface
    {
        int ScanTargetId();

        IAsyncResult BeginScanTargetId(AsyncCallback callback, object state);

        IAsyncResult BeginScanTargetId(AsyncCallback callback);

        int EndScanTargetId(IAsyncResult asyncResult);
    }

    public interface ISsiTrackLight : ISsiInterface
    {
        IEnumerable<TrackLightState> ListSupportedTrackLightStates();

        bool IsSupported(TrackLightState state);

        TrackLightState GetTrackLightState();

        IAsyncResult BeginGetTrackLightState(AsyncCallback callback, object state);

        IAsyncResult BeginGetTrackLightState(AsyncCallback callback);

        TrackLightState EndGetTrackLightState(IAsyncResult asyncResult);

        void SetTrackLightState(TrackLightState state);

        IAsyncResult BeginSetTrackLightState(TrackLightState trackLightState, AsyncCallback callback, object state);

        IAsyncResult BeginSetTrackLightState(TrackLightState trackLightState, AsyncCallback callback);

        void EndSetTrackLightState(IAsyncResult asyncResult);
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced
{
    /// <summary>How the servo focus is driven.</summary>
    public enum FocusMode
    {
        ManualDistanceMode,
    }

    /// <summary>A parameter of the advanced servo focus.</summary>
    public interface IServoFocusAdvancedParameter
    {
        ServoFocusParameterType Type { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor
{
    public interface ISsiInternalMotionSensor : ISsiInterface
    {
        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        event EventHandler<MotionObservationEventArgs> NewMotionObservations;

        StreamingState StreamingState { get; }

        void StartStreaming();

        IAsyncResult BeginStartStreaming(AsyncCallback callback, object state);

        IAsyncResult BeginStartStreaming(AsyncCallback callback);

        void EndStartStreaming(IAsyncResult asyncResult);

        void StopStreaming();

        IAsyncResult BeginStopStreaming(AsyncCallback callback, object state);

        IAsyncResult BeginStopStreaming(AsyncCallback callback);

        void EndStopStreaming(IAsyncResult asyncResult);
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS
{
    /// <summary>The roles of the instrument's radio.</summary>
    public enum RadioMode
    {
        Single,
        Base,
    }

    /// <summary>A radio configuration: its mode, channel and network id within their limits.</summary>
    public interface IRadioConfigurationTS
    {
        RadioMode Mode { get; }

        int ChannelMinimum { get; }

        int ChannelMaximum { get; }

        int NetworkIdMinimum { get; }

        int NetworkIdMaximum { get; }

        int Channel { get; set; }

        int NetworkId { get; set; }
    }

    public interface ISsiRadioConfigurationTS : ISsiInterface
    {
        IEnumerable<RadioMode> ListSupportedRadioModes();

        bool IsSupported(RadioMode mode);

        IRadioConfigurationTS CreateRadioConfiguration(RadioMode mode);

        IRadioConfigurationTS GetRadioConfiguration();

        IAsyncResult BeginGetRadioConfiguration(AsyncCallback asyncCallback, object state);

        IAsyncResult BeginGetRadioConfiguration(AsyncCallback asyncCallback);

        IRadioConfigurationTS EndGetRadioConfiguration(IAsyncResult asyncResult);

        void SetRadioConfiguration(IRadioConfigurationTS radioConfiguration);

        IAsyncResult BeginSetRadioConfiguration(IRadioConfigurationTS radioConfiguration, AsyncCallback asyncCallback, object state);

        IAsyncResult BeginSetRadioConfiguration(IRadioConfigurationTS radioConfiguration, AsyncCallback asyncCallback);

        void EndSetRadioConfiguration(IAsyncResult asyncResult);
    }
}
