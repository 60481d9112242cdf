/*
 * Describes a track light by its states: the subclass lists which TrackLightState values it
 * supports and implements getting and setting the current one. This class adds IsSupported on top
 * of that list, plus Begin/End pairs that hand the get and set methods to AsyncHelper.
 * BeginSetTrackLightState does not call IsSupported, so a state outside the list reaches
 * SetTrackLightState unchecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the track light interface.
    /// </summary>
    public abstract class SsiTrackLightBase : ISsiTrackLight
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.TrackLight;


        /// <inheritdoc />
        public virtual bool IsSupported(TrackLightState state)
        {
            // The list is fetched anew on each call and searched with LINQ Contains, so a lazily
            // built sequence is rebuilt every time; an empty list makes every state unsupported.
            return ListSupportedTrackLightStates().Contains(state);
        }
        
        /// <inheritdoc />
        public virtual IAsyncResult BeginGetTrackLightState(AsyncCallback callback, object? state)
        {
            return AsyncHelper.BeginMethod(GetTrackLightState, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetTrackLightState(AsyncCallback callback)
        {
            return BeginGetTrackLightState(callback, null);
        }

        /// <inheritdoc />
        public virtual TrackLightState EndGetTrackLightState(IAsyncResult asyncResult)
        {
            // Reads the result as the TrackLightState that GetTrackLightState returned.
            return AsyncHelper.EndMethod<TrackLightState>(asyncResult);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetTrackLightState(TrackLightState trackLightState, AsyncCallback callback,
            object? state)
        {
            return AsyncHelper.BeginMethod(SetTrackLightState, trackLightState, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetTrackLightState(TrackLightState trackLightState, AsyncCallback callback)
        {
            return BeginSetTrackLightState(trackLightState, callback, null);
        }

        /// <inheritdoc />
        public virtual void EndSetTrackLightState(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public abstract IEnumerable<TrackLightState> ListSupportedTrackLightStates();

        /// <inheritdoc />
        public abstract TrackLightState GetTrackLightState();

        /// <inheritdoc />
        public abstract void SetTrackLightState(TrackLightState state);
    }
}
