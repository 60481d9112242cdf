/*
 * Holds the shared state of one offset measurement, which the measuring screens read: its type, up
 * to three observations and an offset slope distance.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
  public class BasicMeasureOffsetLogic
  {
    /// <summary>
    /// Values are cast to int and stored in the offset record, so order matters: Angle is 0 and
    /// Target is 7. The later names are aliases, so FarPointBase equals None and CylinderRadius
    /// equals CylinderDetail.
    /// </summary>
    public enum OffsetType
    {
      Angle,
      HD,
      None,
      SD,
      CylinderNormal,
      CylinderDetail,
      Tape,
      Target,
      FarPointBase = None,
      CylinderVertical = CylinderNormal,
      CylinderRadius = CylinderDetail,
      Cylinder_ReferencePoint_SD = CylinderDetail,
    }

    private BasicMeasureOffsetLogic()
    {
    }
  
    public BasicMeasureOffsetLogic(DataCenter dataCenter)
    {
      this.DataCenter = dataCenter;
    
      // The instances must exist before Clear, which empties them in place rather than replacing
      // them.
      TSRawData1 = new TSRawData();
      TSRawData2 = new TSRawData();
      TSRawData3 = new TSRawData();
      Clear();
    }

    public DataCenter DataCenter
    {
      private set;
      get;
    }

    public OffsetType BasicMeasureOffsetType
    {
      get;
      set;
    }

    public TSRawData TSRawData1
    {
      get;
      set;
    }

    public TSRawData TSRawData2
    {
      get;
      set;
    }

    public TSRawData TSRawData3
    {
      get;
      set;
    }

    public Distance OffsetSD
    {
      get;
      set;
    }

    /// <summary>
    /// Resets the observations and sets OffsetSD to Distance.DataEmpty. BasicMeasureOffsetType is
    /// left unchanged.
    /// </summary>
    public void Clear()
    {
      this.TSRawData1.Empty();
      this.TSRawData2.Empty();
      this.TSRawData3.Empty();
      this.OffsetSD = Distance.DataEmpty;
    }
  }
}
