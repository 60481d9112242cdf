/*
 * Converts latitude and longitude in radians to and from plane x/y grid coordinates for a numbered
 * zone, using series expansions on one ellipsoid. It also computes geocentric XYZ, interpolates
 * geoid heights from a text grid file, and finds the zone nearest the current GPS fix. Both public
 * grid conversions go through calc_xy_change_bl, which takes the zone origin from the B0/L0
 * tables, builds series coefficients with the calc_base_* helpers and then runs the forward or
 * inverse formulas. Geoid lookups need InitializeGeoidParameters to read the file header before
 * the four cached corner values can be filled, and the public GetGeoidHeight calls the two in that
 * order. GetInstance hands out one shared instance, so the geoid cache and CurrentZone are shared
 * by every caller.
 */
using System;
using System.IO;

namespace ObveDex.Mobile.Communications
{
    public class CoordinateManager
    {
        // 원점 좌표
        private double[] B0 = {
            0,
            33.0 * 3600,
            33.0 * 3600,
            36.0 * 3600,
            33.0 * 3600,
            36.0 * 3600,
            36.0 * 3600,
            36.0 * 3600,
            36.0 * 3600,
            36.0 * 3600,
            40.0 * 3600,
            44.0 * 3600,
            44.0 * 3600,
            44.0 * 3600,
            26.0 * 3600,
            26.0 * 3600,
            26.0 * 3600,
            26.0 * 3600,
            20.0 * 3600,
            26.0 * 3600,
        };
        /// <summary>
        /// Zone origin longitudes in arc-seconds, indexed by zone number like B0. Index 0 is a
        /// placeholder so that zone 1 is element 1. Both tables must keep the same length (20),
        /// because GetZoneNumber walks them together by index.
        /// </summary>
        private double[] L0 = {
            0,
            129.0 * 3600 + 30.0 * 60,
            131.0 * 3600 + 00 * 60,
            132.0 * 3600 + 10.0 * 60,
            133.0 * 3600 + 30.0 * 60,
            134.0 * 3600 + 20.0 * 60,
            136.0 * 3600 + 00.0 * 60,
            137.0 * 3600 + 10.0 * 60,
            138.0 * 3600 + 30.0 * 60,
            139.0 * 3600 + 50.0 * 60,
            140.0 * 3600 + 50.0 * 60,
            140.0 * 3600 + 15.0 * 60,
            142.0 * 3600 + 15.0 * 60,
            144.0 * 3600 + 15.0 * 60,
            142.0 * 3600,
            127.0 * 3600 + 30.0 * 60,
            124.0 * 3600 + 00.0 * 60,
            131.0 * 3600,
            136.0 * 3600,
            154.0 * 3600,
        };
        #region 메소드
        /// <summary>
        /// Private, so the only instance comes from GetInstance.
        /// </summary>
        private CoordinateManager() { }
        /// <summary>
        /// 레드라인을 구한다.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="b0"></param>
        /// <param name="b2"></param>
        /// <param name="b4"></param>
        /// <param name="b6"></param>
        /// <param name="b8"></param>
        /// <param name="b10"></param>
        /// <returns></returns>
        private double calc_curve_fromredline(double n, double b0, double b2, double b4, double b6, double b8, double b10, double radPhi0) {
            // Meridian arc length from the equator to latitude radPhi0 (radians): A/(1+n) times
            // the b-series in sines of even multiples. calc_xy_change_bl calls it once for the
            // origin latitude and, in the forward direction, again for the point latitude; x is
            // built from the difference of the two.
            return EXAMINATION_A / (1 + n) * (b0 * radPhi0 + b2 * Math.Sin(2 * radPhi0) + b4 * Math.Sin(4 * radPhi0) + b6 * Math.Sin(6 * radPhi0) + b8 * Math.Sin(8 * radPhi0) + b10 * Math.Sin(10 * radPhi0));

        }
        /// <summary>
        /// 자오선 방향 x 좌표
        /// </summary>
        /// <param name="S"></param>
        /// <param name="S0"></param>
        /// <param name="sinPhai"></param>
        /// <param name="cosPhai"></param>
        /// <param name="tanPhai_square"></param>
        /// <param name="delta_Lambda"></param>
        /// <param name="eta_square"></param>
        /// <param name="N"></param>
        /// <returns></returns>
        private double calc_x(double S, double S0, double sinPhai, double cosPhai, double tanPhai_square, double delta_Lambda, double eta_square, double N) {
            // Grid x measured from the zone origin: the arc S minus the origin arc S0, plus
            // delta_Lambda to the 2nd, 4th and 6th power correction terms, all scaled by
            // EXAMINATION_M0. With delta_Lambda 0 only (S - S0) * EXAMINATION_M0 remains, so the
            // origin point itself gives x = 0.
            return (S - S0 + N * sinPhai * cosPhai * Math.Pow(delta_Lambda, 2) / 2 + N * sinPhai * Math.Pow(cosPhai, 3) * (5 - tanPhai_square + 9 * eta_square + 4 * Math.Pow(eta_square, 2)) * Math.Pow(delta_Lambda, 4) / 24 + N * sinPhai * Math.Pow(cosPhai, 5) * (61 - 58 * tanPhai_square + Math.Pow(tanPhai_square, 2)) * Math.Pow(delta_Lambda, 6) / 720) * EXAMINATION_M0;
        }
        /// <summary>
        /// Grid y from odd powers of delta_Lambda, scaled by EXAMINATION_M0. Its sign follows
        /// delta_Lambda, so points west of the origin longitude get a negative y.
        /// </summary>
        private double calc_y(double cosPhai, double tanPhai_square, double delta_Lambda, double eta_square, double N) {
            return (N * cosPhai * delta_Lambda + N * Math.Pow(cosPhai, 3) * (1 - tanPhai_square + eta_square) * Math.Pow(delta_Lambda, 3) / 6 + N * Math.Pow(cosPhai, 5) * (5 - 18 * tanPhai_square + Math.Pow(tanPhai_square, 2)) * Math.Pow(delta_Lambda, 5) / 120) * EXAMINATION_M0;
        }
        /// <summary>
        /// 真北への収束角計算(BL)
        /// </summary>
        /// <param name="sinPhai"></param>
        /// <param name="cosPhai"></param>
        /// <param name="tanPhai_square"></param>
        /// <param name="delta_Lambda"></param>
        /// <param name="eta_square"></param>
        /// <returns></returns>
        private double calc_north_bybl(double sinPhai, double cosPhai, double tanPhai_square, double delta_Lambda, double eta_square) {
            // Negated series in delta_Lambda, in radians. For sinPhai and delta_Lambda both
            // positive the result is negative.
            return -(sinPhai * delta_Lambda + sinPhai * Math.Pow(cosPhai, 2) * (1 + 3 * eta_square - 2 * Math.Pow(eta_square, 2)) * Math.Pow(delta_Lambda, 3) / 3 + sinPhai * Math.Pow(cosPhai, 4) * (2 - tanPhai_square) * Math.Pow(delta_Lambda, 5) / 15);
        }
        /// <summary>
        /// XYやBLを算出・計算のみ(注意：呼出し元で単位をラジアンにして下さい)
        /// </summary>
        /// <param name="z_kei"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="radIdo"></param>
        /// <param name="radKeido"></param>
        /// <param name="radNorth"></param>
        /// <param name="syuku"></param>
        /// <param name="xytobl"></param>
        /// <returns></returns>
        private bool calc_xy_change_bl(int z_kei, ref double x, ref double y, ref double radIdo, ref double radKeido, ref double? radNorth, ref double? syuku, bool xytobl) {
            // Shared engine for both directions. With xytobl true it reads x and y and writes
            // radIdo, radKeido and the optional outputs; with false it reads radIdo and radKeido
            // and writes x and y. radNorth and syuku are computed only when the caller passes them
            // non-null, and the result then replaces them.
            double px;
            double a, b, c, d, e, f, h, i, k, m;
            double n, o, p, r, s = 0.0, t = 0.0;
            // 座標系チェック
            if (z_kei < 1 || 19 < z_kei) {
                // Zone numbers outside 1..19 are rejected before any output is written, so the ref
                // values stay as the caller set them.
                return false;
            }
            // 緯度の変換
            a = B0[z_kei] * EXAMINATION_RHO;
            // 経度の変換
            b = L0[z_kei] * EXAMINATION_RHO;
            // 1番先に定数を設定
            c = calc_base_n(); // そのままで正
            // e, f, h, i, k and m receive the b0..b10 coefficients for c. d is then the arc length
            // from the equator to the origin latitude a, and serves as S0 in both directions.
            calc_base_b(c, out e, out f, out h, out i, out k, out m);
            d = calc_curve_fromredline(c, e, f, h, i, k, m, a);
            // --BLのみ計算
            if (xytobl) {
                // 仮数値
                px = d + calc_virtual_curve(x);
                // px is the arc length to the footpoint: the origin arc plus x with the scale
                // factor removed. Multiplying it by pi/2 over the arc length from calc_base_Sp
                // gives an angle proportional to arc length, which calc_closs_phai turns into the
                // footpoint latitude s.
                double phii = (Math.PI * px) / (2 * calc_base_Sp(c)); // 全て正
                double A2, A4, A6, A8, A10;
                calc_base_a(c, out A2, out A4, out A6, out A8, out A10);
                // 定数化
                s = calc_closs_phai(A2, A4, A6, A8, A10, phii);
                // t is y with the scale factor removed. It is the distance from the origin
                // meridian used by the latitude, longitude and convergence series.
                t = calc_virtual_curve(y);
            }
            // n is the second eccentricity squared. o is n times cos squared of the latitude,
            // which is the footpoint s on the inverse path and the input radIdo on the forward
            // path. The series helpers receive o as eta_square.
            n = Math.Pow(calc_second_eccentricity(), 2.0);
            o = n * Math.Pow(Math.Cos((xytobl ? s : radIdo)), 2.0);
            // tmpA is A times sqrt(1+n). Dividing it by sqrt(1+o) gives p, the prime vertical
            // radius of curvature, and dividing by (1+o)^(3/2) gives r, the meridian radius of
            // curvature, both at the latitude chosen above.
            double tmpA = EXAMINATION_A * Math.Sqrt(1 + n);
            p = tmpA / Math.Sqrt(1 + o);
            r = tmpA / Math.Sqrt(Math.Pow(1 + o, 3.0));
            if (xytobl) {
                // Inverse path: latitude and longitude start from the footpoint latitude s and add
                // corrections in powers of t. The longitude is offset from the origin longitude b.
                radIdo = calc_ido(s, r, p, t, o);
                radKeido = calc_keido(b, s, p, t, o);
                // オプション行
                if (radNorth != null) {
                    // Convergence from grid values, using the same footpoint s, p and o.
                    radNorth = calc_north_byxy(s, p, t, o);
                }
                // 縮尺係数計算
                if (syuku != null) {
                    // On the inverse path the scale factor uses the caller's grid y, with r and p
                    // taken at the footpoint latitude.
                    syuku = calc_syuku(y, r, p);
                }
            }
            else {
                double sinPhai = Math.Sin(radIdo);
                double cosPhao = Math.Cos(radIdo);
                double tanPhai_square = Math.Pow(Math.Tan(radIdo), 2.0);
                // Longitude difference from the origin meridian in radians. For a point on the
                // origin longitude it is 0, which makes y 0 and leaves x as the scaled arc
                // difference.
                double delta_Lambda = radKeido - b;
                // 子午線曲線の長さ
                double S = calc_curve_fromredline(c, e, f, h, i, k, m, radIdo);
                // p is passed as N and o as eta_square.
                x = calc_x(S, d, sinPhai, cosPhao, tanPhai_square, delta_Lambda, o, p);
                y = calc_y(cosPhao, tanPhai_square, delta_Lambda, o, p);
                // オプション行
                if (radNorth != null) {
                    radNorth = calc_north_bybl(sinPhai, cosPhao, tanPhai_square, delta_Lambda, o);
                }
                if (syuku != null) {
                    // y was just assigned by calc_y, so the scale factor refers to the newly
                    // computed easting.
                    syuku = calc_syuku(y, r, p);
                }
            }
            // Any zone within 1..19 yields true; the computed outputs themselves are not checked.
            return true;
        }
        /// <summary>
        /// XYのメソッド、radがないけど楕円体はsetenした。
        /// </summary>
        /// <param name="z_kei"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="radIdo"></param>
        /// <param name="radKeido"></param>
        /// <param name="radNorth"></param>
        /// <param name="syuku"></param>
        /// <returns></returns>
        public bool Examination_XYtoBL(int z_kei, double x, double y, out double radIdo, out double radKeido, ref double? radNorth, ref double? syuku) {
            // Out parameters must be assigned before they can be passed by ref. These zeros are
            // overwritten for a valid zone and stay 0 when the zone is rejected.
            radIdo = 0.0;
            radKeido = 0.0;
            // x and y are value parameters, so passing them by ref only lets the shared routine
            // change these locals, never the caller's variables.
            return calc_xy_change_bl(z_kei, ref x, ref y, ref radIdo, ref radKeido, ref radNorth, ref syuku, (true));
        }
        /// <summary>
        /// BLのメソッド、radは入る、楕円体はsetenした。
        /// </summary>
        /// <param name="z_kei"></param>
        /// <param name="radIdo"></param>
        /// <param name="radKeido"></param>
        /// <param name="syuku"></param>
        /// <returns></returns>
        public bool Examination_BLtoXY(int z_kei, double radIdo, double radKeido, out double x, out double y, ref double? radNorth, ref double? syuku) {
            // x and y stay 0 when z_kei is outside 1..19 and false is returned.
            x = 0.0;
            y = 0.0;
            return calc_xy_change_bl(z_kei, ref x, ref y, ref radIdo, ref radKeido, ref radNorth, ref syuku, (false));
        }
        /// <summary>
        /// 三次空間直角座標に変換
        /// </summary>
        /// <param name="radIdo"></param>
        /// <param name="radKeido"></param>
        /// <param name="ellip"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public bool Examination_BLtoXYZ(double radIdo, double radKeido, double ellip, out double x, out double y, out double z) {
            // Geocentric Cartesian conversion that does not depend on any zone. N is the prime
            // vertical radius at radIdo, ellip is a height added along the normal, and b holds
            // f(2-f), the first eccentricity squared. Example: radIdo 0, radKeido 0, ellip 0 gives
            // x = A, y = 0, z = 0.
            double a = EXAMINATION_A;
            double f = 0.003352810681182319;
            double b = f * (2 - f);
            double N = a / Math.Sqrt(1 - b * Math.Sin(radIdo) * Math.Sin(radIdo));
            x = (N + ellip) * Math.Cos(radIdo) * Math.Cos(radKeido);
            y = (N + ellip) * Math.Cos(radIdo) * Math.Sin(radKeido);
            // Always returns true; the inputs are not range-checked.
            z = (N * (1 - b) + ellip) * Math.Sin(radIdo);
            return true;
        }
        /// <summary>
        /// 지오이드로부터 지구상의 좌표의 표고를 구한다.
        /// </summary>
        /// <param name="latitude">위도 지점</param>
        /// <param name="longitude">경도 지점</param>
        /// <param name="geoidHeight">지오이드 좌표에서의 표고</param>
        /// <returns></returns>
        public bool GetGeoidHeight(double latitude, double longitude, out double geoidHeight, string filePath) {
            // latitude and longitude must be in radians, because the private overload converts
            // them with 180/pi. geoidHeight stays NaN when initialisation fails.
            geoidHeight = double.NaN;
            // 지오이드 파일에서 지오이드 파라미터를 읽어 초기화 한다.
            if (!InitializeGeoidParameters(filePath)) {
                return false;
            }
            // InitializeGeoidParameters re-reads the header whenever the file exists and resets
            // the cell markers to -1, so every call through this method reads the four corners
            // from the file again.
            geoidHeight = GetGeoidHeight(latitude, longitude, filePath);
            return !double.IsNaN(geoidHeight);
        }
        /// <summary>
        /// 지오이드 초기 파라미터를 초기화
        /// </summary>
        public bool InitializeGeoidParameters(string filePath) {
            // The file's first line holds whitespace-separated numbers: grid origin latitude and
            // longitude, then latitude and longitude spacing, all in degrees. Each is stored in
            // arc-seconds.
            try {
                // If the file is missing after an earlier load, this still returns true with the
                // old parameters in place, and the later read then yields NaN.
                if (File.Exists(filePath)) {
                    using (var sr = new StreamReader(filePath))
                    {
                        // Splitting on an empty separator array splits on whitespace, and
                        // RemoveEmptyEntries drops the extra spaces between columns.
                        string[] splitResult = sr.ReadLine().Split(new Char[0], StringSplitOptions.RemoveEmptyEntries);

                        m_Geoid_glamn = double.Parse(splitResult[0]) * 3600;
                        m_Geoid_glomn = double.Parse(splitResult[1]) * 3600;
                        // The spacings are truncated to whole arc-seconds; for example, a spacing
                        // of 0.5 degrees becomes 1800.
                        m_Geoid_dgla = (int)(double.Parse(splitResult[2]) * 3600);
                        m_Geoid_dglo = (int)(double.Parse(splitResult[3]) * 3600);

                        // Markers of -1 guarantee that the next lookup misses the cache and reads
                        // its corners. The corner array is created here so it exists before
                        // GetGeoidHeight writes into it.
                        m_LineNumber = -1;
                        m_OffsetNumber = -1;
                        m_FourCornersGeoidHeight = new double[2, 2];
                    }
                }
                else if (m_FourCornersGeoidHeight == null) {
                    // No file and no earlier successful load leaves the corner array null, so
                    // there is nothing to interpolate from.
                    return false;
                }
            }
            catch (Exception)
            {
                // A missing header field or a non-numeric value ends here as false.
                return false;
            }

            return true;
        }
        /// <summary>
        /// 지오이드 파일로부터 주어진 위치의 표고를 읽어온다.
        /// </summary>
        /// <param name="latitude">위도</param>
        /// <param name="longitude">경도</param>
        /// <returns></returns>
        private double GetGeoidHeight(double latitude, double longitude, string filePath) {
            // 시작 위치 및 조각 크기
            int iSize = 43;
            // Each grid row occupies iSize text lines of the file, and each line holds oSize
            // values.
            int oSize = 28;

            // 라디안을 DMS(Degree Minute Second) 포멧으로 변경
            double la = latitude * 180 / Math.PI * 3600;
            // Radians are converted to arc-seconds to match the header values.
            double lo = longitude * 180 / Math.PI * 3600;

            // 라인 넘버 계산
            var lineNumber = (int)((la - m_Geoid_glamn) / (m_Geoid_dgla));             // 절대 행
            var offsetNumber = (int)((lo - m_Geoid_glomn) / m_Geoid_dglo);             // 절대 열
            int iNumber = lineNumber * iSize + (offsetNumber / oSize) + 1;             // 유일한 조각번호(데이터 조각 아이디)
            int oNumber = offsetNumber % oSize;                                        // 유일한 조각의 오프셋 번호(데이터 조각의 아이디)

            // 한 조각 범위로 장소가 멀어졌는지 확인. 
            if (m_LineNumber != iNumber || m_OffsetNumber != oNumber) {
                // 멀어졌다. 새로운 조각을 읽어야 한다.
                m_LineNumber = iNumber;
                // These two markers are the cache key tested above; when both match a previous
                // lookup, the stored corners are reused without touching the file.
                m_OffsetNumber = oNumber;

                // 파일로부터 읽어들인다.
                try {
                    if (File.Exists(filePath)) {
                        // Seeking by byte offset requires every line of the file to be exactly
                        // GEOID_LINESIZE bytes, terminator included. DiscardBufferedData before
                        // each seek stops ReadLine from returning text buffered at the old
                        // position.
                        using (var sr = new StreamReader(filePath))
                        {
                            // i = 0 reads the row at lineNumber and i = 1 the next row; j = 0 and
                            // j = 1 are the column at offsetNumber and the one after it.
                            for (int i = 0; i < 2; i++) {
                                // 버퍼 초기화
                                sr.DiscardBufferedData();
                                // 포인터 이동
                                sr.BaseStream.Seek(GEOID_LINESIZE * (iNumber), SeekOrigin.Begin);
                                // 데이터 조각 읽고 포멧하기
                                string lineBuf = sr.ReadLine();
                                for (int j = 0; j < 2; j++) {
                                    // When the second column falls past the end of a line (oNumber
                                    // 27, so tmpNumber 28), it is read as value 0 of the following
                                    // file line.
                                    int tmpNumber = oNumber + j;
                                    // 경도 한계 검사
                                    if (oSize <= tmpNumber) {
                                        // 버퍼 초기화
                                        sr.DiscardBufferedData();
                                        // 포인터 이동
                                        sr.BaseStream.Seek(GEOID_LINESIZE * (iNumber + 1), SeekOrigin.Begin);
                                        // 데이터 조각 읽고 포멧하기
                                        lineBuf = sr.ReadLine();
                                        tmpNumber = 0;
                                    }
                                    // The value is picked by position after splitting on
                                    // whitespace, so tmpNumber counts columns, not characters.
                                    var geoidBuf = lineBuf.Split(new Char[0], StringSplitOptions.RemoveEmptyEntries)[tmpNumber];

                                    // 지오이드가 정의되지 않았는지 검사(해당 지점이 해안촌에서 벗어난 경우 정의되지 않음)
                                    if (geoidBuf.Equals("999.0000")) {
                                        // Any undefined corner abandons the whole interpolation.
                                        return double.NaN;
                                    }
                                    // 사방 코너의 지오이드 높이 설정
                                    m_FourCornersGeoidHeight[i, j] = double.Parse(geoidBuf);
                                }
                                // Moves to the same column block one grid row on, iSize file lines
                                // later.
                                iNumber = iNumber + iSize;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Read or parse errors give NaN, which the public overload reports as false.
                    return double.NaN;
                }
            }
            // lo1 and la1 are the cell's base corner in arc-seconds. n and s are the fractional
            // position inside the cell, each from 0 up to just below 1.
            var lo1 = offsetNumber * m_Geoid_dglo + m_Geoid_glomn;
            var la1 = lineNumber * m_Geoid_dgla + m_Geoid_glamn;
            var n = (la - la1) / m_Geoid_dgla;
            var s = (lo - lo1) / m_Geoid_dglo;
            // Bilinear interpolation. Example: n = 0.25 and s = 0.5 weight corners [0,0], [0,1],
            // [1,0] and [1,1] by 0.375, 0.375, 0.125 and 0.125.
            return ((1.0 - n) * (1.0 - s) * m_FourCornersGeoidHeight[0, 0] +
                    (1.0 - n) * s * m_FourCornersGeoidHeight[0, 1] +
                    n * (1.0 - s) * m_FourCornersGeoidHeight[1, 0] +
                    n * s * m_FourCornersGeoidHeight[1, 1]);
        }
        /// <summary>
        /// Starts a GPS request and returns at once without waiting for a fix. A GetZoneNumber call
        /// right after it may still find no last known position.
        /// </summary>
        public void InitLocation() {
            var locationService = new LocationService();
            locationService.SttGpsPosition();
        }
        /// <summary>
        /// Returns the index of the B0/L0 origin nearest the last GPS fix, measured as plain
        /// Euclidean distance in arc-seconds of latitude and longitude. Returns 0 when there is no
        /// fix.
        /// </summary>
        public int GetZoneNumber() {
            int returnValue = 0;
            var minCloseValue = Double.MaxValue;
            var locationService = new LocationService();
            double latitude;
            double longitude;
            if (locationService.GetGpsPosition(out latitude, out longitude)) {
                latitude = latitude * 3600;
                longitude = longitude * 3600;
                // Example: a fix at 35.5 N, 139.7 E is about 0.52 degrees from the origin at index
                // 9 (36, 139 50') and about 1.30 from index 8 (36, 138 30'), so 9 is returned.
                for (int i = 1; i < B0.Length; i++) {
                    double tmpCloseValue = Math.Sqrt(Math.Pow(latitude - B0[i], 2) + Math.Pow(longitude - L0[i], 2));
                    // The strict less-than keeps the lower index when two origins are equally
                    // close.
                    if (tmpCloseValue < minCloseValue) {
                        minCloseValue = tmpCloseValue;
                        returnValue = i;
                    }
                }
            }
            return returnValue;
        }
        #endregion

        #region 변수
        // 검산 스탠다드
        private const double EXAMINATION_PI = 3.1415926535897932;
        /// <summary>
        /// Radians per arc-second; calc_xy_change_bl multiplies B0/L0 by it.
        /// </summary>
        private const double EXAMINATION_RHO = 4.84813681109536e-6;
        /// <summary>
        /// Grid scale factor: calc_x and calc_y multiply by it, and calc_virtual_curve divides by
        /// it on the way back.
        /// </summary>
        private const double EXAMINATION_M0 = 0.9999;
        /// <summary>
        /// Semi-major axis in metres, used by every radius and arc formula here.
        /// </summary>
        private const double EXAMINATION_A = 6378137.0;                 // EXAMINATION_EllipA = 6378137.0;
        /// <summary>
        /// calc_second_eccentricity uses this as the inverse of the flattening.
        /// </summary>
        private const double EXAMINATION_F = 298.257222101;             // EXAMINATION_EllipOyaf

        // 지오이드 파일 경로
        private const string GEOID_FILENAME = @"gsigeo2011_ver1.asc";
        // 파일에 읽어들인 틈에서의 라인인덱스와 오프셋 인덱스(char)
        private int m_LineNumber;
        /// <summary>
        /// Cache key for GetGeoidHeight: the file line and column of the last cell read. A value of
        /// -1 forces a re-read.
        /// </summary>
        private int m_OffsetNumber;
        // 인터폴레이션을 위한 지오이드 초기값
        // 지오이드 파일에서 읽어들인 틈 데이터 보정을 위한 지오이드 계산을 위한 파라미터
        private double[,] m_FourCornersGeoidHeight;
        /// <summary>
        /// Byte length of every line in the geoid file, used to seek straight to a line.
        /// </summary>
        private const int GEOID_LINESIZE = 254;
        /// <summary>
        /// Grid origin and spacing, all in arc-seconds, set from the file header.
        /// </summary>
        private double m_Geoid_glamn;
        private double m_Geoid_glomn;
        private double m_Geoid_dgla;
        private double m_Geoid_dglo;

        /// <summary>
        /// The single shared instance created by GetInstance.
        /// </summary>
        private static CoordinateManager m_Instance;
        #endregion 

        #region 속성
        /// <summary>
        /// NMEAUtility sets this before converting; the conversion methods take the zone as a
        /// parameter and do not read it.
        /// </summary>
        public int CurrentZone { get; set; }
        #endregion

        #region 메소드
        /// <summary>
        /// 인스턴트를 반환
        /// </summary>
        /// <returns></returns>
        public static CoordinateManager GetInstance() {
            // Created on the first call; after that the same instance, with its geoid cache, is
            // returned every time.
            if (m_Instance == null)
                m_Instance = new CoordinateManager();

            return m_Instance;
        }
        /// <summary>
        /// Fixed value used as n by the a and b coefficient series and by calc_base_Sp.
        /// </summary>
        private double calc_base_n() {
            return 0.0016792203946287445;
        }
        /// <summary>
        /// Arc length from the equator to the pole for this n; calc_xy_change_bl divides by it to
        /// turn the footpoint arc into an angle.
        /// </summary>
        private double calc_base_Sp(double n) {
            return 0.5 * Math.PI * (EXAMINATION_A) / (1 + n) * (1 + Math.Pow(n, 2) / 4 + Math.Pow(n, 4) / 64);
        }
        /// <summary>
        /// Coefficients that calc_closs_phai uses to turn that angle back into a latitude.
        /// </summary>
        private void calc_base_a(double n, out double a2, out double a4, out double a6, out double a8, out double a10) {
            a2 = 1.5 * n - 0.84375 * Math.Pow(n, 3) + 0.525390625 * Math.Pow(n, 5);
            a4 = 1.3125 * Math.Pow(n, 2) - 1.71875 * Math.Pow(n, 4);
            a6 = 1.5729166666666666 * Math.Pow(n, 3) - 3.2578125 * Math.Pow(n, 5);
            a8 = 2.142578125 * Math.Pow(n, 4);
            a10 = 3.129296875 * Math.Pow(n, 5);
        }
        /// <summary>
        /// Coefficients of the meridian arc series used by calc_curve_fromredline. The n^5 term of
        /// b6 is multiplied by 0, so only its n^3 part contributes.
        /// </summary>
        private void calc_base_b(double n, out double b0, out double b2, out double b4, out double b6, out double b8, out double b10) {
            b0 = 1.0 + Math.Pow(n, 2.0) / 4.0 + Math.Pow(n, 4.0) / 64.0;
            b2 = -(3.0 / 2.0) * (n - Math.Pow(n, 3.0) / 8.0 - Math.Pow(n, 5.0) / 64.0);
            b4 = (15.0 / 16.0) * (Math.Pow(n, 2.0) - Math.Pow(n, 4.0) / 4.0);
            b6 = -(35.0 / 48.0) * (Math.Pow(n, 3.0) - 0 * Math.Pow(n, 5.0));
            b8 = (315.0 / 512.0) * Math.Pow(n, 4.0);
            b10 = -(693.0 / 1280.0) * Math.Pow(n, 5.0);
        }
        /// <summary>
        /// Adds the a-coefficient terms in sines of 2, 4, 6, 8 and 10 times radTheta; with all
        /// coefficients 0 it returns radTheta unchanged.
        /// </summary>
        private double calc_closs_phai(double a2, double a4, double a6, double a8, double a10, double radTheta) {
            return radTheta + a2 * Math.Sin(2 * radTheta) + a4 * Math.Sin(4 * radTheta) + a6 * Math.Sin(6 * radTheta) + a8 * Math.Sin(8 * radTheta) + a10 * Math.Sin(10 * radTheta);

        }
        /// <summary>
        /// Removes the grid scale factor; for example, 9999 m on the grid gives 10000 m.
        /// </summary>
        private double calc_virtual_curve(double flat_len) {
            return flat_len / EXAMINATION_M0;
        }
        /// <summary>
        /// With f = 1/F, e' = sqrt(f(2-f))/(1-f), which simplifies to sqrt(2F-1)/(F-1).
        /// </summary>
        private double calc_second_eccentricity() {
            return Math.Sqrt(2 * EXAMINATION_F - 1) / (EXAMINATION_F - 1);
        }
        /// <summary>
        /// Latitude from the footpoint latitude with corrections in even powers of curve_y, using
        /// M1 and N1 at the footpoint. At curve_y 0 it returns radPhai1.
        /// </summary>
        private double calc_ido(double radPhai1, double M1, double N1, double curve_y, double eta_square) {
            double a = Math.Tan(radPhai1);
            double b = Math.Pow(a, 2);
            double c = Math.Pow(curve_y, 2);
            return radPhai1 - a / (2 * M1 * N1) * c + a / (24 * M1 * Math.Pow(N1, 3)) * (5 + 3 * b + eta_square - 9 * eta_square * b - 4 * Math.Pow(eta_square, 2)) * Math.Pow(c, 2) - a / (720 * M1 * Math.Pow(N1, 5)) * (61 + 90 * b + 45 * Math.Pow(b, 2)) * Math.Pow(c, 3);
        }
        /// <summary>
        /// Longitude as the origin longitude plus odd powers of curve_y. At curve_y 0 it equals
        /// radLambda0.
        /// </summary>
        private double calc_keido(double radLambda0, double radPhai1, double N1, double curve_y, double eta_square) {
            double a = Math.Cos(radPhai1);
            double b = Math.Pow(Math.Tan(radPhai1), 2);
            return radLambda0 + 1 / (N1 * a) * curve_y - (1 + 2 * b + eta_square) / (6 * Math.Pow(N1, 3) * a) * Math.Pow(curve_y, 3) + (5 + 28 * b + 24 * Math.Pow(b, 2)) / (120 * Math.Pow(N1, 5) * a) * Math.Pow(curve_y, 5);
        }
        /// <summary>
        /// Convergence from grid values in radians, negated in the same way as calc_north_bybl.
        /// </summary>
        private double calc_north_byxy(double radPhai1, double N1, double curve_y, double eta_square) {
            double a = Math.Tan(radPhai1);
            double b = Math.Pow(a, 2);
            return -(a / N1 * curve_y - a / (3 * Math.Pow(N1, 3)) * (1 + b - eta_square) * Math.Pow(curve_y, 3) + a / (15 * Math.Pow(N1, 5)) * (1 + b) * (2 + 3 * b) * Math.Pow(curve_y, 5));

        }
        /// <summary>
        /// Scale factor at distance y from the origin meridian: EXAMINATION_M0 at y = 0, growing
        /// with y squared and y to the fourth.
        /// </summary>
        private double calc_syuku(double y, double M1, double N1) {
            return EXAMINATION_M0 * (1 + Math.Pow(y, 2) / (2 * M1 * N1 * Math.Pow(EXAMINATION_M0, 2)) + Math.Pow(y, 4) / (24 * Math.Pow(M1, 2) * Math.Pow(N1, 2) * Math.Pow(EXAMINATION_M0, 4)));
        }
        #endregion
    }
}
