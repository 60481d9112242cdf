using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Locations;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.Communications {
    /// <summary>
    /// Wraps one sensor listener. Orientation, Inclination and Rotation read 0.0 until
    /// InitializeCompass runs and again after UninitializeCompass.
    /// </summary>
    public class CompassService {
        #region 메소드
        /// <summary>
        /// Calling this twice without UninitializeCompass leaves the first listener registered,
        /// with no reference left to stop it.
        /// </summary>
        public void InitializeCompass() {
            m_Compass = new Compass();       // 디바이스의 나침반 사용
            m_Compass.StartCompassService();
        }
        public void UninitializeCompass() {
            // Throws NullReferenceException if InitializeCompass was never called.
            m_Compass.StopCompassService();
            m_Compass = null;                 
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 방위각(degree)
        /// </summary>
        public double Orientation {
            get {
                if (m_Compass != null) {
                    // Reads NaN until the first fused reading has been computed, since the value
                    // array starts as NaN.
                    return m_Compass.GetCalcValue(Compass.ORIENTATION);
                }
                return 0.0;
            }
        }
        /// <summary>
        ///  기울기(degree)
        /// </summary>
        public double Inclination {
            get {
                if (m_Compass != null) {
                    return m_Compass.GetCalcValue(Compass.INCLINATION);
                }
                return 0.0;
            }
        }
        /// <summary>
        /// 회전(degree)
        /// </summary>
        public double Rotation {
            get {
                if (m_Compass != null) {
                    return m_Compass.GetCalcValue(Compass.ROTATION);
                }
                return 0.0;
            }
        }
        /// <summary>
        /// 센서를 제대로 받고 있는가에 대한 플래그.
        /// </summary>
        public bool IsGetValue {
            get {
                // Unlike the angle properties there is no null check, so this throws before
                // InitializeCompass or after UninitializeCompass.
                return m_Compass.IsGetValue;
            }
        }
        public EventHandler CompassChanged {
            get {
                // The getter has no null check, while the setter silently drops the handler when
                // no compass exists. Assigning it before InitializeCompass therefore has no
                // effect.
                return m_Compass.compassChanged;
            }
            set {
                if (m_Compass != null) {
                    m_Compass.compassChanged = value;
                }
            }
        }
        #endregion

        #region 변수
        private Compass m_Compass;
        #endregion

        #region 클래스 : Compass
        internal class Compass : Java.Lang.Object, ISensorEventListener {
            #region 메소드 : 공용
            /// <summary>
            /// 계산된 값들 중 특정 값을 가져온다.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public double GetCalcValue(int index) {
                return m_CalcValues[index];
            }
            public void StartCompassService() {
                // 방위값을 구할 Declination을 구한다.
                var locationMgr = Application.Context.GetSystemService(Context.LocationService) as LocationManager;
                // Passing true limits the choice to enabled providers. If none is enabled, the
                // declination keeps its default of 0 and the heading is magnetic rather than true.
                var provider = locationMgr.GetBestProvider(new Criteria(), true);
                var location = provider != null ? locationMgr.GetLastKnownLocation(provider) : null;
                if (location != null) {
                    SetDeclination(location);
                }
                m_SensorMgr = Application.Context.GetSystemService(Context.SensorService) as SensorManager;
                var magSensors = m_SensorMgr.GetSensorList(SensorType.MagneticField);
                // Indexing [0] throws if the device has no magnetometer. The same holds for the
                // accelerometer below.
                m_MagSensor = magSensors[0];
                var accSensors = m_SensorMgr.GetSensorList(SensorType.Accelerometer);
                m_AccSensor = accSensors[0];
                // Both sensors feed this one listener, and OnSensorChanged tells them apart by
                // sensor type.
                m_SensorMgr.RegisterListener(this, m_MagSensor, SensorDelay.Fastest);
                m_SensorMgr.RegisterListener(this, m_AccSensor, SensorDelay.Fastest);
            }
            public void StopCompassService() {
                try {
                    // "this" is never null here, so only m_SensorMgr decides. The catch below
                    // swallows any failure while disposing.
                    if (m_SensorMgr != null && this != null) {
                        m_SensorMgr.UnregisterListener(this);
                        m_SensorMgr.Dispose();
                        m_MagSensor.Dispose();
                        m_AccSensor.Dispose();
                    }
                }
                catch { }
            }
            #endregion

            #region 메소드 : ISensorEventListener
            /// <summary>
            /// 센서의 이벤트가 발생할 때마다 받아서 처리한다.
            /// </summary>
            /// <param name="e">SensorManager</param>
            void ISensorEventListener.OnSensorChanged(SensorEvent e) {
                switch (e.Sensor.Type) {
                    case SensorType.Accelerometer:      // 가속도 센서
                        // ToArray gives each sample its own array, so the sample lists never share
                        // a buffer the sensor framework could reuse.
                        m_AccReady = AccFilter(e.Values.ToArray());
                        break;
                    case SensorType.MagneticField:      // 지자기 센서
                        m_MagReady = MagFilter(e.Values.ToArray());
                        break;
                }
                // 회전 행렬 구하고 각도를 구한다.
                // 지자기/가속도 센서의 값을 정상적으로 수집한 경우에만 계산한다.
                if (m_AccReady && m_MagReady) {
                    m_AccReady = false;
                    m_MagReady = false;
                    float[] Rt = new float[16];
                    float[] I = new float[16];        // 사용하지 않음, GetRotationMatrix() 함수에서는 출력값으로 인식된다.
                    // GetRotationMatrix returns false when the device is in free fall or the field
                    // is unusable. That result is ignored here, so the last matrix contents are
                    // still used.
                    SensorManager.GetRotationMatrix(Rt, I, m_AccValues, m_MagValues);
                    float[] values = new float[3];
                    SensorManager.GetOrientation(Rt, values);
                    // GetOrientation returns radians, so 180/π converts to degrees before the
                    // declination is added. For example, 1.0 rad is about 57.3°, plus a 7.5°
                    // declination gives 64.8°. The sum is not wrapped into 0–360.
                    m_CalcValues[ORIENTATION] = (values[ORIENTATION] * (180 / Math.PI)) + m_Declination;
                    m_CalcValues[INCLINATION] = values[INCLINATION] * (180 / Math.PI);
                    m_CalcValues[ROTATION] = values[ROTATION] * (180 / Math.PI);

                    // 방위값에서 Double.NaN가 넘어온다.
                    IsGetValue = true;
                    if (compassChanged != null) {                                          // 1. 비정상적인 값인 Double.NaN가 넘어오는 경우는 무비판 실행
                        // The previous heading starts as NaN, so the first computed value always
                        // raises the event.
                        if (double.IsNaN(m_PriCalcValues[ORIENTATION])) {
                            compassChanged(null, new EventArgs());
                            m_PriCalcValues[ORIENTATION] = m_CalcValues[ORIENTATION];
                        }
                        else {
                            // Both values are rounded to whole degrees, so the event fires only
                            // when the heading crosses a whole-degree boundary. 45.4 to 45.6 fires
                            // because they round to 45 and 46, while 45.6 to 46.4 does not.
                            double priOrientation = Math.Round(m_PriCalcValues[ORIENTATION], 0);   // 2. 정상적인 값인 경우는 들어온 값이 이전의 값과 다른 경우에만 실행
                                                                                                   // 3. 반올림하여 자릿수 오차를 보정한다.
                            double orientation = Math.Round(m_CalcValues[ORIENTATION], 0);
                            if (priOrientation != orientation) {
                                compassChanged(null, new EventArgs());
                                // The stored value is updated only when the event fires, so slow
                                // drift is compared against the last value that was reported.
                                m_PriCalcValues[ORIENTATION] = m_CalcValues[ORIENTATION];
                            }
                        }
                    }
                }
            }
            void ISensorEventListener.OnAccuracyChanged(Sensor sensor, SensorStatus accuracy) { }
            #endregion

            #region 메소드 : 내부
            /// <summary>
            /// 현재 위치로부터 자기 편각(declination)을 구한다.
            /// </summary>
            /// <param name="location"></param>
            private void SetDeclination(Location location) {
                float latitude = (float)location.Latitude;
                float longtitue = (float)location.Longitude;
                float altitude = (float)location.Altitude;
                // GeomagneticField takes the time in milliseconds since the epoch, which is what
                // Location.Time holds.
                var field = new GeomagneticField(latitude, longtitue, altitude, location.Time);
                m_Declination = field.Declination;
            }
            /// <summary>
            /// 가속도 센서값을 평활화(smoothing) 한다.
            /// </summary>
            /// <param name="input">가속도 센서 X,Y,Z 의 원시값(raw values) </param>
            /// <returns>센서값 수집 여부</returns>
            protected bool AccFilter(float[] input) {
                // The list is kept at SAMPLE_MAX entries but only its count is used. Averaging
                // uses only the current input.
                m_AccSamples.Add(input);
                if (m_AccSamples.Count > SAMPLE_MAX) {
                    m_AccSamples.RemoveAt(0);
                }
                if (m_AccSamples.Count == SAMPLE_MAX) {
                    for (int i = 0; i < m_AccSamples[0].Length; i++) {
                        // This is a low-pass filter with weight 0.1. From 0, with a steady input
                        // of 10, the values go 1.0, 1.9, 2.71, and so on.
                        m_AccValues[i] = m_AccValues[i] * (1.0f - THRESHOLD) + input[i] * THRESHOLD;
                    }
                    return true;
                }
                // Returns true even before SAMPLE_MAX samples have arrived. In that case
                // m_AccValues is still all zero, and the caller computes from it.
                return true;
            }
            /// <summary>
            /// 지자기 센서값을 평활화(smoothing) 한다.
            /// </summary>
            /// <param name="input">지자기 센서 X,Y,Z 의 원시값(raw values) </param>
            /// <returns>센서값 수집 여부</returns>
            protected bool MagFilter(float[] input) {
                m_MagSamples.Add(input);
                if (m_MagSamples.Count > SAMPLE_MAX) {
                    m_MagSamples.RemoveAt(0);
                }
                if (m_MagSamples.Count == SAMPLE_MAX) {
                    for (int i = 0; i < m_MagSamples[0].Length; i++) {
                        // Same low-pass filter as AccFilter, applied to the magnetic field.
                        m_MagValues[i] = m_MagValues[i] * (1.0f - THRESHOLD) + input[i] * THRESHOLD;
                    }
                    return true;
                }
                // As in AccFilter, this reports ready before any smoothing has taken place.
                return true;
            }
            #endregion

            #region 변수 : 센서
            private SensorManager m_SensorMgr;                  // 센서 매니저(핸들)
            private Sensor m_MagSensor;                         // 지자기 센서(핸들)
            private Sensor m_AccSensor;                         // 가속도 센서(핸들)
            private float m_Declination;                        // 센서값이 북쪽을 기준으로 한 경도방향의 편차값
            private float[] m_MagValues = new float[3];         // 지자기(magnetic) 값(X,Y,Z) 
            private float[] m_AccValues = new float[3];         // 가속도 값(X,Y,Z)
            private bool m_MagReady;                            // 지자기 센서 값을 정상적으로 수집한 경우에 true로 설정된다.
            private bool m_AccReady;                            // 가속도 센서 값을 정상적으로 수집한 경우에 true 로 설정된다.
            private static readonly int SAMPLE_MAX = 9;         // 센서값을 보정(Smoothing)하기 위해 누적시키는 샘플의 갯수
            private static readonly float THRESHOLD = 0.1f;     // 센서값을 보정(Smoothing) 비율, 낮을수록 지연시간이(진동,소음 방지)늘어난다.
            private List<float[]> m_AccSamples = new List<float[]>();
            private List<float[]> m_MagSamples = new List<float[]>();
            /// <summary>
            /// The indexes follow the order of GetOrientation output: 0 azimuth, 1 pitch, 2 roll.
            /// </summary>
            private double[] m_CalcValues = { double.NaN, double.NaN, double.NaN }; // 계산된 방위각(Orientation), 경사도(Inclination), 회전(Rotation)
            private double[] m_PriCalcValues = { double.NaN, double.NaN, double.NaN }; // 이전의 계산된 방위각과 비교해서 수시로 차이가 발생하면 이벤트가 발생하도록 한다. 
            public const int ORIENTATION = 0;
            public const int INCLINATION = 1;
            public const int ROTATION = 2;
            public bool IsGetValue = false;
            public EventHandler compassChanged;
            #endregion
	    }
        #endregion
    }
}
