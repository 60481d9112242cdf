/*
 * Persists target settings as registry values: numbered records under the target key (index 0 is
 * the head record), plus root values for the current record index, the selected button, each
 * button's record index, a record type per button and an angle-update flag. Read builds a
 * TargetSetData from one record, filling per-index defaults and deriving the prism constant from
 * the target type; ReadCurrent, ReadList and Write build on it. Record type lives in the selected
 * button's slot, not in the record. The static IsPrismDistance flag picks the prism constant's
 * value name and rounding, so it must match between writing and reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System.IO;

namespace ObveDex.Mobile.App
{
  /// <summary>
  /// ターゲット設定 レジストリアクセスクラス
  /// </summary>
  public class TargetSetReg
  {
    // Registry定義
    private const string m_RegRoot = @"Settings\Measure";       //!< レジストリルート値 
    /// <summary>
    /// Each record lives under the root joined with this key and a two-digit index; see
    /// GetValueName.
    /// </summary>
    private const string m_RegKey = @"Target";                  //!< キー名
    private const string regCurrent = @"CurrentTarget";
    private const string regCurrentSelected = @"CurrentSelected";
    private const string regTarget1Selected = @"Target1Selected";
    private const string regTarget2Selected = @"Target2Selected";
    private const string regTarget3Selected = @"Target3Selected";
    private const string regAngleUpdate = @"AngleUpdate";
    private const string regAverageCount = @"AverageTime";
    private const string regAccuracy = @"Accuracy";
    private const string regTargetType = @"TargetType";
    private const string regHT = @"TargetHeight";
    /// <summary>
    /// Two alternative value names for the prism constant; PrismConstDistReg picks one from
    /// m_IsPrismDistance, so a constant written in one mode is not seen when reading in the other.
    /// </summary>
    private const string regPrismConstInt = @"PrismConstant_mm";
    private const string regPrismConstDist = @"PrismConstant_submm";
    private const string regRecordType = @"RecordType";
    private const string regLogoutput = @"Logoutput";
    private const string regPrismID = @"PrismID";

    /// <summary>単位入力モード（プリズム定数[m]、cm]）</summary>
    private static bool m_IsPrismDistance;
    #region <読み込み>

    /// <summary>
    /// 現在選択されている設定値の読み込みを行います
    /// </summary>
    /// <param name="index">取得する設定値の番号</param>
    /// <param name="defAve">初期化した場合の補正回数</param>
    /// <returns>読みこんだ設定値</returns>
    private static TargetSetData Read(int index, int defAve)
    {
      TargetSetData m_Value = new TargetSetData();

      // All fields of this record share one value name, e.g. index 3 ends in Target03.
      string m_ValueName = GetValueName(index);

      // defAve is returned only when the value is absent; ReadList passes -1 so a missing record
      // reads as negative and ends its scan.
      m_Value.AverageCount =
                RegistryMgr.GetValue<int>(
                  m_ValueName,
                  regAverageCount,
                  defAve);

      // A missing type defaults to DirectReflection for record 1 and to Prism for every other
      // index.
      TargetSetData.TargetTypeDefinition defType = (index != 1) ? TargetSetData.TargetTypeDefinition.Prism :
          TargetSetData.TargetTypeDefinition.DirectReflection;

      m_Value.TargetType =
          RegistryMgr.GetValue<TargetSetData.TargetTypeDefinition>(
              m_ValueName,
              regTargetType,
              defType);

      // The prism constant is not read directly: fixed types get a built-in value, and only the
      // remaining types read the stored value for this index.
      m_Value.PrismConst = GetPrismConstByTargetType(m_Value.TargetType, index);

      m_Value.HeightTarget =
                RegistryDistance.GetValue(
                  m_ValueName,
                  regHT,
                  new Distance(0));

      // A missing accuracy defaults to Normal only for record 0; other records default to coarse.
      MeasureAccuracy defAccuracy = (index == 0) ? MeasureAccuracy.Normal : MeasureAccuracy.coarse;
      m_Value.Accuracy =
          RegistryMgr.GetValue<MeasureAccuracy>(
                  m_ValueName,
                  regAccuracy,
                  defAccuracy);

      // 2016/11/02 器械連携対応
      // PrismID
      m_Value.PrismID =
          RegistryMgr.GetValue<int>(
          m_ValueName,
          regPrismID,
          0);

      // RecordType and TargetSelectedState keep their SetDefault values here; callers fill them
      // in.
      return m_Value;
    }
    /// <summary>
    /// 現在選択されている設定値の読み込みを行います
    /// </summary>
    /// <param name="index">取得する設定値の番号</param>
    /// <returns>読みこんだ設定値</returns>
    public static TargetSetData Read(int index)
    {
      // Default average count 1, so an absent record reads as valid rather than as an end marker.
      return Read(index, 1);
    }

    /// <summary>
    /// プリズム定数の単位入力を取得/設定 [ true=0.1mm, false=mm ]
    /// </summary>
    private static string PrismConstDistReg
    {
      // Evaluated at each use, so changing IsPrismDistance immediately redirects both reads and
      // writes of the prism constant.
      get
      {
        if (m_IsPrismDistance)
        {
          return regPrismConstDist;
        }
        return regPrismConstInt;
      }
    }

    /// <summary>
    /// 現在選択されているターゲットを取得する。
    /// </summary>
    /// <returns></returns>
    public static TargetSetData ReadCurrent()
    {
      TargetSetData m_TargetData = new TargetSetData();

      // The current index is a root value that defaults to 0, the head record.
      int index = GetCurrentIndex();
      if (index == 0) // Targetが0の場合はHDはDRと等価
      {
          m_TargetData = ReadHead();

          // 2016/02/12 記録ボタン追加
          // 記録ボタン対応 記録ボタン利用判断
          m_TargetData.RecordType = ReadCurrentRecordType();

        return m_TargetData;
      }

      // A stored negative average count marks the record invalid; then the current index is reset
      // to 0 in the registry and the head record is returned, so callers never get a negative
      // count.
      m_TargetData = Read(index);

      // 正しくないデータはデフォルト合わせる。
      if (m_TargetData.AverageCount < 0)
      {
        //  ターゲットを初期化
        RegistryMgr.SetValue<int>(m_RegRoot, regCurrent, 0);

        m_TargetData = ReadHead();

        // 2016/02/12 記録ボタン追加
        // 記録ボタン対応 記録ボタン利用判断
        m_TargetData.RecordType = ReadCurrentRecordType();
      }
      else
      {
          // 2016/02/12 記録ボタン追加
          // 記録ボタン対応 記録ボタン利用判断
          m_TargetData.RecordType = ReadCurrentRecordType();
      }

      return m_TargetData;
    }

    /// <summary>
    /// すべてのターゲットを読み込みます
    /// </summary>
    /// <returns>読みこんだリスト</returns>
    public static List<TargetSetData> ReadList()
    {
      // Builds a list of up to 20 entries: the head at 0, then records 1 to 19 read in order.
      List<TargetSetData> m_List = new List<TargetSetData>();

      m_List.Add(ReadHead());

      for (int i = 1; i < 20; ++i )
      {
          TargetSetData value = new TargetSetData();
          // TargetSetMinCount is 1, so every i in this loop gets -1: a record with no stored
          // average count reads as -1 and stops the scan. Records must be stored without gaps,
          // e.g. if Target03 is missing, Target04 and later are not listed even when present.
          int defaultAve = (TargetSetMinCount <= i) ? -1 : 1;
          value = Read(i, defaultAve);
          if (value.AverageCount < 0)
          {
              break;
          }
          m_List.Add(value);
      }
      // With only the head found, a default record (Prism, average 1) is appended so the list
      // always has at least two entries.
      if (m_List.Count <= 1)
      {
          TargetSetData value = new TargetSetData();

          m_List.Add(value);
      }
      int ret;
      // Each button's stored record index marks that entry; an index at or past the list's end is
      // skipped.
      ret = Target1Selected;
      if (ret < m_List.Count)
          m_List[ret].TargetSelectedState = TargetSetData.TargetSelectState.Target1;

      ret = Target2Selected;
      if (ret < m_List.Count)
          m_List[ret].TargetSelectedState = TargetSetData.TargetSelectState.Target2;

      
      return m_List;
    }

    /// <summary>
    /// ターゲット設定最低レコード数を取得
    /// </summary>
    private static int TargetSetMinCount
    {
      // ターゲットは最低レコード数は1
      get { return 1; }
    }
    #endregion

    #region <書き込み>
    /// <summary>
    /// 現在選択されているターゲットに書き込みを行う
    /// </summary>
    /// <param name="data">書きこむ設定値</param>
    public static void WriteCurrent(TargetSetData data)
    {
      // Writes to whichever record is current, the head record when the index is 0; the record
      // type then goes to the selected button's slot.
      Write(GetCurrentIndex(), data);

      // 2016/02/12 記録ボタン追加
      // 記録ボタン対応 記録ボタン利用判断
      WriteCurrentRecordType(data);
    }

    /// <summary>
    /// ターゲット高に関する設定の上書き
    /// </summary>
    /// <param name="heigntTarget">高さ</param>
    public static void WriteCurrent(Distance heigntTarget)
    {
      // ReadCurrent may itself reset the current index to 0 if the current record is invalid.
      TargetSetData data = ReadCurrent();
      // Rewrites only on a change, e.g. setting 1.5 when 1.5 is already stored writes nothing.
      if (data.HeightTarget != heigntTarget)
      {
        data.HeightTarget = heigntTarget;
        WriteCurrent(data);
      }
    }

    /// <summary>
    /// 設定値の書き込みを行います
    /// </summary>
    /// <param name="index">設定値の番号</param>
    /// <param name="data">書きこむ設定値</param>
    public static void Write(int index, TargetSetData data)
    {
      // Stores record fields only; RecordType and TargetSelectedState are not written here, and
      // WriteCurrent stores the record type separately.
      string valueName = GetValueName(index);

      RegistryMgr.SetValue<int>(
        valueName, regAverageCount, data.AverageCount);

      RegistryMgr.SetValue<TargetSetData.TargetTypeDefinition>(
        valueName, regTargetType, data.TargetType);

      // The prism constant is stored only for Prism; other types get their constant from
      // GetPrismConstByTargetType when read.
      if (data.TargetType == TargetSetData.TargetTypeDefinition.Prism)
      {
          // Same rounding rule as GetPrismConstByTargetType: 0.0001 in 0.1 mm mode, otherwise
          // ConstantData.DistanceCoordinateRound; keep both in step.
          Distance roundFactor = m_IsPrismDistance ? 0.0001 : ConstantData.DistanceCoordinateRound;
        RegistryDistance.SetValue(
          valueName, PrismConstDistReg, data.PrismConst, (double)roundFactor, Common.DistanceUnit.Meter);
      }

      RegistryDistance.SetValue(
        valueName, regHT, data.HeightTarget);

      RegistryMgr.SetValue<MeasureAccuracy>(
        valueName, regAccuracy, data.Accuracy);

      // 2016/11/02 器械連携対応
      // PrismID
      RegistryMgr.SetValue<int>(
          valueName, regPrismID, data.PrismID);
    }
    #endregion
    /// <summary>
    /// 選択されているターゲットレコード番号を読み込みます
    /// </summary>
    /// <returns>読みこんだ番号</returns>
    public static int GetCurrentIndex()
    {
      // An absent value yields 0, the head record.
      return RegistryMgr.GetValue<int>(
        m_RegRoot, regCurrent, 0);
    }

    /// <summary>
    /// 選択されているターゲットレコード番号を設定します
    /// </summary>
    /// <param name="index">設定する番号</param>
    public static void SetCurrentIndex(int index)
    {
      RegistryMgr.SetValue<int>(
        m_RegRoot, regCurrent, index);
    }

    //2016/02/12 記録ボタン追加
    //記録ボタン対応 記録ボタン利用判断

    /// <summary>
    /// ターゲット記録タイプの読み込み
    /// </summary>
    /// <param name="type">記録ボタンを押下する順番</param>
    /// <returns>読みこんだ記録タイプ</returns>
    public static TargetSetData.TargetRecordType ReadRecordType(TargetSetData.TargetSelectState type)
    {
      // The value name is RecordType plus a slot digit: Target1 and any other state, None
      // included, use 0, Target2 uses 1, Target3 uses 2.
      string str = regRecordType;
      switch (type)
      {
        case TargetSetData.TargetSelectState.Target1:
        default:
          str += "0";
          break;
        case TargetSetData.TargetSelectState.Target2:
          str += "1";
          break;
        case TargetSetData.TargetSelectState.Target3:
          str += "2";
          break;
      }


      // A missing slot defaults to Check.
      return  RegistryMgr.GetValue<TargetSetData.TargetRecordType>(
        m_RegRoot, str, TargetSetData.TargetRecordType.Check);

    }

    /// <summary>
    /// ターゲット記録タイプの書き込み
    /// </summary>
    /// <param name="type">記録ボタンを押下する順番</param>
    /// <param name="data">書きこむ記録タイプ</param>
    public static void WriteRecordType(TargetSetData.TargetSelectState type, TargetSetData.TargetRecordType data)
    {
      // The slot mapping must match ReadRecordType so a written value is read back from the same
      // name.
      string str = regRecordType;

      switch (type)
      {
        case TargetSetData.TargetSelectState.Target1:
        default:
          str += "0";
          break;
        case TargetSetData.TargetSelectState.Target2:
          str += "1";
          break;
        case TargetSetData.TargetSelectState.Target3:
          str += "2";
          break;
      }

      // Stored as the enum's integer value.
      RegistryMgr.SetValue<int>(
        m_RegRoot, str, (int)data);
    }


    /// <summary>
    /// 追尾時姿勢値更新レジストリを読み込む
    /// </summary>
    /// <returns>読みこんだ設定値 true：更新する　false：更新しない</returns>
    public static bool ReadAngleUpdate()
    {
        // An absent value counts as enabled; any nonzero value is true.
        int AngleUpdateEnable = RegistryMgr.GetValue<int>(m_RegRoot, regAngleUpdate, 1);
        if (AngleUpdateEnable != 0)
        {
            return true;
        }
        return false;
      
    }

    /// <summary>
    /// 追尾時姿勢値更新レジストリを書き込む
    /// </summary>
    /// <param name="AngleUpdateEnable">true：更新する　false：更新しない</param>
    public static void WriteAngleUpdate(bool AngleUpdateEnable)
    {
        int val;
        if (AngleUpdateEnable == false)
        {
            val = 0;
        }
        else
        {
            val = 1;
        }
        RegistryMgr.SetValue(m_RegRoot, regAngleUpdate, val);
    }

    /// <summary>
    /// プリズム追尾が無いターゲットかどうか
    /// </summary>
    /// <param name="brand">ブランドコード</param>
    /// <returns></returns>
    public static bool IsUseDirectReflection(int brand)
    {
        // Masks off the low 16 bits: 0x10000, 0x20000 and 0x30000 always return true, and 0x40000
        // depends on bits 8 to 15. Example: 0x40105 keeps 0x40000 and its 0xFF00 bits are 0x100,
        // not 0x200, so true; 0x40205 gives false; any other upper value gives false.
        switch (brand & ~0xFFFF)
        {
            case 0x10000:
            case 0x20000:
            case 0x30000:
                return true;
            case 0x40000:
                if ((brand & 0xFF00) != 0x200)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// ターゲット設定を出力する
    /// </summary>
    /// <param name="instance"></param>
    public static void LogOutTargetSet(DataCenter instance)
    {
        LogRecord logger = new LogRecord(instance.LogWriter, instance.CurrentStation);
        // Reading the current target can reset the current index to 0 as a side effect.
        TargetSetData targetData = TargetSetReg.ReadCurrent();
        CorrectionPrmIO correctPrm = new CorrectionPrmIO();
        correctPrm.Read();

        // A height with no value is logged as 0.
        if (!targetData.HeightTarget.HasValue)
        {
            targetData.HeightTarget = 0;
        }
        // The type is logged through TargetTypeStr, the fixed log string, and accuracy by its enum
        // name rather than localised text.
        logger.LogOutTargetSet(
            targetData.AverageCount,
            targetData.PrismConst,
            1,
            targetData.TargetTypeStr,
            targetData.HeightTarget,
            targetData.Accuracy.ToString(),
            correctPrm.Temperature,
            correctPrm.Pressure);
    }
    /// <summary>
    /// 現在選択されているプリズム
    /// 0:プリズム１ <br />
    /// 1:プリズム２ <br />
    /// 2:プリズム３ <br />
    /// </summary>
    public static int CurrentSelected
    {
        get
        {
            // Defaults to 0 when absent; ReadCurrentRecordType and WriteCurrentRecordType map 0, 1
            // and 2 to the three record-type slots.
            return RegistryMgr.GetValue<int>(
              m_RegRoot, regCurrentSelected, 0);
        }

        set
        {
            RegistryMgr.SetValue<int>(
              m_RegRoot, regCurrentSelected, value);
        }
    }

    /// <summary>
    /// プリズムボタン１に対して割り当てられた番号
    /// (即ち、CurrentTarget00～CurrentTarget19のindex番号)
    /// </summary>
    public static int Target1Selected
    {
        get
        {
            // Defaults to record index 0 for button 1.
            return RegistryMgr.GetValue<int>(
              m_RegRoot, regTarget1Selected, 0);
        }

        set
        {
            RegistryMgr.SetValue<int>(
              m_RegRoot, regTarget1Selected, value);
        }
    }

    /// <summary>
    /// プリズムボタン２に対して割り当てられた番号
    /// (即ち、CurrentTarget00～CurrentTarget19のindex番号)
    /// </summary>
    public static int Target2Selected
    {
        get
        {
            // Defaults to record index 1, so the second button points at record 1 until set.
            return RegistryMgr.GetValue<int>(
              m_RegRoot, regTarget2Selected, 1);
        }

        set
        {
            RegistryMgr.SetValue<int>(
              m_RegRoot, regTarget2Selected, value);
        }
    }

    /// <summary>
    /// プリズムボタン３に対して割り当てられた番号
    /// (即ち、CurrentTarget00～CurrentTarget19のindex番号)
    /// </summary>
    public static int Target3Selected
    {
        get
        {
            // Defaults to record index 2.
            return RegistryMgr.GetValue<int>(
              m_RegRoot, regTarget3Selected, 2);
        }

        set
        {
            RegistryMgr.SetValue<int>(
              m_RegRoot, regTarget3Selected, value);
        }
    }

    /// <summary>
    /// プリズム定数の単位入力を変更 [true=0.1mm, false=mm]
    /// </summary>
    public static bool IsPrismDistance
    {
        // Static and not persisted: one value for the whole process, starting false, which selects
        // the whole-millimetre value name.
        get
        {
            return m_IsPrismDistance;
        }
        set
        {
            m_IsPrismDistance = value;
        }
    }

    /// <summary>
    /// ターゲットレジストリで指定したターゲットタイプからプリズム定数を取得
    /// </summary>
    /// <param name="targetType">ターゲットタイプ</param>
    /// <param name="targetIndex">ターゲット番号</param>
    /// <returns>プリズム定数</returns>
    public static Distance GetPrismConstByTargetType(TargetSetData.TargetTypeDefinition targetType, int targetIndex)
    {
        Distance PrismConst;
        
        // マイナス定数参照
        Distance iDir = -1.0;
        // Known types get fixed constants negated through iDir: Target360 gives -0.002, T360LED
        // -0.025, T360SL_LED -0.027, MT1000 -0.01, and the grouped types below 0.
        switch (targetType)
        {
            case TargetSetData.TargetTypeDefinition.Target360:
                PrismConst = iDir * 0.002;
                break;
            case TargetSetData.TargetTypeDefinition.T360LED:
                PrismConst = iDir * 0.025;
                break;
            case TargetSetData.TargetTypeDefinition.T360SL_LED:
                PrismConst = iDir * 0.027;
                break;
            case TargetSetData.TargetTypeDefinition.MT1000:
                PrismConst = iDir * 0.01;
                break;
            case TargetSetData.TargetTypeDefinition.DirectReflection:
            case TargetSetData.TargetTypeDefinition.RefSheet:
            case TargetSetData.TargetTypeDefinition.MultiTrack:
            case TargetSetData.TargetTypeDefinition.Acryl:
            case TargetSetData.TargetTypeDefinition.PrismPure:
            case TargetSetData.TargetTypeDefinition.Servo:
                PrismConst = iDir * 0;
                break;
            // Prism, Unknown and any unlisted value read the stored constant of record targetIndex
            // with the current mode's value name and rounding, defaulting to 0; targetIndex is
            // used only here.
            default:
                {
                    string valueName = GetValueName(targetIndex);
                    Distance roundFactor = m_IsPrismDistance ? 0.0001 : ConstantData.DistanceCoordinateRound;
                    PrismConst =
                        RegistryDistance.GetValue(valueName, PrismConstDistReg, new Distance(0), (double)roundFactor, Common.DistanceUnit.Meter);
                    break;
                }

        }
        return PrismConst;
    }

    /// <summary>
    /// ターゲットタイプ表示の文字列からMsrTargetに変換
    /// </summary>
    /// <param name="targetType">ターゲットタイプ</param>
    /// <returns>MsrTarget</returns>
    public static ObveDex.Mobile.Communications.TSControl.MsrTarget TargetTypeToMsrTarget(
      TargetSetData.TargetTypeDefinition targetType)
    {
      // Only DirectReflection and RefSheet have their own MsrTarget; every other type, Unknown
      // included, maps to TARGET_PR.
      switch (targetType)
      {
        case TargetSetData.TargetTypeDefinition.DirectReflection:
          return ObveDex.Mobile.Communications.TSControl.MsrTarget.TARGET_DR;
        case TargetSetData.TargetTypeDefinition.RefSheet:
          return ObveDex.Mobile.Communications.TSControl.MsrTarget.TARGET_RS;
        default:
          return ObveDex.Mobile.Communications.TSControl.MsrTarget.TARGET_PR;
      }
    }

    /// <summary>
    /// Prism-family types map to Prism; unlisted types such as MultiTrack, Acryl, PrismPure and
    /// Servo map to Unknown.
    /// </summary>
    public static MeasureTarget TargetTypeToMeasureTarget(TargetSetData.TargetTypeDefinition targetType)
    {
      switch (targetType)
      {
        case TargetSetData.TargetTypeDefinition.DirectReflection:
          return MeasureTarget.DirectReflection;
        case TargetSetData.TargetTypeDefinition.Prism:
        case TargetSetData.TargetTypeDefinition.Target360:
        case TargetSetData.TargetTypeDefinition.T360LED:
        case TargetSetData.TargetTypeDefinition.T360SL_LED:
        case TargetSetData.TargetTypeDefinition.MT1000:
          return MeasureTarget.Prism;
        case TargetSetData.TargetTypeDefinition.RefSheet:
          return MeasureTarget.RefSheet;
        case TargetSetData.TargetTypeDefinition.Unknown:
        default:
          return MeasureTarget.Unknown;
      }
    }

    /// <summary>
    /// 記録タイプの読み込み
    /// </summary>
    /// <returns></returns>
    private static TargetSetData.TargetRecordType ReadCurrentRecordType()
    {
        // Values other than 0, 1 or 2 keep Target1, which reads slot 0.
        int currentSelected = CurrentSelected;
        TargetSetData.TargetSelectState targetState = TargetSetData.TargetSelectState.Target1;
        switch (currentSelected)
        {
            case 0:
                targetState = TargetSetData.TargetSelectState.Target1;
                break;
            case 1:
                targetState = TargetSetData.TargetSelectState.Target2;
                break;
            case 2:
                targetState = TargetSetData.TargetSelectState.Target3;
                break;
        }

        return TargetSetReg.ReadRecordType(targetState);

    }

    /// <summary>
    /// 記録タイプの書き込み
    /// </summary>
    private static void WriteCurrentRecordType(TargetSetData data)
    {
        // Uses the same mapping as ReadCurrentRecordType so both touch the same slot.
        int currentSelected = TargetSetReg.CurrentSelected;
        TargetSetData.TargetSelectState targetState = TargetSetData.TargetSelectState.Target1;

        switch (currentSelected)
        {
            case 0:
                targetState = TargetSetData.TargetSelectState.Target1;
                break;
            case 1:
                targetState = TargetSetData.TargetSelectState.Target2;
                break;
            case 2:
                targetState = TargetSetData.TargetSelectState.Target3;
                break;
        }

        TargetSetReg.WriteRecordType(targetState, data.RecordType);
    }

    /// <summary>
    /// ターゲットHDの読み込み
    /// </summary>
    private static TargetSetData ReadHead()
    {
        TargetSetData m_TargetData = new TargetSetData();
        // ターゲットが0の場合はHDはDRとして扱う。
        m_TargetData = TargetSetReg.Read(0);
        // Clamps a stored negative average count to 1 so the head record is always usable;
        // ReadCurrent relies on this when it falls back here.
        if (m_TargetData.AverageCount < 0)
        {
            m_TargetData.AverageCount = 1;
        }

        // 2016/02/12 記録ボタン追加
        // 記録ボタン対応 記録ボタン利用判断
        m_TargetData.RecordType = ReadCurrentRecordType();

        return m_TargetData;
    }

    /// <summary>
    /// 設定値名を取得します
    /// </summary>
    /// <param name="index">設定値の番号</param>
    /// <returns>設定値名</returns>
    private static string GetValueName(int index)
    {
      // Joins root and key with the platform path separator and appends the index padded to two
      // digits, e.g. 7 gives a name ending in Target07; indexes over 99 get more digits.
      return System.IO.Path.Combine(m_RegRoot, m_RegKey) + index.ToString("00");
    }
  }
}
