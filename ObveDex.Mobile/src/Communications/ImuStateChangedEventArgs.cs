/*
 * Wraps an SDK MotionSensorState so GNSSControl can forward IMU state changes through its
 * ImuStateChanged event; the state cannot change after construction.
 */
using System;
using ObveDex.Mobile.App;
using Brimeto.Ssi.Interfaces.Gnss;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// IMU状態変更イベント通知データ受け渡し用Class
    /// </summary>
    public class ImuStateChangedEventArgs : EventArgs
    {
        public ImuStateChangedEventArgs(MotionSensorState imuState)
        {
            ImuState = imuState;
        }

        public MotionSensorState ImuState { get; }
    }
}
