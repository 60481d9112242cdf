/*
 * Builds the horizontal-angle setup screen, which shows the instrument's current horizontal angle
 * and offers a zero-set menu item plus an angle input. Setting an angle first asks for
 * confirmation when the station is already set up. It then sends the angle to the instrument, logs
 * it, and clears the station setup on both the data center and TSControl.Station. AddTSControl
 * must run before the instance SetHA0 and SetHAInput, because it is the only place that stores the
 * instrument. It also subscribes the supplied handler to angle changes, which RemoveTSControl
 * undoes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
  public class SetupHorizontalAngleView : BaseView
  {
    public enum MenuItem
    {
      HA0Set,
      // Names the Android screens use.
      SetHA0 = HA0Set,
    }

    public SetupHorizontalAngleView(DataCenter dataCenter)
    {
      this.DataCenter = dataCenter;
      this.Initialize();
    }


    private DataCenter DataCenter
    {
      set;
      get;
    }

    private TSControl TSControl
    {
      set;
      get;
    }

    private void Initialize()
    {
      #region [ビュー作成]

      this.ViewList = new List<BaseViewObject>();
      this.ViewTitle = Properties.Resources.HASetupTitle;
      this.LayoutType = LayoutType.SubMenu;
      this.ViewListTop = new List<BaseViewObject>();

      this.ViewHorizontalAngle = new ViewDetail();
      this.ViewHorizontalAngle.TextMain = Properties.Resources.Items_HA;
      // 90度を設定
      this.ViewHorizontalAngle.TextData = AppResources.ToString((Angle)90.0 / (Angle)180.0 * (Angle)Math.PI);
      this.ViewListTop.Add(this.ViewHorizontalAngle);

      var viewList = this.ViewList;
      ListTool.AddMenuItem(Resource.Drawable.StationZeroSet, Properties.Resources.HASetupTitle_HA0, SetupHorizontalAngleView.MenuItem.HA0Set, ref viewList);
      this.ViewInputHA = new ViewAngle();
      this.ViewInputHA.TextMain = Properties.Resources.HASetupTitle_HAInput;
      // The input field starts at zero.
      this.ViewInputHA.Item = new Angle(0);
      this.ViewList.Add(this.ViewInputHA);

      #endregion
    }

    public ViewDetail ViewHorizontalAngle { set; get; }
    public ViewAngle ViewInputHA { set; get; }

    /// <summary>
    /// Static form for callers that hold their own TSControl instead of this screen's.
    /// </summary>
    public static async Task<bool> SetHA0(DataCenter dataCenter, TSControl tsControl)
    {
      return (await IsSetHAngle(dataCenter)) && (SetHAngle(dataCenter, tsControl, 0.0.ToAngle()));
    }

    public async Task<bool> SetHA0()
    {
      // Uses the TSControl stored by AddTSControl. When it is null the instrument is not changed,
      // but the station setup is still cleared.
      return (await IsSetHAngle(this.DataCenter)) && (SetHAngle(this.DataCenter, this.TSControl, 0.0.ToAngle()));
    }

    public async Task<bool> SetHAInput()
    {
      return (await IsSetHAngle(this.DataCenter)) && (SetHAngle(this.DataCenter, this.TSControl, this.ViewInputHA.Item));
    }

    private static async Task<bool> IsSetHAngle(DataCenter dataCenter)
    {
      // Returns false without asking when the data center or station is missing. A station not yet
      // set up passes straight through. A set-up one passes only if the user confirms clearing it,
      // and the short-circuit skips the question otherwise.
      return (dataCenter != null && dataCenter.CurrentStation != null) &&
         ((false == dataCenter.CurrentStation.SetupDone) || (await MesBox.ShowQuestionAsync(Properties.Resources.HASetupMessage_ClearStationSetup)));
    }

    private static bool SetHAngle(DataCenter dataCenter, TSControl tsControl, Angle ha)
    {
      // TSControlにHA設定
      if (tsControl != null)
      {
        // The log entry is written only when both a log writer and a current station exist.
        tsControl.SetHAngle(ha);
        if (dataCenter.LogWriter != null && dataCenter.CurrentStation != null)
        {
          LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
          log.LogWriteSetHA(ha);
        }
      }

      if (dataCenter != null && dataCenter.CurrentStation != null)
      {
        dataCenter.CurrentStation.ClearSetup();
      }

      // Setup is also cleared on the station held by TSControl.Station.
      if (TSControl.Station != null)
      {
        TSControl.Station.ClearSetup();
      }

      // When the sort settings use instrument coordinates, the visible map entities are refreshed
      // from them. The method always reports success.
      var sortItemData = new SortItemData();
      sortItemData.ReadSortType(dataCenter);
      if (sortItemData.UseInstrumentCoord)
      {
        dataCenter.SetVisibleMapEntitiy(sortItemData);
      }
      return true;
    }
    
    public bool AddTSControl(EventHandler angleChanedFunc, ref TSControl tsControl)
    {
      if (tsControl != null && angleChanedFunc != null)
      {
        // The handler is invoked once right away, so the display shows the current angle without
        // waiting for an event. If either argument is null, nothing changes and the method returns
        // false.
        tsControl.AngleChanged += angleChanedFunc;
        tsControl.AngleUpdateEnabled = true;
        this.TSControl = tsControl;
        angleChanedFunc(this, EventArgs.Empty);
        return true;
      }
      return false;
    }

    public bool RemoveTSControl(EventHandler angleChanedFunc, ref TSControl tsControl)
    {
      if (tsControl != null)
      {
        // Disables updates and detaches the handler, but leaves the stored TSControl in place.
        tsControl.AngleUpdateEnabled = false;
        tsControl.AngleChanged -= angleChanedFunc;
        return true;
      }
      return false;
    }

    public void OnAngleChanged()
    {
      try
      {
        if (this.TSControl != null && this.DataCenter != null && this.DataCenter.CurrentStation != null)
        {
          // Shows the measured HA formatted against the current station's backsight angle. Any
          // exception is reported in a message box rather than rethrown.
          this.ViewHorizontalAngle.TextData = AppResources.ToStringHA(this.TSControl.MeasureAngleData.HA, this.DataCenter.CurrentStation.BackSightAngle);
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }

    public override void OnInitialzeView()
    {
    }
  }
}
