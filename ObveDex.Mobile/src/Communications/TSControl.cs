/*
 * Defines the model-ID scheme, the protocol and state enums and the data structs that the
 * total-station control exposes, and routes every operation either to one shared data-recorder
 * object or to the instance's SensorDataTS. A model ID packs a brand, a series and a machine into
 * three bytes, and ModelInfo.GetInfo maps it to a TInstInformation whose Protocol decides the
 * route. SetTotalStationID sets the static IsDataRecorderMode flag, and each forwarding member and
 * event handler checks it at the moment it runs. The data-recorder object, the cached model ID,
 * the protocol, the mode flag and the tracking-start flag are static, so all instances share them.
 * The constructor wires SensorData events for two protocols and then calls
 * InitializeTSObjectEvent, which replaces the shared data-recorder object; SetTotalStationID must
 * follow, because only it sets the mode flag.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// TSControlクラス
    /// </summary>
    /// <remarks>※モータードライブ(MotorDrive)に関する設定(各メソッド、各プロパティ)は取扱説明書を参照してください</remarks>
    public partial class TSControl : BaseControl, ITSControl
    {
        #region 離散値

        //----型番の構成要素-----------------
        /// <summary>ブランド部分のマスク</summary>
        public const int BRAND_MASK = 0xFF0000;
        /// <summary>シリーズ部分のマスク</summary>
        public const int SERIES_MASK = 0x00FF00;
        /// <summary>機種部分のマスク</summary>
        public const int MACHINE_MASK = 0x0000FF;

        /// <summary>
        /// Each BR_* value is a brand number shifted into the top byte that BRAND_MASK selects.
        /// BR_BELLERIO (0x010000) is brand 1 and BR_BRIMETOMOCK (0x080000) is brand 8. Masking any
        /// TotalStationID member with BRAND_MASK yields one of these values, or 0 for UNKNOWN.
        /// </summary>
        public const int BR_BELLERIO = 0x010000;
        public const int BR_DORTATOR = 0x020000;
        public const int BR_SELVATRO = 0x030000;
        public const int BR_LEICA = 0x040000;
        public const int BR_PENTAX = 0x050000;
        public const int BR_BRIMETO = 0x060000;
        public const int BR_BRIMETOSSERIES = 0x070000;
        public const int BR_BRIMETOMOCK = 0x080000;

        /// <summary>
        /// The NT_* series values occupy the middle byte that SERIES_MASK selects and are combined
        /// only with BR_BELLERIO. NT_GF400 (0x0100) is series 1 and NT_OTHER (0x0600) is series 6.
        /// </summary>
        public const int NT_GF400 = 0x0100;
        public const int NT_NST = 0x0200;
        public const int NT_NIVO = 0x0300;
        public const int NT_NPLP = 0x0400;
        public const int NT_VENUS = 0x0500;
        public const int NT_OTHER = 0x0600;

        /// <summary>
        /// These Dortator series share numeric values with the Bellerio, Selvatro, Leica and Pentax
        /// series. The brand byte is what tells them apart.
        /// </summary>
        public const int SO_SET20 = 0x0100;
        /// <summary>
        /// As a worked case, SERIES_MASK applied to SO_SET230R (0x020201) and to NT_NSTC1R
        /// (0x010202) gives 0x0200 for both. A series comparison therefore only identifies a model
        /// after the brand byte has been compared as well.
        /// </summary>
        public const int SO_SET30R = 0x0200;

        /// <summary>
        /// The TO_* series are combined with BR_SELVATRO. For example, TO_GPT3003W = 0x030000 |
        /// 0x0100 | 0x01 = 0x030101.
        /// </summary>
        public const int TO_GPT3000 = 0x0100;
        public const int TO_APLA1 = 0x0200;

        /// <summary>
        /// The LE_* series are combined with BR_LEICA. For example, LE_TCR407 = 0x040000 | 0x0100 |
        /// 0x02 = 0x040102.
        /// </summary>
        public const int LE_TPS400 = 0x0100;
        public const int LE_GeoCOM = 0x0200;

        /// <summary>
        /// The PE_* values are four series under BR_PENTAX. In the enum below, PE_NORMSR and
        /// PE_SPMSR appear only with the MODEL_ETC machine byte.
        /// </summary>
        public const int PE_R300 = 0x0100;
        public const int PE_V200 = 0x0200;
        public const int PE_NORMSR = 0x0300;
        public const int PE_SPMSR = 0x0400;

        /// <summary>その他の機種</summary>
        public const int MODEL_ETC = 0xFF;

        /// <summary>型番定義</summary>
        public enum TotalStationID
        {
            /// <summary>
            /// Every mask gives 0 for UNKNOWN. InitializeTSObjectEvent resets the cached ID to this
            /// value, so the next SetTotalStationID call with any real ID passes its change check.
            /// </summary>
            UNKNOWN = 0,

            /// <summary>
            /// Each ID is brand | series | machine. For example, NT_GF405 = 0x010000 | 0x0100 |
            /// 0x02 = 0x010102. From that value, BRAND_MASK gives 0x010000, SERIES_MASK gives
            /// 0x0100 and MACHINE_MASK gives 0x02. Within each series, the numbered machines count
            /// up from 0x01.
            /// </summary>
            NT_GF402 = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_GF400 | 0x01,
            NT_GF405 = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_GF400 | 0x02,
            NT_GF402N = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_GF400 | 0x03,
            NT_GF405N = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_GF400 | 0x04,

            NT_NST305CR = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_NST | 0x01,
            NT_NSTC1R = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_NST | 0x02,

            NT_NIVO5SC = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_NIVO | 0x01,

            /// <summary>
            /// Catch-all IDs use MODEL_ETC (0xFF) as the machine byte. For example, NT_ETCN =
            /// 0x010000 | 0x0400 | 0xFF = 0x0104FF. The numbered machines in this enum use only
            /// 0x01 to 0x04, so 0xFF cannot match one of them.
            /// </summary>
            NT_ETCN = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_NPLP | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,
            NT_ETCV = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_VENUS | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,
            NT_ETC = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO | ObveDex.Mobile.Communications.TSControl.NT_OTHER | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            SO_SET220 = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET20 | 0x01,
            SO_SET320 = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET20 | 0x02,
            SO_SET520 = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET20 | 0x03,
            SO_SET620 = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET20 | 0x04,
            SO_SET230R = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET30R | 0x01,
            SO_SET330R = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET30R | 0x02,
            SO_SET530R = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET30R | 0x03,
            SO_SET630R = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.SO_SET30R | 0x04,
            /// <summary>
            /// SO_ETC has no series bits: 0x020000 | 0xFF = 0x0200FF, so SERIES_MASK gives 0 for
            /// it, whereas SO_SET220 (0x020101) gives 0x0100. TO_ETC and LE_ETC have the same form.
            /// </summary>
            SO_ETC = ObveDex.Mobile.Communications.TSControl.BR_DORTATOR | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            TO_GPT3003W = ObveDex.Mobile.Communications.TSControl.BR_SELVATRO | ObveDex.Mobile.Communications.TSControl.TO_GPT3000 | 0x01,
            TO_GPT3005W = ObveDex.Mobile.Communications.TSControl.BR_SELVATRO | ObveDex.Mobile.Communications.TSControl.TO_GPT3000 | 0x02,
            TO_GPT3007W = ObveDex.Mobile.Communications.TSControl.BR_SELVATRO | ObveDex.Mobile.Communications.TSControl.TO_GPT3000 | 0x03,
            TO_ETC = ObveDex.Mobile.Communications.TSControl.BR_SELVATRO | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>
            /// TO_ETCLA1 = 0x030000 | 0x0200 | 0xFF = 0x0302FF. It is a catch-all inside the
            /// TO_APLA1 series and differs from the brand-wide TO_ETC (0x0300FF) only in the series
            /// byte.
            /// </summary>
            TO_ETCLA1 = ObveDex.Mobile.Communications.TSControl.BR_SELVATRO | ObveDex.Mobile.Communications.TSControl.TO_APLA1 | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            LE_TCR405 = ObveDex.Mobile.Communications.TSControl.BR_LEICA | ObveDex.Mobile.Communications.TSControl.LE_TPS400 | 0x01,
            LE_TCR407 = ObveDex.Mobile.Communications.TSControl.BR_LEICA | ObveDex.Mobile.Communications.TSControl.LE_TPS400 | 0x02,
            LE_ETC = ObveDex.Mobile.Communications.TSControl.BR_LEICA | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>
            /// LE_ETCGC = 0x0402FF is the catch-all of the LE_GeoCOM series, which keeps it apart
            /// from the brand-wide LE_ETC (0x0400FF).
            /// </summary>
            LE_ETCGC = ObveDex.Mobile.Communications.TSControl.BR_LEICA | ObveDex.Mobile.Communications.TSControl.LE_GeoCOM | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            PE_R330N = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_R300 | 0x01,
            PE_R350N = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_R300 | 0x02,
            PE_R360N = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_R300 | 0x03,

            PE_V260NC = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_V200 | 0x01,
            PE_V270C = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_V200 | 0x02,
            PE_V271C = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_V200 | 0x03,

            /// <summary>
            /// PE_ETCN = 0x0503FF and PE_ETCSP = 0x0504FF. The PE_NORMSR and PE_SPMSR series
            /// contain only these catch-all members.
            /// </summary>
            PE_ETCN = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_NORMSR | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,
            PE_ETCSP = ObveDex.Mobile.Communications.TSControl.BR_PENTAX | ObveDex.Mobile.Communications.TSControl.PE_SPMSR | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>
            /// The Brimeto, Brimeto S-series and mock brands carry no series, so each has a single
            /// catch-all ID with a series byte of zero.
            /// </summary>
            TR_ETC = ObveDex.Mobile.Communications.TSControl.BR_BRIMETO | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>
            /// TR_ETC is 0x0600FF and TRSSERIES_ETC is 0x0700FF, so only BRAND_MASK tells these two
            /// IDs apart.
            /// </summary>
            TRSSERIES_ETC = ObveDex.Mobile.Communications.TSControl.BR_BRIMETOSSERIES | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>
            /// TR_MOCK = 0x0800FF. SetTotalStationID routes it through SensorData rather than the
            /// data-recorder link, the same as the real Brimeto IDs.
            /// </summary>
            TR_MOCK = ObveDex.Mobile.Communications.TSControl.BR_BRIMETOMOCK | ObveDex.Mobile.Communications.TSControl.MODEL_ETC,

            /// <summary>The Bellerio brand byte alone, compared with an ID masked by BRAND_MASK.</summary>
            Bellerio_Nivo = ObveDex.Mobile.Communications.TSControl.BR_BELLERIO
        }
        /// <summary>プロトコル種別定義</summary>
        public enum TSProtocolType
        {
            /// <summary>
            /// Unknown is -1 so that the default enum value (0) means BellerioDR rather than
            /// "unknown". In the constructor, Unknown returns before any event wiring takes place.
            /// </summary>
            Unknown = -1,
            /// <summary>
            /// Only BellerioDR has an explicit value, and the rest count up from 0. Inserting or
            /// reordering members renumbers every later protocol.
            /// </summary>
            BellerioDR = 0,
            /// <summary>
            /// Counting on from BellerioDR (0), Selvatro is 1, Selvatro2 is 2, Dortator is 3, Leica
            /// is 4, Leica2 is 5, Pentax is 6 and Pentax2 is 7.
            /// </summary>
            Selvatro,
            Selvatro2,
            Dortator,
            Leica,
            Leica2,
            Pentax,
            Pentax2,
            /// <summary>
            /// Brimeto, BrimetoSSeries and BrimetoMock are the protocols that SetTotalStationID
            /// treats as non-data-recorder. Every other protocol sets IsDataRecorderMode to true.
            /// </summary>
            Brimeto,
            BrimetoSSeries,
            BrimetoMock,
            /// <summary>
            /// With the implicit numbering, Brimeto is 8, BrimetoSSeries is 9, BrimetoMock is 10,
            /// SMARTLINK is 11 and STRINET is 12. SMARTLINK and STRINET are not among the cases in
            /// SetTotalStationID, so models with these protocols run in data-recorder mode.
            /// </summary>
            SMARTLINK,
            STRINET
        }

        /// <summary>強制的にEDM測距を終了させるためのEventBit</summary>
        [System.FlagsAttribute]
        public enum NTEventBit
        {
            //----EDM-----------------
            /// <summary>測距データ受信</summary>
            EdmDataReceived = 0x0001,
            /// <summary>測距開始</summary>
            EdmMsrStarted = 0x0002,
            /// <summary>測距終了</summary>
            EdmMsrStopped = 0x0004,
            /// <summary>測距キャンセル</summary>
            EdmMsrReset = 0x040000,
            /// <summary>EDM全部</summary>
            EdmAny = (EdmDataReceived | EdmMsrStarted | EdmMsrStopped | EdmMsrReset),
            //----Angle-----------------
            /// <summary>角度データ更新</summary>
            AngleChanged = 0x0008,
            /// <summary>角度回転中</summary>
            AngleMoving = 0x0010,
            /// <summary>角度停止</summary>
            AngleStabled = 0x0020,
            /// <summary>水平角オフセット変更</summary>
            HAngleOffsetChanged = 0x080000,
            /// <summary>角度計測全部</summary>
            AngleAny = (AngleChanged | AngleMoving | AngleStabled | HAngleOffsetChanged),
            //----Tilt-----------------
            /// <summary>レベル範囲外</summary>
            TiltOverRange = 0x0040,
            /// <summary>レベル範囲内</summary>
            TiltOnRange = 0x0080,
            /// <summary>傾斜補正表示データ更新</summary>
            TiltChanged = 0x0100,
            /// <summary>傾斜補正表示データ振動中</summary>
            TiltMoving = 0x0200,
            /// <summary>傾斜補正表示データ停止</summary>
            TiltStabled = 0x0400,
            /// <summary>チルト計測全部</summary>
            TiltAny = (TiltOverRange | TiltOnRange | TiltChanged | TiltMoving | TiltStabled),
            //----CORR-----------------
            /// <summary>補正条件変更</summary>
            CORR_Changed = 0x0800,
            //----Hardware Switch-----------------
            /// <summary>F2背面照明</summary>
            F2BacklightChanged = 0x1000,
            /// <summary>レチクル照明</summary>
            ReticleChanged = 0x2000,
            /// <summary>ルミガイド輝度</summary>
            LumiguideChanged = 0x4000,
            /// <summary>レーザーポインタ明るさ</summary>
            LaserPointerChanged = 0x8000,
            /// <summary>レーザ求心</summary>
            LaserPlummetChanged = 0x010000,
            /// <summary>ハードスイッチ全部</summary>
            HswAny = (F2BacklightChanged | ReticleChanged | LumiguideChanged | LaserPointerChanged | LaserPlummetChanged),

            //----Battery-----------------
            /// <summary>バッテリー情報変更</summary>
            BatteryChanged = 0x020000
        }
        /// <summary>角度測定状態</summary>
        public enum AngleStatus
        {
            /// <summary>停止</summary>
            MSR_STABLE = 0,
            /// <summary>回転中</summary>
            MSR_MOVING,
            /// <summary>角度取得済み(停止)</summary>
            ANGLE_OK = MSR_STABLE,
            /// <summary>状態を返さない機器の角度(停止として扱う)</summary>
            COORD0 = MSR_STABLE,
            /// <summary>
            /// Stabled (0) and Moving (1) reuse the values of MSR_STABLE and MSR_MOVING, as
            /// ANGLE_OK and COORD0 do. A switch over AngleStatus can therefore list only one name
            /// per value, or it will not compile.
            /// </summary>
            Stabled = MSR_STABLE,
            Moving = MSR_MOVING
        }
        /// <summary>対物鏡位置状態</summary>
        public enum AngleFace
        {
            /// <summary>正位置</summary>
            ANGLE_FACE1 = 0,
            /// <summary>反転位置</summary>
            ANGLE_FACE2
        }

        /// <summary>測距状態</summary>
        public struct TMeasureDistStatus
        {
            /// <summary>測距状態
            /// </summary>
            public TSControl.MeasuringType Measuring;
            /// <summary>測距データの送受信状態
            /// </summary>
            public TSControl.DistDataType DistData;
            /// <summary>現在の測距モード
            /// </summary>
            public TSControl.MsrMode DistCurrentMsrMode;
            /// <summary>現在の測距ターゲット
            /// </summary>
            public TSControl.MsrTarget DistCurrentTarget;
        }
        /// <summary>測距状態</summary>
        public enum MeasuringType
        {
            /// <summary>待機</summary>
            OFF,
            /// <summary>測距中</summary>
            ON,
            /// <summary>オートフォーカス中</summary>
            OnFocus,
            /// <summary>測距中(ON)</summary>
            MEASURING = ON,
            /// <summary>待機(OFF)</summary>
            STOP = OFF,
            /// <summary>
            /// Idle, STOP and OFF are all 0, MEASURING and ON are both 1, and OnFocus is 2.
            /// </summary>
            Idle = OFF
        }
        /// <summary>測距値有無状態</summary>
        public enum DistDataType
        {
            /// <summary>測距値なし</summary>
            DIST_NONE,
            /// <summary>測距値有り</summary>
            DIST_EXIST,
            /// <summary>測距値有り(DIST_EXIST)</summary>
            HAVE = DIST_EXIST,
            /// <summary>測距値なし(DIST_NONE)</summary>
            UNKNOWN = DIST_NONE
        }
        /// <summary>測距モード</summary>
        /// <remarks>
        /// <para>機種毎に対応可能なモードは異なります。</para>
        /// <include file='TSControl.doc.xml' path='doc/TSControl/SelectableMsrMode/target[@name="DESC"]/remarks'/>
        /// </remarks> 
        public enum MsrMode
        {
            /// <summary>精密測距</summary>
            MSR_ACCURATE = 1,
            /// <summary>標準測距</summary>
            MSR_NORMAL,
            /// <summary>追従測距</summary>
            MSR_TRACKING,
            /// <summary>オートフォーカス測距</summary>
            MSR_AUTOFOCUS,
            /// <summary>標準測距(MSR_NORMAL)</summary>
            STANDORD = MSR_NORMAL
        }
        /// <summary>測距ターゲット</summary>
        public enum MsrTarget
        {
            /// <summary>プリズムターゲット</summary>
            TARGET_PR = 0,
            /// <summary>ノンプリズムターゲット</summary>
            TARGET_DR,
            /// <summary>反射フィルムターゲット</summary>
            TARGET_RS,
            /// <summary>ガラス(キューブプリズム)ターゲット</summary>
            CUBE_GLASS = TARGET_PR,
            /// <summary>プリズムなし(ノンプリズム)</summary>
            P_OFF = TARGET_DR
        }
        /// <summary>モードパターン</summary>
        /// <remarks>
        /// <para>機種毎にモードパターンは異なります</para>
        /// <para>NPL：NPL光波3機種</para>
        /// <para>Venus：Venus光波2機種</para>
        /// <para>DRPlus：DR Plus機種</para>
        /// <para>Other：他社機種</para>
        /// </remarks>
        public enum EDMType
        {
            /// <summary>NPL光波</summary>
            NPL = 0,
            /// <summary>Venus光波</summary>
            Venus,
            /// <summary>DR Plus</summary>
            DRPlus,
            /// <summary>その他</summary>
            Other = -1
        }

        /// <summary>傾斜センサタイプ</summary>
        public enum TiltSensorType
        {
            /// <summary>非搭載</summary>
            None,
            /// <summary>搭載1軸</summary>
            Axis1,
            /// <summary>搭載2軸</summary>
            Axis2
        }
        /// <summary>傾斜データ構造体</summary>
        public struct TMeasureTiltData
        {
            /// <summary>X傾斜角度値</summary>
            public Mobile.Common.Angle X;
            /// <summary>Y傾斜角度値</summary>
            public Mobile.Common.Angle Y;
        }
        /// <summary>傾斜補正状態</summary>
        public enum TiltCorrStatus
        {
            /// <summary>設定値以内</summary>
            TILT_ONRANGE = 0,
            /// <summary>設定値範囲外</summary>
            TILT_OVERRANGE,
            /// <summary>設定値以内(TILT_ONRANGE)</summary>
            TILT_OK = TILT_ONRANGE,
        }

        //----------------------
        // 自動補正
        //----------------------
        /// <summary>傾斜補正有無</summary>
        public enum CorrectionTiltValue
        {
            /// <summary>
            /// OFF, TCR_SINGLE and TCR_DUAL are 0, 1 and 2. Every later member is an alias that
            /// reuses one of these three values.
            /// </summary>
            OFF,
            TCR_SINGLE,
            TCR_DUAL,
            /// <summary>傾斜補正あり: the instruments that only switch it on or off compensate both axes.</summary>
            ON = TCR_DUAL,
            /// <summary>
            /// Auto, ON and TCR_DUAL all equal 2, so code that receives a CorrectionTilt value
            /// cannot tell which of these names produced it.
            /// </summary>
            Auto = TCR_DUAL,
            /// <summary>1軸のみの補正</summary>
            Mix = TCR_SINGLE,
            /// <summary>補正なし</summary>
            None = OFF
        }
        /// <summary>スイッチ状態</summary>
        public enum CorrectionValue
        {
            /// <summary>無</summary>
            OFF,
            /// <summary>有</summary>
            ON
        }
        /// <summary>スイッチ状態</summary>
        public enum HardwareSwitch
        {
            /// <summary>OFF</summary>
            OFF,
            /// <summary>ON</summary>
            ON
        }
        /// <summary>Reticleスイッチ状態</summary>
        public enum ReticleSwitch
        {
            /// <summary>
            /// OFF through ON3 are 0 to 3. The Reticle property casts SensorData's integer level
            /// straight to this enum and back, so level n corresponds to the member whose value is
            /// n; for example, level 2 is ON2.
            /// </summary>
            OFF,
            ON1,
            ON2,
            ON3
        }
        /// <summary>ルミガイドスイッチ状態</summary>
        public enum LumiguideSwitch
        {
            /// <summary>
            /// The values run from OFF (0) to ON_SLOW (4), with ON_SLOW declared last. Outside
            /// data-recorder mode, Lumiguide returns OFF and drops any value that is set.
            /// </summary>
            OFF,
            ON_NORMAL,
            ON_FAST,
            ON_VERYFAST,
            ON_SLOW
        }
        /// <summary>Trackingスイッチ状態</summary>
        public enum TracklightSwitch
        {
            /// <summary>
            /// OFF is 0, LOW is 1 and HIGH is 2. The Tracklight property converts SensorData's
            /// integer state by plain casts in both directions, so a state of 1 reads as LOW, which
            /// is also named Anti.
            /// </summary>
            OFF,
            LOW,
            HIGH,
            /// <summary>点灯(HIGH)</summary>
            ON = HIGH,
            /// <summary>点滅(LOW)</summary>
            Anti = LOW
        }
        /// <summary>求心レーザスイッチ状態</summary>
        public enum LaserPlummetSwitch
        {
            /// <summary>
            /// OFF through ON4 are 0 to 4, and Off is a second name for 0.
            /// </summary>
            OFF,
            ON1,
            ON2,
            ON3,
            ON4,
            Off = OFF
        }
        /// <summary>EDM[パワーセーブ設定</summary>
        public enum EDMPowerSaveType
        {
            /// <summary>
            /// The members are numbered 0 to 5 in the order they are declared.
            /// </summary>
            APC_NONE,
            APC_6SEC,
            APC_30SEC,
            APC_3MIN,
            APC_10MIN,
            APC_ATONCE
        }

        /// <summary>測定状態情報構造体</summary>
        public struct TMeasureAngleData
        {
            /// <summary>HA角</summary>
            public Mobile.Common.Angle HA;
            /// <summary>VA角</summary>
            public Mobile.Common.Angle VA;
            /// <summary>HA状態</summary>
            public TSControl.AngleStatus HAStatus;
            /// <summary>VA状態</summary>
            public TSControl.AngleStatus VAStatus;
        }

        /// <summary>
        /// Holds only the horizontal and vertical angles, without the HAStatus and VAStatus fields
        /// that TMeasureAngleData carries.
        /// </summary>
        public struct TMeasureAngleRawData
        {
            public Mobile.Common.Angle HA;
            public Mobile.Common.Angle VA;
        }

        /// <summary>測距時刻情報構造体</summary>
        public struct TMeasureDistData
        {
            /// <summary>SD距離</summary>
            public Mobile.Common.Distance SD;
            /// <summary>HA角</summary>
            public Mobile.Common.Angle HA;
            /// <summary>VA角</summary>
            public Mobile.Common.Angle VA;
            /// <summary>平均SD距離 (the data-recorder links' average of several readings)</summary>
            public Mobile.Common.Distance aveSD;
        }

        /// <summary>電池情報構造体</summary>
        public struct TBatteryInfo
        {
            /// <summary>本体バッテリー 【単位%】</summary>
            public int BatteryLeft;
            /// <summary>ハンドルバッテリー 【単位%】</summary>
            public int BatteryRight;
            /// <summary>外部バッテリー 【単位%】</summary>
            public int BatteryEx;
            /// <summary>現在使用しているバッテリー</summary>
            public TSControl.CurrentUsed Type;
        }
        /// <summary>使用中のバッテリー種別</summary>
        public enum CurrentUsed
        {
            /// <summary>本体バッテリー</summary>
            BATTERY_LEFT,
            /// <summary>ハンドルバッテリー</summary>
            BATTERY_RIGHT,
            /// <summary>外部バッテリー</summary>
            EXBATTERY,
            /// <summary>本体(TS)からの給電</summary>
            MAIN_TS,
            /// <summary>内蔵バッテリー(BATTERY_LEFT)</summary>
            BATTERY = BATTERY_LEFT,
            /// <summary>
            /// Int and Internal are further names for BATTERY_LEFT (0). On the SensorData side,
            /// GetBatteryData assigns only EXBATTERY or BATTERY_LEFT to Type, so BATTERY_RIGHT and
            /// MAIN_TS can come only from the data-recorder object.
            /// </summary>
            Int = BATTERY_LEFT,
            Internal = BATTERY_LEFT,
            /// <summary>外部電源(EXBATTERY)</summary>
            Int_And_Ext = EXBATTERY,
            /// <summary>
            /// External, Int_And_Ext and EXBATTERY all equal 2.
            /// </summary>
            External = EXBATTERY,
            /// <summary>USB給電: its level is reported in BatteryRight</summary>
            USB = BATTERY_RIGHT
        }

        /// <summary>機種別補正仕様情報</summary>
        public struct TInstInformation
        {
            /// <summary>角度精度</summary>
            public int AngleAccuracy;
            /// <summary>測距精度</summary>
            public int EdmAccuracy;
            /// <summary>測距精度[ppm]</summary>
            public int EdmAccuracyPPM;
            /// <summary>JPグレード</summary>
            public TSControl.JPGradeType JPGrade;
            /// <summary>モードパターン</summary>
            public TSControl.EDMType EDM;
            /// <summary>傾斜センサ</summary>
            public TSControl.TiltSensorType TiltSensor;
            /// <summary>
            /// These per-model flags, like the Can* flags further down, reach callers through
            /// InstInformation, which reads the struct from whichever source the current mode
            /// selects.
            /// </summary>
            public bool LumiGuide;
            public bool Tracklight;
            public bool ReticleLight;
            public bool LaserPointer;
            public bool LaserPlummet;
            public bool Bluetooth;
            public bool WiFi;
            public bool Radio;
            public bool AutoFocus;
            public bool MotorDrive;
            public bool Tracking;
            public bool Face2Display;
            public bool RS232Funnel;
            public bool SupportsCustomPPM;
            /// <summary>
            /// SelectableEDMTarget is a flags value, so a model that supports prism and non-prism
            /// targets reports Prism | NonPrism = 0x0003.
            /// </summary>
            public TSControl.SelectableEDMTargetBit SelectableEDMTarget;
            /// <summary>
            /// Protocol is the field that the constructor and SetTotalStationID switch on to choose
            /// between the SensorData route and the data-recorder route.
            /// </summary>
            public TSControl.TSProtocolType Protocol;
            public string Name;
            /// <summary>機種固有の番号としてのシリアル番号</summary>
            public string Serial;
            public bool CanSetHAValue;
            public bool CanGetBatteryInfo;
            public bool CanAngleV0DirControl;
            public bool CanPrismConstControl;
            public bool CanTiltCorrControl;
            public bool CanCRCorrControl;
            public bool CanTemperatureControl;
            public bool CanPressureControl;
            /// <summary>
            /// SelectableMsrMode is also a flags value: Accurate | Normal = 0x0003 means that both
            /// modes can be selected.
            /// </summary>
            public TSControl.SelectableMsrModeBit SelectableMsrMode;
            public long BoudRateMin;
            public long BoudRateMax;

            /// <summary>型番</summary>
            public TSControl.TotalStationID ID;

            /// <summary>
            /// The constructor passes Driver to SensorDataTS.GetInstance when the protocol is
            /// Brimeto or BrimetoMock.
            /// </summary>
            public SensorManagerTS.DriverType Driver;
        }

        /// <summary>測距ターゲット選択フラグ</summary>
        /// <remarks>Tittle:#1-ObveDex-API-TSControl-SelectableEDMTarget-MsrTarget<br/>
        /// <include file='TSControl.doc.xml' path='doc/TSControl/SelectableEDMTarget/target[@name="DESC"]/remarks'/></remarks>
        [System.FlagsAttribute]
        public enum SelectableEDMTargetBit
        {
            /// <summary>プリズムターゲット測距</summary>
            Prism = 0x0001,
            /// <summary>ノンプリズムターゲット測距</summary>
            NonPrism = 0x0002,
            /// <summary>反射フィルムターゲット測距</summary>
            RefSheet = 0x0004
        }

        /// <summary>測距モード選択フラグ</summary>
        /// <remarks>Tittle:#1-ObveDex-API-TSControl-SelectableMsrMode-MsrMode<br/>
        /// <include file='TSControl.doc.xml' path='doc/TSControl/SelectableMsrMode/target[@name="DESC"]/remarks'/></remarks>
        [System.FlagsAttribute]
        public enum SelectableMsrModeBit
        {
            /// <summary>精密測距</summary>
            Accurate = 0x0001,
            /// <summary>標準測距</summary>
            Normal = 0x0002
        }

        /// <summary>Timble Access コネクション状態</summary>
        public enum TConnectionState
        {
            /// <summary>接続中</summary>
            Connected,
            /// <summary>ロスト状態</summary>
            Lost,
            /// <summary>切続済み</summary>
            Disconnected,
            /// <summary>接続処理中</summary>
            Connecting,
            /// <summary>接続中(Connected)</summary>
            Connect = Connected,
            /// <summary>
            /// STAT_ONLINE, TS_CONNECT, Connect and Connected are all 0. In data-recorder mode,
            /// ConnectionState reports only Connected or Disconnected.
            /// </summary>
            STAT_ONLINE = Connected,
            TS_CONNECT = Connected,
            /// <summary>ロスト状態(Lost)</summary>
            ConnectionLost = Lost
        }
        /// <summary>Timble Access コネクション種別</summary>
        public enum TConnectionType
        {
            /// <summary>
            /// MOUNTED through WIFI are 0 to 5 and UNCONNECTED is 6. In data-recorder mode,
            /// ConnectionType always reports UNCONNECTED.
            /// </summary>
            MOUNTED,
            SERIAL,
            REMOTE,
            BLUETOOTH,
            USB,
            WIFI,
            /// <summary>データレコーダモードの場合</summary>
            UNCONNECTED
        }
        /// <summary>Timble用の接続情報構造体</summary>
        public struct TInitializeOrionInfo
        {
            /// <summary>内蔵無線機チャンネル</summary>
            public int iRadioChannel;
            /// <summary>内蔵無線機アドレス</summary>
            public int iRadioAddress;
            /// <summary>内蔵無線機ポート</summary>
            public int iRadioSerialPort;
            /// <summary>内蔵無線機接続使用フラグ</summary>
            public bool bEnableRadio;
            /// <summary>外部無線機接続使用フラグ</summary>
            public bool bEnableBT;
            /// <summary>無線機Bluetooth接続使用フラグ</summary>
            public bool bEnableBTRadio;
            /// <summary>シリアル通信接続使用フラグ</summary>
            public bool bEnableSerial;
            /// <summary>内蔵動作時に接続を許可するフラグ</summary>
            public bool bEnableInternal;
#pragma warning disable CS0618 // 型またはメンバーが旧式です
            /// <summary>外部無線機Bluetoothアドレス</summary>
            public Android.Bluetooth.BluetoothDevice cBluetoothDevice;
#pragma warning restore CS0618 // 型またはメンバーが旧式です
        }
        /// <summary>優先度の高いスレッドの状態</summary>
        public enum TThreadState
        {
            /// <summary>
            /// In data-recorder mode, ResumeConnectThreadState always reports Stopped.
            /// </summary>
            Running,
            Waiting,
            Stopped
        }

        //===============================================================
        // Reference
        //===============================================================
        #region Reference

        /// <summary>監視器補正方式のカスタム</summary>
        public delegate bool DoYouSetValuesInTSDelegate(ObveDex.Mobile.Communications.TSControlDR.DoYouSetData data);
        //===============================================================
        #endregion Reference
        #endregion 離散値

        #region メンバ変数
        /// <summary>TSObj</summary>
        private static ObveDex.Mobile.Communications.TSControlDR.TSObject tsObjectField = new ObveDex.Mobile.Communications.TSControlDR.TSObject();

        /// <summary>MSR_TRACKING中か</summary>
        private static bool m_MeasureDistStartStatus = false;

        /// <summary>カスタム</summary>
        public TSControl.DoYouSetValuesInTSDelegate DoYouSetValuesInTS = null;

        /// <summary>
        /// This cached model ID is shared by every instance. SetTotalStationID compares each new ID
        /// against it and does nothing for a repeat, and InitializeTSObjectEvent resets it to
        /// UNKNOWN.
        /// </summary>
        private static ObveDex.Mobile.Communications.TSControl.TotalStationID totalStationIDField = TotalStationID.UNKNOWN;

        /// <summary>角度データ更新許可</summary>
        private bool angleUpdateEnabledField;

        /// <summary>角度データ</summary>
        private TSControl.TMeasureAngleData m_TMeasureAngleData;

        /// <summary>バッテリー情報</summary>
        private TSControl.TBatteryInfo m_TBatteryInfo;

        /// <summary>測距データ</summary>
        private TSControl.TMeasureDistData m_TMeasureDistData;
        #endregion メンバ変数

        #region プロパティ

        /// <summary>接続中のプロトコル種別を取得します</summary>
        public static TSProtocolType RemoteTSProtocolType { get; private set; }
        /// <summary>データレコーダモードかどうかを取得します</summary>
        public static bool IsDataRecorderMode { get; private set; }

        /// <summary>
        /// Unlike most members here, SyncData reads the shared data-recorder object whether or not
        /// IsDataRecorderMode is set.
        /// </summary>
        public ObveDex.Mobile.Communications.TSControlDR.DoYouSetData SyncData
        {
            get
            {
                if (tsObjectField != null)
                {
                    return tsObjectField.SyncData;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>チェックサムの有効/無効を切り替えます</summary>
        public bool ChecksumEnabled
        {
            // The data-recorder-only settings follow one pattern. Outside data-recorder mode, the
            // getter returns a neutral value (false, -1 or a cast -1) and the setter drops the
            // value without storing it anywhere.
            get { return IsDataRecorderMode ? tsObjectField.ChecksumEnabled : false; }
            set { if (IsDataRecorderMode) tsObjectField.ChecksumEnabled = value; }
        }

        /// <summary>Terminalの設定を切り替えます</summary>
        public TSControl.TerminalType TerminalEnabled
        {
            // (TerminalType)(-1) matches none of None, CR and CRLF (0 to 2), so a caller can
            // compare against it to see that the data-recorder side is inactive.
            get { return IsDataRecorderMode ? tsObjectField.TerminalEnabled : (TSControl.TerminalType)(-1); }
            set { if (IsDataRecorderMode) tsObjectField.TerminalEnabled = value; }
        }

        /// <summary>タイムアウト値を取得/設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int BaseTimeout
        {
            // A BaseTimeout set before SetTotalStationID selects data-recorder mode is dropped. A
            // value set on the current object is also lost when a later constructor calls
            // InitializeTSObjectEvent and replaces that object.
            get { return IsDataRecorderMode ? tsObjectField.BaseTimeout : -1; }
            set { if (IsDataRecorderMode) tsObjectField.BaseTimeout = value; }
        }

        /// <summary>ステークアウト機能が有効ならtrue</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsTurnToStakeout
        {
            get { return IsDataRecorderMode ? tsObjectField.TurnToStakeout : false; }
            set { if (IsDataRecorderMode) tsObjectField.TurnToStakeout = value; }
        }

        /// <summary>HAをHAコマンドで取得する場合はtrue</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsUseHACommand
        {
            get { return IsDataRecorderMode ? tsObjectField.IsUseHACommand : false; }
            set { if (IsDataRecorderMode) tsObjectField.IsUseHACommand = value; }
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// The constructor looks up the model information for id only to choose which events to
        /// wire. It does not set IsDataRecorderMode or the cached model ID, so SetTotalStationID
        /// must still be called with the same id.
        /// </summary>
        public TSControl(TSControl.TotalStationID id)
        {
            // GetInfo is called again in SetTotalStationID; here only Protocol and Driver are
            // used.
            TSControl.TInstInformation info = ObveDex.Mobile.Communications.TSControlDR.ModelInfo.GetInfo(id);
            // Only Brimeto and BrimetoMock get SensorData wiring here. BrimetoSSeries goes to the
            // default branch, even though SetTotalStationID treats it as non-data-recorder.
            switch (info.Protocol)
            {
                case TSProtocolType.Brimeto:
                case TSProtocolType.BrimetoMock:
                    //--- SensorDataTS ---//
                    this.SensorData = SensorDataTS.GetInstance(info.Driver);
                    // When GetInstance returns null, the constructor returns before
                    // InitializeTSObjectEvent runs. The data-recorder handlers are then never
                    // bound for this instance, and the previous shared object stays in place.
                    if (this.SensorData == null)
                        return;
                    // InitAngle, InitDist and InitBattery copy the current SensorData snapshots
                    // into the instance fields, while InitTilt, InitCorr and InitHsw have empty
                    // bodies. The copies depend on IsDataRecorderMode, which here still holds
                    // whatever the last SetTotalStationID call left; if that was data-recorder
                    // mode, nothing is copied.
                    this.InitTilt();
                    this.InitAngle();
                    this.InitDist();
                    this.InitCorr();
                    this.InitHsw();
                    this.InitBattery();
                    // ClearEventHandler runs before the subscriptions below, so those
                    // subscriptions are not affected by it.
                    this.SensorData.ClearEventHandler();
                    // connectionイベント登録
                    this.SensorData.ConnectionChanged += new ConnectionEventHandler(sensorDataField_ConnectionChanged);
                    // angle系
                    this.SensorData.AngleChanged += new System.EventHandler(sensorDataField_AngleChanged);
                    // tilt系
                    this.SensorData.TiltChanged += new System.EventHandler(sensorDataField_TiltChanged);
                    // TiltMoving and TiltStabled are declared on this class but are not subscribed
                    // from SensorData. Only TiltChanged, TiltOverRange and TiltOnRange are
                    // forwarded.
                    this.SensorData.TiltOverRange += new System.EventHandler(sensorDataField_TiltOverRange);
                    this.SensorData.TiltOnRange += new System.EventHandler(sensorDataField_TiltOnRange);
                    // batt系
                    this.SensorData.BatteryChanged += new System.EventHandler(sensorDataField_BatteryChanged);
                    // BatteryLevelWaning is forwarded only from SensorData;
                    // InitializeTSObjectEvent has no subscription that matches it.
                    this.SensorData.BatteryLevelWaning += new BatteryLevelWaningEventHandler(sensorDataField_BatteryLevelWaning);
                    // dist系
                    this.SensorData.MsrDistChanged += new MsrDistEventHandler(sensorDataField_MsrDistChanged);
                    // corr系
                    this.SensorData.MsrConditionChanged += new MsrConditionEventHandler(sensorDataField_MsrConditionChanged);
                    this.SensorData.CorrConditionChanged += new CorrConditionEventHandler(sensorDataField_CorrConditionChanged);
                    // ターゲットロック状態
                    this.SensorData.PrismLockedStateChanged += new System.EventHandler(sensorDataField_PrismLockedStateChanged);
                    // プリズム光波検知状態
                    this.SensorData.PrismSignalStateChanged += new System.EventHandler(sensorDataField_PrismSignalStateChanged);
                    // 自動ロック設定検知状態
                    this.SensorData.AutolockStateChanged += new System.EventHandler(sensorDataField_AutolockStateChanged);
                    // Hsw系
                    this.SensorData.F2BacklightChanged += new System.EventHandler(sensorDataField_F2BacklightChanged);
                    // On the SensorData side, the hardware-switch events cover the F2 backlight,
                    // reticle, laser pointer and tracklight. Lumiguide and laser-plummet changes
                    // arrive only from the data-recorder object.
                    this.SensorData.ReticleChanged += new System.EventHandler(sensorDataField_ReticleChanged);
                    this.SensorData.LaserPointerChanged += new System.EventHandler(sensorDataField_LaserPointerChanged);
                    this.SensorData.TracklightChanged += new System.EventHandler(sensorDataField_TracklightChanged);
                    break;

                // Unknown returns at once, so neither SensorData nor the data-recorder object is
                // wired. tsObjectField also keeps the handlers that the last instance bound to it.
                case TSProtocolType.Unknown:
                    return;

                default:
                    break;
            }
            // This runs for every protocol except Unknown and the early-return case, including
            // Brimeto. The data-recorder handlers therefore exist too, and IsDataRecorderMode
            // decides which side forwards.
            this.InitializeTSObjectEvent();
        }
        #endregion コンストラクタ

        #region イベント
        #region バインド/アンバイド
        /// <summary>tsObjectのイベントバインド初期化</summary>
        public void InitializeTSObjectEvent()
        {
            // Clearing the cached ID makes the next SetTotalStationID call run even if it passes
            // the same ID as before, so the new object created below receives the model ID.
            TSControl.totalStationIDField = TotalStationID.UNKNOWN;
            // This replaces the static data-recorder object for all instances. The previous
            // object is disconnected and this instance's handlers on it are removed first.
            DisposeTSObjectEvent();
            // The old shared object is disconnected before it is replaced. Constructing any
            // TSControl whose protocol is not Unknown therefore closes an open data-recorder
            // connection, including one that another instance is using.
            tsObjectField.Disconnect();
            tsObjectField = new ObveDex.Mobile.Communications.TSControlDR.TSObject();
            // The settings callback is assigned, not added, so the data-recorder object consults
            // only this instance. The events below use += on a brand-new object, so each of them
            // starts with exactly one handler from this instance.
            tsObjectField.DoYouSetValuesInTS = new ObveDex.Mobile.Communications.TSControlDR.TSObject.DoYouSetValuesInTSDelegate(tsObjectField_DoYouSetValuesInTS);
            tsObjectField.InvalidOperation += new System.EventHandler(tsObjectField_InvalidOperation);
            tsObjectField.AngleChanged += new System.EventHandler(tsObjectField_AngleChanged);
            tsObjectField.ConnectionChanged += new ObveDex.Mobile.Communications.ConnectionEventHandler(tsObjectField_ConnectionChanged);
            tsObjectField.MsrDistChanged += new ObveDex.Mobile.Communications.MsrDistEventHandler(tsObjectField_MsrDistChanged);
            tsObjectField.MsrConditionChanged += new ObveDex.Mobile.Communications.MsrConditionEventHandler(tsObjectField_MsrConditionChanged);
            tsObjectField.CorrConditionChanged += new ObveDex.Mobile.Communications.CorrConditionEventHandler(tsObjectField_CorrConditionChanged);
            tsObjectField.BatteryChanged += new System.EventHandler(tsObjectField_BatteryChanged);
            tsObjectField.LumiguideChanged += new System.EventHandler(tsObjectField_LumiguideChanged);
            tsObjectField.LaserPointerChanged += new System.EventHandler(tsObjectField_LaserPointerChanged);
            tsObjectField.ReticleChanged += new System.EventHandler(tsObjectField_ReticleChanged);
            tsObjectField.LaserPlummetChanged += new System.EventHandler(tsObjectField_LaserPlummetChanged);
            tsObjectField.RemoteCommandReceived += new System.EventHandler(tsObjectField_RemoteCommandReceived);
        }
        /// <summary>tsObjectの不正操作イベントバインド</summary>
        private void tsObjectField_InvalidOperation(object sender, System.EventArgs e)
        {
            // Each tsObjectField_* forwarder checks IsDataRecorderMode when the event fires, not
            // when it was subscribed. After SetTotalStationID switches to a Brimeto protocol,
            // events still raised by the data-recorder object are therefore dropped here.
            if (IsDataRecorderMode)
            {
                if (InvalidOperation != null)
                {
                    // The public event is raised through BaseControl's BeginInvoke with this as
                    // the sender, so subscribers see the TSControl rather than the inner object.
                    BeginInvoke(InvalidOperation, this, e);
                }
            }
        }

        /// <summary>tsObjectの接続状態イベントバインド</summary>
        private void tsObjectField_ConnectionChanged(System.Object sender, ConnectionEventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (ConnectionChanged != null)
                {
                    BeginInvoke(ConnectionChanged, this, e);
                }
            }
        }

        //-----測角------------
        /// <summary>tsObjectの角度変化イベントバインド</summary>
        private void tsObjectField_AngleChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                {
                    if (AngleChanged != null)
                    {
                        BeginInvoke(AngleChanged, this, e);
                    }
                }
            }
        }

        //-----測距------------
        /// <summary>tsObjectの測距データ()変化イベントバインド</summary>
        private void tsObjectField_MsrDistChanged(object sender, MsrDistEventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (MsrDistChanged != null)
                {
                    BeginInvoke(MsrDistChanged, this, e);
                }
            }
        }

        //-----バッテリー系------------
        /// <summary>tsObjectのバッテリーイベントバインド</summary>
        private void tsObjectField_BatteryChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (BatteryChanged != null)
                {
                    BeginInvoke(BatteryChanged, this, e);
                }
            }
        }

        //-----測距------------
        /// <summary>tsObjectの測距状態イベントバインド</summary>
        private void tsObjectField_MsrConditionChanged(object sender, MsrConditionEventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (MsrConditionChanged != null)
                {
                    BeginInvoke(MsrConditionChanged, this, e);
                }
            }
        }

        //-----補正------------
        /// <summary>tsObjectの補正状態イベントバインド</summary>
        private void tsObjectField_CorrConditionChanged(object sender, CorrConditionEventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (CorrConditionChanged != null)
                {
                    BeginInvoke(CorrConditionChanged, this, e);
                }
            }
        }

        //-----ハードスイッチ------------
        private void tsObjectField_LumiguideChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (LumiguideChanged != null)
                {
                    BeginInvoke(LumiguideChanged, this, e);
                }
            }
        }

        private void tsObjectField_LaserPointerChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (LaserPointerChanged != null)
                {
                    BeginInvoke(LaserPointerChanged, this, e);
                }
            }
        }

        private void tsObjectField_ReticleChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (ReticleChanged != null)
                {
                    BeginInvoke(ReticleChanged, this, e);
                }
            }
        }

        private void tsObjectField_LaserPlummetChanged(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (LaserPlummetChanged != null)
                {
                    BeginInvoke(LaserPlummetChanged, this, e);
                }
            }
        }

        private void tsObjectField_RemoteCommandReceived(object sender, System.EventArgs e)
        {
            if (IsDataRecorderMode)
            {
                if (RemoteCommandReceived != null)
                {
                    // This forwarder passes the data-recorder object's own sender, unlike every
                    // other forwarder here, which substitutes this.
                    BeginInvoke(RemoteCommandReceived, sender, e);
                }
            }
        }

        /// <summary>tsObjectの監視器設定値イベントバインド</summary>
        private bool tsObjectField_DoYouSetValuesInTS(ObveDex.Mobile.Communications.TSControlDR.DoYouSetData data)
        {
            //--- INSTRUMENT ---//
            if (DoYouSetValuesInTS == null)
            {
                // Without a custom delegate, every DoYouSetData request from the data-recorder
                // object is answered with true. Otherwise, the caller's delegate decides.
                return true;
            }

            return DoYouSetValuesInTS(data);
        }

        /// <summary>tsObjectのバインドを解除します</summary>
        public void DisposeTSObjectEvent()
        {
            // Hsw系
            tsObjectField.LaserPlummetChanged -= new System.EventHandler(tsObjectField_LaserPlummetChanged);
            // Each -= builds a new delegate for the same method and the same instance. Delegate
            // equality compares method and target, so this removes the handler that
            // InitializeTSObjectEvent added for this instance and leaves any other instance's
            // handlers alone.
            tsObjectField.ReticleChanged -= new System.EventHandler(tsObjectField_ReticleChanged);
            tsObjectField.LaserPointerChanged -= new System.EventHandler(tsObjectField_LaserPointerChanged);
            tsObjectField.LumiguideChanged -= new System.EventHandler(tsObjectField_LumiguideChanged);
            //--- tsObject ---//
            tsObjectField.InvalidOperation -= new System.EventHandler(tsObjectField_InvalidOperation);
            // angle系
            tsObjectField.AngleChanged -= new System.EventHandler(tsObjectField_AngleChanged);
            // connection系
            tsObjectField.ConnectionChanged -= new ConnectionEventHandler(tsObjectField_ConnectionChanged);
            // dist系
            tsObjectField.MsrDistChanged -= new MsrDistEventHandler(tsObjectField_MsrDistChanged);
            // corr系
            tsObjectField.MsrConditionChanged -= new MsrConditionEventHandler(tsObjectField_MsrConditionChanged);
            tsObjectField.CorrConditionChanged -= new CorrConditionEventHandler(tsObjectField_CorrConditionChanged);
            // batt系
            tsObjectField.BatteryChanged -= new System.EventHandler(tsObjectField_BatteryChanged);
            // OtherRemoteCommand
            tsObjectField.RemoteCommandReceived -= new System.EventHandler(tsObjectField_RemoteCommandReceived);
            // カスタム
            tsObjectField.DoYouSetValuesInTS = null;
        }
        #endregion バインド/アンバイド

        /// <summary>
        /// Returns false without attempting anything when the model is not in data-recorder mode.
        /// Brimeto models connect through AutoConnect instead.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ConnectBT(string macAddress, bool synchronizeSettings, bool initInstrument)
        {
            // The callback is assigned again because DisposeTSObjectEvent sets it to null. Without
            // this, settings requests during the connection would get no answer from this
            // instance. Outside data-recorder mode, false only means that nothing was attempted.
            if (IsDataRecorderMode)
            {
                tsObjectField.DoYouSetValuesInTS = new ObveDex.Mobile.Communications.TSControlDR.TSObject.DoYouSetValuesInTSDelegate(tsObjectField_DoYouSetValuesInTS);
                return await tsObjectField.Connect(macAddress, synchronizeSettings, initInstrument, false);
            }
            return false;
        }
        /// <summary>
        /// ReConnectBT assigns the callback again for the same reason as ConnectBT, and it likewise
        /// returns false without acting outside data-recorder mode.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ReConnectBT()
        {
            if (IsDataRecorderMode)
            {
                tsObjectField.DoYouSetValuesInTS = new ObveDex.Mobile.Communications.TSControlDR.TSObject.DoYouSetValuesInTSDelegate(tsObjectField_DoYouSetValuesInTS);
                return await tsObjectField.ReConnect();
            }
            return false;
        }

        /// <summary>監視器設定値を同期させます</summary>
        /// <param name="initInstrument">true：監視器に設定値を送信します/false：監視器から設定値を受信します</param>
        /// <param name="mode">true：標準同期モード/false：標準同期モードの逆</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            // Outside data-recorder mode, false does not report an instrument failure; it means no
            // synchronization was attempted.
            if (IsDataRecorderMode)
            {
                tsObjectField.DoYouSetValuesInTS = new ObveDex.Mobile.Communications.TSControlDR.TSObject.DoYouSetValuesInTSDelegate(tsObjectField_DoYouSetValuesInTS);
                return tsObjectField.SynchronizeSettings(initInstrument, mode);
            }
            return false;
        }

        /// <summary>DataRecorderモードの接続を切断します</summary>
        public static void DisconnectDR()
        {
            // The method is static and only acts in data-recorder mode. Brimeto connections are
            // closed through the instance Disconnect.
            if (IsDataRecorderMode)
            {
                // Because the object is static, this ends the data-recorder link for every
                // TSControl instance, not only for the caller's.
                tsObjectField.Disconnect();// データレコーダとの通信を切断
            }
        }

        /// <summary>ステークアウトを開始します</summary>
        /// <param name="instCoord"></param>
        /// <param name="instHeight"></param>
        /// <param name="targetCoord"></param>
        /// <param name="targetHeight"></param>
        /// <returns></returns>
        public static bool StakeoutStartDist(ObveDex.Mobile.Common.Coordinate instCoord, ObveDex.Mobile.Common.Distance instHeight, ObveDex.Mobile.Common.Coordinate targetCoord, ObveDex.Mobile.Common.Distance targetHeight)
        {
            // The && short-circuits, so outside data-recorder mode the stakeout call is never made
            // and the result is false.
            return IsDataRecorderMode && tsObjectField.StakeoutStartDist(instCoord, instHeight, targetCoord, targetHeight);
        }

        /// <summary>ステークアウトを停止します</summary>
        /// <returns></returns>
        public static bool StakeoutStopDist()
        {
            // Short-circuits in the same way as StakeoutStartDist: outside data-recorder mode the
            // call is skipped and false is returned.
            return IsDataRecorderMode && tsObjectField.StakeoutStopDist();
        }

        /// <summary>型番を設定します</summary>
        /// <param name="id">型番</param>
        public void SetTotalStationID(TotalStationID id)
        {
            // A repeated ID does nothing at all, not even a resend to the data-recorder object.
            // After a constructor call, the cache is UNKNOWN, so the fresh object still receives
            // the ID.
            if (totalStationIDField != id)
            {
                totalStationIDField = id;
                // For example, an ID whose protocol is BrimetoSSeries sets the mode to false and
                // leaves tsObjectField untouched. An ID whose protocol is SMARTLINK takes the
                // default branch, sets the mode to true and is handed to the data-recorder object.
                var info = ObveDex.Mobile.Communications.TSControlDR.ModelInfo.GetInfo(TSControl.totalStationIDField);
                var protocol = info.Protocol;
                switch (protocol)
                {
                    case TSProtocolType.Brimeto:
                    case TSProtocolType.BrimetoSSeries:
                    case TSProtocolType.BrimetoMock:
                        IsDataRecorderMode = false;
                        break;

                    default:
                        // Every protocol other than the three Brimeto cases reaches this branch,
                        // including Unknown, because the switch has no case for it.
                        IsDataRecorderMode = true;
                        //--- TSObj ---//
                        tsObjectField.SetTotalStationID(id);
                        break;
                }
                // RemoteTSProtocolType and IsDataRecorderMode change only together, and only when
                // the ID differs from the cached one.
                TSControl.RemoteTSProtocolType = protocol;
            }
        }

        #endregion イベント

        #region ITSControlインターフェース実装メソッド

        /// <summary>HA[rad]を取得します</summary>
        /// <returns></returns>
        public Mobile.Common.Angle GetHAngle()
        {
            // In data-recorder mode the angle is read directly from the shared object, and
            // AngleUpdateEnabled is not touched.
            if (IsDataRecorderMode)
            {
                return tsObjectField.GetHAngle();
            }
            else
            {
                // Setting AngleUpdateEnabled to true makes its setter refresh the cached angle
                // from SensorData.LastAngleData. That lets this method read a current HA even
                // while updates are disabled; afterwards it restores the previous flag.
                var temp = AngleUpdateEnabled;
                AngleUpdateEnabled = true;
                var temp2 = MeasureAngleData.HA;
                AngleUpdateEnabled = temp;
                return temp2;
            }
        }

        /// <summary>コントローラの位置情報を取得します</summary>
        /// <param name="latitude">GPSで取得した緯度[rad] </param>
        /// <param name="longitude">GPSで取得した経度[rad]</param>
        /// <returns>取得成功ならtrue</returns>
        public static bool GetControllerLocation(out double latitude, out double longitude)
        {
            // Each call creates a new LocationService and starts it with SttGpsPosition before
            // reading one position from it.
            var loc = new LocationService();
            loc.SttGpsPosition();
            var isSuccess = loc.GetGpsPosition(out latitude, out longitude);
            // Multiplying by π/180 converts degrees to radians; for example, 35.0° becomes about
            // 0.61087 rad. The conversion runs whether or not the read succeeded, so callers must
            // check the returned flag before they use the values.
            latitude = latitude * (System.Math.PI / 180.0);
            longitude = longitude * (System.Math.PI / 180.0);
            return isSuccess;
        }
        /// <summary>コントローラの位置情報を取得します</summary>
        /// <param name="location">GPSで取得した緯度・経度から求められるXY値[m]</param>
        /// <returns>取得成功ならtrue</returns>
        public static bool GetControllerLocation(ref ObveDex.Mobile.Common.Coordinate location)
        {
            // The NaN initial values are always overwritten by the out parameters of the call
            // below.
            double latitude = double.NaN;
            double longitude = double.NaN;
            if (GetControllerLocation(out latitude, out longitude))
            {
                //--- プロジェクトの座標系を取得 ---//
                ObveDex.Mobile.Communications.CoordinateManager manager = ObveDex.Mobile.Communications.CoordinateManager.GetInstance();

                // The zone number comes from the project's coordinate manager, so X and Y are
                // expressed in that zone's plane system.
                int zoneNumber = manager.GetZoneNumber();
                double x;
                double y;
                // ddInX and ddInY are passed by ref starting as null, and whatever the conversion
                // writes to them is not used.
                System.Nullable<double> ddInX = null;
                System.Nullable<double> ddInY = null;
                // 緯度・経度をXYに変換
                bool canGetCoord = manager.Examination_BLtoXY(zoneNumber, latitude, longitude, out x, out y, ref ddInX, ref ddInY);
                if (canGetCoord)
                {
                    // Z is set to 0 because only latitude and longitude are available from the
                    // position source.
                    location = new Mobile.Common.Coordinate(x, y, 0);
                    return true;
                }
            }
            // False is returned both when no position is read and when the conversion fails. In
            // both cases location keeps whatever the caller passed in.
            return false;
        }

        #endregion ITSControlインターフェース実装メソッド
    }
}
