/*
 * Edits a break point on the road centre line. The user enters a cumulative distance and the name
 * of the following point; the view shows the preceding point name and the offset, both computed by
 * BrakeTool. Changing the distance refreshes the preceding name, and changing the following name
 * refreshes the offset from both names. OnInitialzeView resets every field and, when ID is
 * positive and Index is -1, loads the stored break point into EditBrake and the fields. OnDoWork
 * validates and records through a new BrakeTool and returns the result as an already completed
 * task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
  /// <summary>
  /// 道路中心線入力ビュークラス(折線点入力)
  /// </summary>
  public class RoadCenterLineInputBrakeView : BaseRoadCenterLineInputView
  {
    /// <summary>
    /// 初期化（隠す）
    /// </summary>
    private RoadCenterLineInputBrakeView() : base()
    {
    }


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RoadCenterLineInputBrakeView(DataCenter dataCenter)
      : base(dataCenter)
    {
      // Runs after the base constructor has set DataCenter, and replaces the base's ViewList.
      Initialize();
    }

    /// <summary>
    /// インスタンスの初期化
    /// </summary>
    private void Initialize()
    {
      ViewList = new List<BaseViewObject>();

      ViewTitle = Resources.RoadManagerBrake_Point;

      //-折点を登録したい測点
      ViewCumulative = new ViewDistance();
      ViewCumulative.TextMain = Resources.CommonRoad_Cumulative;
      // Negative distances are allowed, from -99999.99 up to 999999.99.
      ViewCumulative.Min = (Distance)(-99999.99);
      ViewCumulative.Max = (Distance)999999.99;
      ViewList.Add(ViewCumulative);

      //-前の測点
      ViewPointNameBefore = new ViewString();
      ViewPointNameBefore.TextMain = Resources.RoadManagerBrake_Before;
      // The preceding name is read-only because cumulativeChanged computes it.
      ViewPointNameBefore.ReadOnly = true;
      ViewList.Add(ViewPointNameBefore);

      //-後ろの折点名称
      ViewPointNameAfter = new ViewString();
      ViewPointNameAfter.TextMain = Resources.RoadManagerBrake_After;
      ViewList.Add(ViewPointNameAfter);

      //-測点のずれ
      ViewDiffCumulative = new ViewDistance();
      ViewDiffCumulative.TextMain = Resources.RoadManagerBrake_Offset;
      ViewDiffCumulative.ReadOnly = true;
      ViewList.Add(ViewDiffCumulative);

      // ViewModelの初期化
      ViewCumulative.SelectedChanged += cumulativeChanged;
      ViewPointNameAfter.SelectedChanged += pointNameAfterChanged;
    }

    /// <summary>
    /// 累加距離のSelectedChanged処理
    /// </summary>
    private void cumulativeChanged(object sender, EventArgs e)
    {
      try
      {
        // EditBrake is null unless a stored break point was loaded. Exceptions are shown in a
        // message box instead of escaping from the event.
        ViewPointNameBefore.Item = BrakeTool.GetPointNameBefore(DataCenter, EditBrake, ViewCumulative.Item);
      }
      catch (Exception ex)
      {
        MesBox.ShowUnexpected(ex);
      }
    }

    /// <summary>
    /// 後ろの折点名称のSelectedChanged処理
    /// </summary>
    private void pointNameAfterChanged(object sender, EventArgs e)
    {
      try
      {
        // The offset uses the current preceding name, so it reflects the last distance change.
        ViewDiffCumulative.Item = BrakeTool.GetDiffCumulative(DataCenter, ViewPointNameBefore.Item, ViewPointNameAfter.Item);
      }
      catch (Exception ex)
      {
        MesBox.ShowUnexpected(ex);
      }
    }

    /// <summary>
    /// 編集する折点DB登録OBJ
    /// </summary>
    private DbBrake EditBrake { get; set; }

    /// <summary>
    /// 累加距離 View
    /// </summary>
    public ViewDistance ViewCumulative { get; private set; }

    /// <summary>
    /// 前の折点名称 View
    /// </summary>
    public ViewString ViewPointNameBefore { get; private set; }

    /// <summary>
    /// 後ろの折点名称 View
    /// </summary>
    public ViewString ViewPointNameAfter { get; private set; }

    /// <summary>
    /// 離れ距離 View
    /// </summary>
    public ViewDistance ViewDiffCumulative { get; private set; }


    /// <summary>
    /// ビューの初期化
    /// </summary>
    public override void OnInitialzeView()
    {
      int id = ID;
      int index = Index;

      // 現在編集中情報の初期化
      EditBrake = null;

      // 各ビューの初期化
      ViewCumulative.Item = Distance.DataEmpty;
      ViewPointNameBefore.Item = string.Empty;
      // The following name starts as the project's point prefix.
      ViewPointNameAfter.Item = DataCenter.PointPrefixInfo.PrefixNO;
      ViewDiffCumulative.Item = Distance.DataEmpty;

      // 編集データを探す
      if (id > 0
        && index == -1)
      {
        DbBrake dbBrake = DbBrake.SearchDB(DataCenter.DBConnection, id);
        // If no break point matches the ID, the fields stay reset and EditBrake stays null.
        if (dbBrake != null)
        {
          EditBrake = dbBrake;

          Distance cumulative    = Distance.DataEmpty;
          string   pointNameBefore = string.Empty;
          string   pointNameAfter  = string.Empty;
          Distance diffCumulative  = Distance.DataEmpty;

          // The four values come back through ref; any value not set stays at its reset default.
          BrakeTool.InitializeData(DataCenter, EditBrake, ref cumulative, ref pointNameBefore, ref pointNameAfter, ref diffCumulative);

          ViewCumulative.Item = cumulative;
          ViewPointNameBefore.Item = pointNameBefore;
          ViewPointNameAfter.Item = pointNameAfter;
          ViewDiffCumulative.Item = diffCumulative;
        }
      }
    }

    /// <summary>
    /// 処理（baseの抽象メソッド）
    /// </summary>
    public override Task<bool> OnDoWork()
    {
      int index = Index;

      // The work is synchronous; its result is wrapped in a completed task, so awaiting OnDoWork
      // returns at once.
      bool ret = DoWorkAddMain(DataCenter, EditBrake, ViewCumulative.Item, ViewPointNameBefore.Item, ViewPointNameAfter.Item);
      var tcs = new TaskCompletionSource<bool>();
      tcs.SetResult(ret);
      return tcs.Task;
    }

    /// <summary>
    /// 処理（折点追加登録）
    /// </summary>
    /// <param name="dataCenter">dataCenter</param>
    /// <param name="editBrake">編集する折点DB登録OBJ</param>
    /// <param name="cumulative">累加距離</param>
    /// <param name="pointNameBefore">前の折点名称</param>
    /// <param name="pointNameAfter">後ろの折点名称</param>
    /// <returns>処理状況</returns>
    private static bool DoWorkAddMain(DataCenter dataCenter, DbBrake editBrake, Distance cumulative, string pointNameBefore,string pointNameAfter)
    {
      BrakeTool tool = new BrakeTool(dataCenter);

      // Record runs only when CheckInputData returns true, because && stops at the first false.
      return tool.CheckInputData(editBrake, cumulative, pointNameBefore, pointNameAfter) &&
        tool.Record();
    }

    /// <summary>
    /// データ取得
    /// </summary>
    public override void OnGetViewData()
    {
      // 特に何もしない
    }
  }
}
