/*
 * Pushes a TargetSetData onto a TSControl: SetTSControl copies the averaging count and prism
 * constant, maps the target type, sets prism type and ID through SetPrismTypeAndID, then chooses
 * the auto-lock mode. The two static mappers turn a target type into the instrument's MsrTarget
 * and into MeasureTarget.
 */
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
  /// <summary>
  /// ターゲット設定ツールクラス
  /// </summary>
  public class TargetSetTool
  {
    /// <summary>
    /// TSControlへターゲット設定を行う
    /// </summary>
    /// <param name="tsConrtol">設定するTSControl</param>
    /// <param name="targetSetData">設定値</param>
    public static void SetTSControl(TSControl tsConrtol, TargetSetData targetSetData)
    {
      // Does nothing when either argument is null.
      if (tsConrtol != null && targetSetData != null)
      {
        tsConrtol.AverageCount = targetSetData.AverageCount;
        tsConrtol.PrismConst = targetSetData.PrismConst;
        tsConrtol.TargetType = TargetTypeToMsrTarget(targetSetData.TargetType);

        // 2016/11/02 器械連携対応
        // PrismIDとPrismTypeの設定
        SetPrismTypeAndID(tsConrtol, targetSetData);

        // DirectReflection always turns auto-lock off; every other type first switches the laser
        // pointer off if it is on, then applies the stored hardware auto-lock setting, read fresh
        // on each call.
        if (targetSetData.TargetType == TargetSetData.TargetTypeDefinition.DirectReflection)
        {
            tsConrtol.SetAutoLockMode(false);
        }
        else
        {
            if (tsConrtol.LaserPointer == TSControl.HardwareSwitch.ON)
            {
                // レーザーポインター＝ＯＮではデュアルレーザーを使用しないため、
                // いったんOFFに変更する。
                tsConrtol.LaserPointer = TSControl.HardwareSwitch.OFF;
            }
            HardwarePrmIO hardwarePrm = new HardwarePrmIO();    //2014.08.19 upd
            hardwarePrm.Read();
            tsConrtol.SetAutoLockMode(hardwarePrm.AutoLock);     //2014.08.19 upd
        }


      }
    }
    
    // 2016/11/02 器械連携対応
    // PrismIDとPrismTypeの設定
    public static void SetPrismTypeAndID(TSControl tsConrtol, TargetSetData targetSetData)
    {
        // These defaults hold for every type not listed below, e.g. DirectReflection or RefSheet
        // send IM_PRISM with ID 0 and no NDA flag.
        TSControl.TPrismType prismType = TSControl.TPrismType.IM_PRISM;
        int prismId = 0;
        bool hasPrismNDA = false;

        // ターゲットタイプで、プリズムタイプ、IDBが変わる
        switch (targetSetData.TargetType)
        {
            case TargetSetData.TargetTypeDefinition.Prism:
                prismType = TSControl.TPrismType.IM_PRISM;
                break;
            case TargetSetData.TargetTypeDefinition.Target360:
                prismType = TSControl.TPrismType.IM_SPLIT;
                prismId = targetSetData.PrismID;
                // A zero PrismID falls back to IM_PRISM: Target360 with PrismID 0 sends IM_PRISM
                // and 0, with 4 it sends IM_SPLIT and 4.
                if (prismId == 0 && prismType == TSControl.TPrismType.IM_SPLIT)
                {
                    prismType = TSControl.TPrismType.IM_PRISM;
                }

                break;
            case TargetSetData.TargetTypeDefinition.T360LED:
            case TargetSetData.TargetTypeDefinition.T360SL_LED:
                prismType = TSControl.TPrismType.IM_OSCAR;
                prismId = targetSetData.PrismID;
                hasPrismNDA = true;
                // A zero PrismID is sent as 1 for these types.
                if (prismId == 0)
                {
                    prismId = 1;
                }
                // IM_OSCAR is kept only when the instrument's EDM is DRPlus; otherwise
                // IM_LIGHTHOUSE is sent, still with the NDA flag set.
                if (tsConrtol.InstInformation.EDM != TSControl.EDMType.DRPlus)
                {
                    prismType = TSControl.TPrismType.IM_LIGHTHOUSE;
                }
                break;
            case TargetSetData.TargetTypeDefinition.MT1000:
                prismType = TSControl.TPrismType.IM_LIGHTHOUSE;
                prismId = targetSetData.PrismID;
                if (prismId == 0)
                {
                    prismId = 1;
                }
                break;

        }

        tsConrtol.SetPrismTypeAndID(prismType, prismId, hasPrismNDA);
    }

    /// <summary>
    /// ターゲットタイプ表示の文字列からMsrTargetに変換
    /// </summary>
    /// <param name="targetType">ターゲットタイプ</param>
    /// <returns>MsrTarget</returns>
    public static  ObveDex.Mobile.Communications.TSControl.MsrTarget TargetTypeToMsrTarget(
      TargetSetData.TargetTypeDefinition targetType)
    {
      // DirectReflection and RefSheet have their own codes; all other types map to TARGET_PR.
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
    /// Prism-family types map to Prism; MultiTrack, Acryl, PrismPure and Servo are not listed and
    /// map to Unknown.
    /// </summary>
    public static MeasureTarget  TargetTypeToMeasureTarget(
      TargetSetData.TargetTypeDefinition targetType)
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
  }
}
