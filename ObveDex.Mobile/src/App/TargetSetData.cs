using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
  /// <summary>
  /// ターゲット設定情報クラス
  /// </summary>
  public class TargetSetData
  {
    /// <summary>
    /// ターゲット追尾モード
    /// </summary>
    public enum TargetSelectState
    {
      /// <summary>ターゲットの追尾は行わない</summary>
      None = 0,
      /// <summary>ターゲットの追尾する場合。;ターゲット１</summary>
      Target1,
      /// <summary>ターゲットの追尾する場合。;ターゲット２</summary>
      Target2,
      /// <summary>ターゲットの追尾する場合。;ターゲット３</summary>
      Target3,
    }

    /// <summary>
    /// ターゲットタイプ
    /// </summary>
    public enum TargetTypeDefinition
    {
      /// <summary>プリズム</summary>
      Prism,
      /// <summary>非プリズム</summary>
      DirectReflection,
      /// <summary>ノンプリズム</summary>
      RefSheet,
      /// <summary>プリズム360度</summary>
      Target360,
      /// <summary>プリズム360度（LED）</summary>
      T360LED,
      /// <summary>プリズム360度SL（LED）</summary>
      T360SL_LED,
      /// <summary>プリズムMT1000（LED）</summary>
      MT1000,
      /// <summary> マルチトラック </summary>
      MultiTrack,
      /// <summary> プリズム（アクリル） </summary>
      Acryl,
      /// <summary> プリズム（Pure）</summary>
      PrismPure,
      /// <summary> サーボ </summary>
      Servo,
      /// <summary>不正な設定</summary>
      Unknown,
      // Names the Android screens use.
      ONE_PRISM = Prism,
      WIDE_PRISM = Target360,
    }

    /// <summary>
    /// 記録ボタンで取っているか
    /// </summary>
    /// <remarks>
    /// 2016/02/12 記録ボタン追加
    /// 記録ボタン対応 記録ボタン利用判断
    /// </remarks>

    public enum TargetRecordType
    {
        /// <summary>手動操作で実行</summary>
        Manual = 0,
        /// <summary>設定で実行</summary>
        Check = 1,
        /// <summary>下の段から押下</summary>
        Record,
        // Names the Android screens use.
        Data = Record,
    }

    private TargetTypeDefinition m_TargetType;

    private TargetSelectState m_TargetSelectedState;

    /// <summary>
    /// 補正回数
    /// </summary>
    private int m_AverageCount = 1;

    /// <summary>
    /// プリズム定数
    /// 單位：M
    /// </summary>
    private Distance m_PrismConst = 0;

    /// <summary>
    /// 器械目標高
    /// </summary>
    private Distance m_HeightTarget = 0;

    /// <summary>
    /// 測定オプション
    /// </summary>
    private MeasureAccuracy m_Accuracy = MeasureAccuracy.Normal;

  
    //2016/02/12 記録ボタン追加
    //記録ボタン対応 記録ボタン利用判断

    /// <summary>
    /// 記録タイプ
    /// </summary>
    private TargetRecordType m_RecordType = TargetRecordType.Check;
    /// <summary>
    /// 補正回数文字列
    /// </summary>
    private string m_AverageCountStr = "1";

    /// <summary>
    /// ターゲットタイプ文字列
    /// </summary>
    private string m_TargetTypeStr = string.Empty;

    /// <summary>
    /// 測定オプション文字列文字列
    /// </summary>
    private string m_AccuracyStr = string.Empty;

    //2016/02/12 記録ボタン追加
    //記録ボタン対応 記録ボタン利用判断
    /// <summary>
    /// 記録タイプ文字列文字列
    /// </summary>
    private string m_RecordTypeStr = string.Empty;

    public TargetSetData()
    {
      // Runs the property setters, so the display strings match the values from the start.
      SetDefault();
    }

    /// <summary>
    /// 繰り返し補正回数
    /// 0の場合は繰り返し。
    /// </summary>
    public int AverageCount
    {
      get { return m_AverageCount; }
      set
      {
        m_AverageCount = value;
        // 0 means continuous measuring and is shown as the localized "continuous" text instead of
        // a number.
        if (value == 0)
        {
          m_AverageCountStr = Properties.Resources.TargetSet_Contious;
        }
        else
        {
          m_AverageCountStr = m_AverageCount.ToString();
        }
      }
    }

    /// <summary>
    /// ターゲットタイプ
    /// </summary>
    public TargetTypeDefinition TargetType
    {
      get { return m_TargetType; }
      set
      {
        m_TargetType = value;
        // The log text is kept in step with every assignment, including those from SetDefault and
        // Copy.
        m_TargetTypeStr = ConvertTargetTypeDefinitionToLogTargetTypeStr(m_TargetType);
      }
    }

    /// <summary>
    /// ターゲットタイプをログ表示用の文字列に変換
    /// </summary>
    /// <param name="input">変換する値</param>
    /// <returns>変換した値</returns>
    private static string ConvertTargetTypeDefinitionToLogTargetTypeStr(TargetSetData.TargetTypeDefinition input)
    {
        // Only DirectReflection and Target360 get their own text. RefSheet and every other type
        // log as "Prism".
        switch (input)
        {
            // Prismは"Prism"
            case TargetSetData.TargetTypeDefinition.Prism:
            default:
                return "Prism";

            // DirectReflectionは"NonePrisme"
            case TargetSetData.TargetTypeDefinition.DirectReflection:
                return "NonePrisme";

            // RefSheetは"Prism"
            case TargetSetData.TargetTypeDefinition.RefSheet:
                return "Prism";

            // Target360は "360Prism"
            case TargetSetData.TargetTypeDefinition.Target360:
                return "360Prism";
        }
    }
    /// <summary>
    /// プリズム定数
    /// E7書き込み単位はｍ
    /// </summary>
    public Distance PrismConst
    {
      get
      {
        return m_PrismConst;
      }
      set
      {
        m_PrismConst = value;
      }
    }

    /// <summary>
    /// 器械目標高
    /// E7書き込み単位はｍ
    /// </summary>
    public Distance HeightTarget
    {
      get
      {
        return m_HeightTarget;
      }
      set
      {
        m_HeightTarget = value;
      }
    }

    /// <summary>
    /// 測定オプション
    /// </summary>
    public MeasureAccuracy Accuracy
    {
      get { return m_Accuracy; }
      set
      {
        m_Accuracy = value;
        m_AccuracyStr = AccuracyToString(m_Accuracy);
      }
    }

    /// <summary>
    /// ターゲットの追尾状態
    /// </summary>
    public TargetSelectState TargetSelectedState
    {
      get { return this.m_TargetSelectedState; }
      set { this.m_TargetSelectedState = value; }
    }

    /// <summary>
    /// 記録タイプ
    /// </summary>
    /// <remarks>2016/02/12 記録ボタン追加</remarks>
    public TargetRecordType RecordType
    {
      get { return this.m_RecordType; }
      set
      {
        this.m_RecordType = value;
        this.m_RecordTypeStr = RecordTypeToString(value);
      }
    }

    /// <summary>
    /// PrismID(IDB数)
    /// </summary>
    public int PrismID { get; set; }

    /// <summary>
    /// 補正回数文字列を取得
    /// </summary>
    public string AverageCountStr
    {
      get
      {
        return m_AverageCountStr;
      }
    }

    /// <summary>
    /// ターゲットタイプの文字列を取得
    /// </summary>
    public string TargetTypeStr
    {
      get
      {
        return m_TargetTypeStr;
      }
    }

    /// <summary>
    /// 測定オプションの文字列を取得
    /// </summary>
    public string AccuracyStr
    {
      get
      {
        return m_AccuracyStr;
      }
    }

    /// <summary>
    /// 記録タイプの文字列を取得
    /// </summary>
    public string RecordTypeStr
    {
      get
      {
        return m_RecordTypeStr;
      }
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    public   void SetDefault()
    {

        // Goes through the setters so the count, type, accuracy and record type strings are
        // refreshed too.
        AverageCount = 1;
        TargetType = TargetTypeDefinition.Prism;
        PrismConst = 0;
        HeightTarget = 0;
        Accuracy = MeasureAccuracy.Normal;
        // None until ReadList marks the entries assigned to the buttons.
        this.TargetSelectedState = TargetSelectState.None;
        // 2016/02/12 記録ボタン追加
        // 記録ボタン対応 記録ボタン利用判断
        this.RecordType = TargetRecordType.Check;

        // 2016/11/02 器械連携対応
        // PrismID
        this.PrismID = 0;
    }

    /// <summary>
    /// 別の値をコピーする
    /// </summary>
    /// <param name="input">コピーする値</param>
    public void Copy(TargetSetData input)
    {
        // Count, type, accuracy and record type go through setters to refresh their strings. The
        // distances are copied straight into the fields.
        AverageCount = input.AverageCount;
        TargetType = input.TargetType;
        m_PrismConst = input.PrismConst;
        m_HeightTarget = input.HeightTarget;
        Accuracy = input.m_Accuracy;
        this.TargetSelectedState = input.TargetSelectedState;
        // 2016/02/12 記録ボタン追加
        // 記録ボタン対応 記録ボタン利用判断
        this.RecordType = input.RecordType;
        
        // 2016/11/02 器械連携対応
        // PrismID
        this.PrismID = input.PrismID;
    }

    /// <summary>
    /// ターゲットタイプを文字列に変換
    /// </summary>
    /// <param name="input">変換する値</param>
    /// <returns>変換した値</returns>
    private string TargetTypeToString(TargetTypeDefinition input)
    {
      // MultiTrack, Acryl, PrismPure, Servo and Unknown have no text and give an empty string.
      switch (input)
      {
        // Prismはローカル化テーブルを参照
        case TargetTypeDefinition.Prism:
          return Properties.Resources.TargetSet_TargetTypePrism;

        // RefSheetはローカル化テーブルを参照
        case TargetTypeDefinition.RefSheet:
          return Properties.Resources.TargetSet_TargetTypeRefSheet;

        // DirectReflectionはローカル化テーブルを参照
        case TargetTypeDefinition.DirectReflection:
          return Properties.Resources.TargetSet_TargetTypeDirectReflection;
        // プリズム 360度をローカル化テーブルを参照
        case TargetTypeDefinition.Target360:
          return Properties.Resources.TargetSet_TargetTypePrism360;
        // T360 LED をローカル化テーブルを参照
        case TargetTypeDefinition.T360LED:
          return Properties.Resources.TargetSet_TargetTypeT360LED;
        // T360 SL LED をローカル化テーブルを参照
        case TargetTypeDefinition.T360SL_LED:
          return Properties.Resources.TargetSet_TargetTypeT360SL_LED;
        // MT1000 LED をローカル化テーブルを参照
        case TargetTypeDefinition.MT1000:
          return Properties.Resources.TargetSet_TargetTypeMT1000;
      }

      // その他はString.Emptyを返却
      return string.Empty;
    }

    /// <summary>
    /// 測定オプションを文字列に変換
    /// </summary>
    /// <param name="input">変換する値</param>
    /// <returns>変換した値</returns>
    private static string AccuracyToString(MeasureAccuracy input)
    {
      // Any accuracy other than the three listed gives an empty string.
      switch (input)
      {
        // ノーマルはローカル化テーブルを参照
        case MeasureAccuracy.Normal:
          return Properties.Resources.TargetSet_AccuracyNormal;

        // 精測はローカル化テーブルを参照
        case MeasureAccuracy.Accurate:
          return Properties.Resources.TargetSet_AccuracyAccurate;

        // 迅測はローカル化テーブルを参照
        case MeasureAccuracy.coarse:
          return Properties.Resources.TargetSet_AccuracyCoarse;
      }

      // その他はString.Emptyを返却
      return string.Empty;
    }

    /// <summary>
    /// 記録タイプを文字列に変換
    /// </summary>
    /// <param name="input">変換する値</param>
    /// <returns>変換した値</returns>
    private static string RecordTypeToString(TargetRecordType input)
    {
        switch (input)
        {
            // Manualはローカル化テーブルを参照
            case TargetRecordType.Manual:
                return Properties.Resources.TargetSet_RecordTypeManual;

            // Checkはローカル化テーブルを参照
            case TargetRecordType.Check:
                return Properties.Resources.TargetSet_RecordTypeCheck;

            // Recordはローカル化テーブルを参照
            case TargetRecordType.Record:
                return Properties.Resources.TargetSet_RecordTypeRecord;
        }

        // その他はString.Emptyを返却
        return string.Empty;
    }

    /// <summary>文字列 精測</summary>
    public static string Accuracy_Accurate
    { get { return Properties.Resources.TargetSet_AccuracyAccurate; } }
    /// <summary>文字列 迅測</summary>
    public static string Accuracy_Coarse
    { get { return Properties.Resources.TargetSet_AccuracyCoarse; } }
    /// <summary>文字列 ノーマル</summary>
    public static string Accuracy_Normal
    { get { return Properties.Resources.TargetSet_AccuracyNormal; } }


    /// <summary>文字列 チェック</summary>
    public static string RecordType_Check
    { get { return Properties.Resources.TargetSet_RecordTypeCheck; } }
    /// <summary>文字列 手動</summary>
    public static string RecordType_Manual
    { get { return Properties.Resources.TargetSet_RecordTypeManual; } }
    /// <summary>文字列 記録</summary>
    public static string RecordType_Record
    { get { return Properties.Resources.TargetSet_RecordTypeRecord; } }


    /// <summary>文字列 プリズムNon</summary>
    public static string Target_NonePrism
    { get { return Properties.Resources.TargetSet_TargetTypeDirectReflection; } }
    /// <summary>文字列 プリズム</summary>
    public static string Target_Prism
    { get { return Properties.Resources.TargetSet_TargetTypePrism; } }
    /// <summary>文字列 プリズム360度</summary>
    public static string Target_Prism360
    { get { return Properties.Resources.TargetSet_TargetTypePrism360; } }
    /// <summary>文字列 RefSheet</summary>
    public static string Target_RefSheet
    { get { return Properties.Resources.TargetSet_TargetTypeRefSheet; } }
    /// <summary>文字列 繰り返し</summary>
    public static string Contious
    { get { return Properties.Resources.TargetSet_Contious; } }

    /// <summary>文字列 "プリズムLED"</summary>
    public static string Target_PrismT360LED
    { get { return Properties.Resources.TargetSet_TargetTypeT360LED; } }
    /// <summary>文字列 "プリズム SL LED"</summary>
    public static string Target_PrismT360SL_LED
    { get { return Properties.Resources.TargetSet_TargetTypeT360SL_LED; } }
    /// <summary>文字列 "プリズム MT1000"</summary>
    public static string Target_PrismMT1000
    { get { return Properties.Resources.TargetSet_TargetTypeMT1000; } }
  }
}
