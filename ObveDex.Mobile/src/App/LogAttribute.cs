/*
 * Turns integer codes from job data into the display strings written to logs. Each Get method
 * indexes one static string array directly, so a code outside that array's range throws
 * IndexOutOfRangeException. GetPointType and GetTsuikaiTkType first remap their codes to array
 * positions, and neither can throw. The arrays are static and shared by every instance, while the
 * lookup methods are instance methods.
 */
using System;

namespace ObveDex.Mobile.App
{
    internal class LogAttribute
    {
        // ジョブ形式　0 = TSForm, 1 = 一般作業
        internal static string[] m_jobTypeText
            = new string[] { "TSFormControl", "General" };
        /// <summary>
        /// Valid codes are 0 and 1, and the array position equals the code.
        /// </summary>
        internal string GetJobType(int jobNo)
        {
            return m_jobTypeText[jobNo];
        }

        // ポイント種
        internal static string[] _m_pointTypeText
            = new String[] { "未定義", "基準点", "水準点", "主要点", "IP点", "中間点", "観測点", "測設点(観測)", "計算点" };
        /// <summary>
        /// Point-type codes are single bit values, so they are mapped onto consecutive array
        /// positions before the lookup.
        /// </summary>
        internal string GetPointType(int pointType)
        {
            // 定義が違うので変換しておく
            int index = 0;
            // Example: 16 gives position 5 and 64 gives 7; 128 and 256 both give 8. Zero, negative
            // codes and any other value, including combined bits such as 3, stay at position 0.
            switch (pointType)
            {
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 4: index = 3; break;
                case 8: index = 4; break;
                case 16: index = 5; break;
                case 32: index = 6; break;
                case 64: index = 7; break;
                case 128:
                case 256: index = 8; break;
                default: break;
            }
            // index is always between 0 and 8, matching the nine entries, so this lookup cannot go
            // out of range.
            return _m_pointTypeText[index];
        }

        // 取込形式
        internal static string[] m_importFormatText
            = new string[] { "ACD", "SCD", "CCD", "SRD" };
        /// <summary>
        /// Codes 0 to 3 are valid; any other value throws rather than returning a default.
        /// </summary>
        internal string GetImportFormat(int importFormatNo)
        {
            return m_importFormatText[importFormatNo];
        }

        // 出力形式
        internal static string[] m_exportFormatText
            = new string[] { "APA座標", "APA距離角度", "CSV座標", "SIMA座標", "SIMA横断(観測)", "SIMA横断(成果)", "SIMA路線" };
        /// <summary>
        /// Codes 0 to 6 are valid, with no remapping.
        /// </summary>
        internal string GetExportFormat(int exportFormatNo)
        {
            return m_exportFormatText[exportFormatNo];
        }

        // 天気
        internal static string[] m_weatherText
            = new string[] { "Undefined", "Fine", "Cloudy", "Rain", "Snow" };
        /// <summary>
        /// Code 0 maps to Undefined and codes 1 to 4 to weather names; 5 or more throws.
        /// </summary>
        internal string GetWeatherType(int weatherNo)
        {
            return m_weatherText[weatherNo];
        }

        // 風力
        internal static string[] m_windForceText
            = new string[] { "Undefined", "Windless", "Soft", "Gentle", "Gale", "Strong" };
        /// <summary>
        /// Codes 0 to 5 are valid, with 0 meaning Undefined as in the weather table.
        /// </summary>
        internal string GetWindForceType(int windForceNo)
        {
            return m_windForceText[windForceNo];
        }

        // 観測モード
        internal static string[] m_iPModeText
            = new string[] { "XSEC", "OTH" };
        /// <summary>
        /// Two entries, so only codes 0 and 1 are valid. The same holds for the direction, observe,
        /// remote, coordinate-setting, cross-section, stakeout, corner-curve, base-line, offset,
        /// angle and station-setup lookups below.
        /// </summary>
        internal string GetIPModeType(int iPModeNo)
        {
            return m_iPModeText[iPModeNo];
        }

        // Measuring point type 0:Regular 1:Control 2:Turning point
        internal static string[] m_MPTTypeText
            = new string[] { "REG", "CNT" , "TP" , "CTR"};
        /// <summary>
        /// The array holds four entries, so code 3 is also accepted and yields CTR.
        /// </summary>
        internal string GetMPTType(int PointTypeNo)
        {
            return m_MPTTypeText[PointTypeNo];
        }

        // 道路横断点方向
        internal static string[] m_directionTypeText
            = new string[] { "RGT", "LFT" };
        internal string GetDirectionType(int DirectionTypeNo)
        {
            return m_directionTypeText[DirectionTypeNo];
        }

        // サンプリング観測種類
        internal static string[] m_observeTypeText
            = new string[] { "SGL", "CNT" };
        internal string GetObserveType(int observeTypeNo)
        {
            return m_observeTypeText[observeTypeNo];
        }

        // 公共・都市建造物のトレースリモート方法
        internal static string[] m_remoteTypeText
            = new string[] { "RAD", "CNT" };
        internal string GetRemoteType(int remoteTypeNo)
        {
            return m_remoteTypeText[remoteTypeNo];
        }

        // 座標系パラメタ取得方法
        internal static string[] m_coordSettingTypeText
            = new string[] { "COD", "MSR" };
        internal string GetCoordSettingType(int coordSettingTypeNo)
        {
            return m_coordSettingTypeText[coordSettingTypeNo];
        }

        // 平曲線パラメタ
        internal static string[] m_curvePrmTypeText
            = new string[] { "SEP-RD", "EP-DIR", "RD-DIR", "RD-ACL" };
        /// <summary>
        /// Codes 0 to 3 select among the four curve parameter names.
        /// </summary>
        internal string GetCurvePrmType(int curvePrmTypeNo)
        {
            return m_curvePrmTypeText[curvePrmTypeNo];
        }

        // 横断ラインの指定方法
        internal static string[] m_xSectionTypeText
            = new string[] { "MNG", "USR" };
        internal string GetXSectionType(int xSectionTypeNo)
        {
            return m_xSectionTypeText[xSectionTypeNo];
        }

        // 出来形作業種
        internal static string[] m_formCtrlWorkerType
            = new String[] { "出来形観測-現場代理人", "出来形観測-品質保証人", "出来形点検-監督職員", "出来形点検-検査職員", "出来形観測-任意断面" };
        /// <summary>
        /// Codes 0 to 4 are valid, and the position equals the worker-type code.
        /// </summary>
        internal string GetWorkerType(int workerType)
        {
            return m_formCtrlWorkerType[workerType];
        }

        // 出来形管理観測データ形式
        internal static string[] m_formCtrlTypeText
            = new string[] { "HI", "WD", "SL" };
        /// <summary>
        /// Three entries, so codes 0 to 2 are valid, as for the cut-off line lookup below.
        /// </summary>
        internal string GetFormCtrlType(int formCtrlTypeNo)
        {
            return m_formCtrlTypeText[formCtrlTypeNo];
        }

        // 杭打アウトタイプ
        internal static string[] m_stakeoutTypeText
            = new string[] { "PNT", "LST" };
        internal string GetStakeoutType(int stakeoutTypeNo)
        {
            return m_stakeoutTypeText[stakeoutTypeNo];
        }

        // 偏角法離隔距離計算
        internal static string[] m_cornerCutOffLineTypeText
            = new string[] { "CNL", "VTL", "TPL" };
        internal string GetCornerCutOffLineType(int cornerCutOffLineTypeNo)
        {
            return m_cornerCutOffLineTypeText[cornerCutOffLineTypeNo];
        }

        // 偏角法離隔距離計算
        internal static string[] m_cornerCutOffCurveTypeText
            = new string[] { "CNL", "ACR" };
        internal string GetCornerCutOffCurveType(int cornerCutOffCurveTypeNo)
        {
            return m_cornerCutOffCurveTypeText[cornerCutOffCurveTypeNo];
        }

        // 基線定義
        internal static string[] m_defLineTypeText
            = new string[] { "PTPT", "PTA" };
        internal string GetDefLineType(int defLineTypeNo)
        {
            return m_defLineTypeText[defLineTypeNo];
        }

        // オフセット算出方法
        internal static string[] m_offsetCalcTypeText
            = new string[] { "ATH", "CTA" };
        internal string GetOffsetCalcType(int offsetCalcTypeNo)
        {
            return m_offsetCalcTypeText[offsetCalcTypeNo];
        }

        // 角度点にして作る時の作り方
        internal static string[] m_angleCalcTypeText
            = new string[] { "HA", "dHA" };
        internal string GetAngleCalcType(int angleCalcTypeNo)
        {
            return m_angleCalcTypeText[angleCalcTypeNo];
        }

        //  STヒモ付方法
        internal static string[] m_stationSetupTypeText
            = new string[] { "COD", "ANG" };
        internal string GetStationSetupType(int stationSetupTypeNo)
        {
            return m_stationSetupTypeText[stationSetupTypeNo];
        }

        // 高さ/編心距離の測定の選択タイプ
        internal static string[] m_BenchMarkTypeText
            = new string[] { "HEIGHT", "INSTHEIGHT" };
        /// <summary>
        /// Codes 0 and 1 are valid: 0 selects HEIGHT and 1 selects INSTHEIGHT.
        /// </summary>
        internal string GetBenchMarkType(int BenchMarkTypeNo)
        {
            return m_BenchMarkTypeText[BenchMarkTypeNo];
        }


        // TK形状　0:多角形状　1:境界　2:放射
        internal static string[] m_TsuikaiTkTypeText
            = new string[] { "多角", "境界", "放射" };
        /// <summary>
        /// Unlike most lookups here, this one cannot throw. 0 and 1 keep their positions, and every
        /// other value, negative ones included, selects position 2; for example, 5 gives position
        /// 2.
        /// </summary>
        internal string GetTsuikaiTkType(int TkType)
        {
            int _index = 0;
            switch (TkType)
            {

                case 1: _index = 1; break;
                case 0: _index = 0; break;
                default: _index = 2; break;
            }
            return m_TsuikaiTkTypeText[_index];
        }

        // 追加法入力タイプ
        internal static string[] m_TsuikaiInputText
            = new string[] { "観測データ", "手入力データ" };
        /// <summary>
        /// Codes 0 and 1 are valid, as for the face, retry and back-sight lookups below; the
        /// point-type lookup accepts 0 to 2.
        /// </summary>
        internal string GetTsuikaiInputtype(int InputType)
        {
            return m_TsuikaiInputText[InputType];
        }

        // P1P2判別
        internal static string[] m_TsuikaiFaceText
            = new string[] { "反側", "正側" };
        internal string GetTsuikaiFaceType(int FaceType)
        {
            return m_TsuikaiFaceText[FaceType];
        }

        // 追加法ポイントタイプ
        internal static string[] m_TsuikaiPointType
            = new string[] { "一般", "偏心", "検測" };
        internal string GetTsuikaiPointType(int PointType)
        {
            return m_TsuikaiPointType[PointType];
        }

        // 追加法観測タイプ
        internal static string[] m_TsuikaiRetrytype
            = new string[] { "通常観測", "再測" };
        internal string GetRetrytype(int RetryType)
        {
            return m_TsuikaiRetrytype[RetryType];
        }

        // 追加法後視点タイプ
        internal static string[] m_TsuikaiBackSightType
            = new string[] { "後視点以外", "後視点" };
        internal string GetBackSightInfo(int BackSightType)
        {
            return m_TsuikaiBackSightType[BackSightType];
        }


        // 単位書式の距離単位設定
        internal static string[] m_DistanceUnitType
            = new string[] { "Metres", "Feet INTL", "Feet US" };
        /// <summary>
        /// Codes 0 to 2 are valid, one per distance unit.
        /// </summary>
        internal string DistanceUnitType(int DistanceUnit)
        {
            return m_DistanceUnitType[DistanceUnit];
        }

        // 単位書式の角度設定
        internal static string[] m_AngleUnitType
            = new string[] { "DDDMMSS", "DDDMMSS", "Gons", "Mils 6400", "DDDMMSS" };
        /// <summary>
        /// Five entries cover codes 0 to 4. Codes 0, 1 and 4 all return the same text, so the
        /// result alone cannot tell them apart.
        /// </summary>
        internal string AngleUnitType(int AngleUnit)
        {
            return m_AngleUnitType[AngleUnit];
        }

        // 単位書式の方位角設定
        internal static string[] m_Azimuth0Type
            = new string[] { "North", "South" };
        /// <summary>
        /// Codes 0 and 1 are valid; likewise for the coordinate order, horizontal angle and
        /// dimension lookups below.
        /// </summary>
        internal string Azimuth0Type(int Azimuth0)
        {
            return m_Azimuth0Type[Azimuth0];
        }

        // 単位書式の極角設定
        internal static string[] m_VA0Type
            = new string[] { "Zenith", "Horizontal", "Compass" };
        /// <summary>
        /// Codes 0 to 2 are valid.
        /// </summary>
        internal string VA0Type(int VA0)
        {
            return m_VA0Type[VA0];
        }

        // 単位書式の座標順序設定
        internal static string[] m_CoorOrderType
            = new string[] { "NEZ", "ENZ" };
        internal string CoorOrderType(int CoorOrder)
        {
            return m_CoorOrderType[CoorOrder];
        }

        // 単位書式の方向角設定
        internal static string[] m_HA0Type
            = new string[] { "Azimuth", "HA zero to BS" };
        internal string HA0Type(int HA0)
        {
            return m_HA0Type[HA0];
        }

        // 単位書式の次元設定
        internal static string[] m_Dimention
            = new string[] { "2D", "3D" };
        internal string Dimention(int dimention)
        {
            return m_Dimention[dimention];
        }

        // 科根　分割方法
        internal static string[] m_DivisionWay
            = new string[] { "DN","DP"};
        /// <summary>
        /// Codes 0 and 1 are valid.
        /// </summary>
        internal string GetDivitionWay(int divitionWayNo)
        {
            return m_DivisionWay[divitionWayNo];
        }
    }

}
