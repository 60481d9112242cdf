using System;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// IMUデータ変更イベント通知データ受け渡し用Class
    /// </summary>
    public class ImuDataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="imuData">IMUデータ</param>
        public ImuDataChangedEventArgs(ImuData imuData)
        {
            // The ImuData reference is stored as given, and its values cannot change after
            // construction.
            ImuData = imuData;
        }

        /// <summary>
        /// IMUデータ
        /// </summary>
        public ImuData ImuData { get; }
    }

    /// <summary>
    /// IMU傾斜値データクラス
    /// </summary>
    public class ImuData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="yaw">ヨー角</param>
        /// <param name="pitch">ピッチ角</param>
        /// <param name="roll">ロール角</param>
        /// <param name="tiltX">X方向傾斜角</param>
        /// <param name="tiltY">Y方向傾斜値</param>
        /// <param name="tilt">傾斜角</param>
        /// <param name="tiltDistance">バブルからの距離</param>
        public ImuData(double yaw, double pitch, double roll, double tiltX, double tiltY, double tilt, double tiltDistance)
        {
            // All seven values are stored as given with no range checks or unit conversion.
            Yaw = yaw;
            Pitch = pitch;
            Roll = roll;
            TiltX = tiltX;
            TiltY = tiltY;
            Tilt = tilt;
            TiltDistance = tiltDistance;
        }

        /// <summary>
        /// ヨー角
        /// </summary>
        public double Yaw { get; }

        /// <summary>
        /// ピッチ角
        /// </summary>
        public double Pitch { get; }

        /// <summary>
        /// ロール角
        /// </summary>
        public double Roll { get; }

        /// <summary>
        /// X方向傾斜角
        /// </summary>
        public double TiltX { get; }

        /// <summary>
        /// Y方向傾斜角
        /// </summary>
        public double TiltY { get; }

        /// <summary>
        /// 傾斜角
        /// </summary>
        public double Tilt { get; }

        /// <summary>
        /// 水準気泡からの距離
        /// </summary>
        public double TiltDistance { get; }
    }
}
