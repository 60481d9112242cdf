/*
 * Sets up the initial-settings pages. Each page creates its own view and tells that view to do its
 * work when the page is torn down. BaseInitSettFragment reaches the subclass's OnDoWork from
 * OnDestroyOptionsMenu, but only when the page sits inside a parent fragment, and from OnDestroy
 * in every case. Each subclass checks that Instance is the view type it created before calling
 * DoWork on it. InitSettGNSSActivity hosts InitSettGNSSTabFragment, which shows four of these
 * pages as tabs in the order they are added.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
  public abstract class BaseInitSettFragment : BaseFragment
  {
    /// <summary>
    /// Each page implements this to pass its pending work to its view. Both teardown hooks below
    /// call it, so for a page nested in a parent fragment it can run twice.
    /// </summary>
    public abstract void OnDoWork();

    public override void OnDestroyOptionsMenu()
    {
      try
      {
        base.OnDestroyOptionsMenu();

        // ParentFragment is non-null when the page is hosted inside another fragment, such as a
        // tab container. Only then does closing the options menu trigger the work.
        if (ParentFragment != null)
        {
          CallDoWork();
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }

    public override void OnDestroy()
    {
      try
      {
        base.OnDestroy();

        // Runs after base.OnDestroy whether or not a parent fragment exists.
        CallDoWork();
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }

    /// <summary>
    /// Errors from OnDoWork are reported here. The callers' own catch blocks therefore only see
    /// failures from their base calls.
    /// </summary>
    private void CallDoWork()
    {
      try
      {
        OnDoWork();
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }
  }

  // GNSSのみ
  public class InitSettCoordFragment : BaseInitSettFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      return new InitSettCoordView();
    }
    #endregion

    #region 動作
    public override void OnDoWork()
    {
      try
      {
        // The pattern match also excludes a null Instance. In that case, or when the type differs,
        // nothing is done.
        if (Instance is InitSettCoordView instance)
        {
          instance.DoWork();
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }
    #endregion
  }
  // GNSSのみ
  public class InitSettDisplayFragment : BaseInitSettFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      return new InitSettDisplayView();
    }
    #endregion

    #region 動作
    public override void OnDoWork()
    {
      try
      {
        if (Instance is InitSettDisplayView instance)
        {
          instance.DoWork();
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }
    #endregion
  }

  #region 単位 入出力フォーマット


  // 単位 入出力フォーマット
  public class InitSettUnitFragment : BaseInitSettFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      return new InitSettUnitView();
    }
    #endregion

    #region 動作
    public override void OnDoWork()
    {
      try
      {
        if (Instance is InitSettUnitView instance)
        {
          instance.DoWork();
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }
    #endregion
  }
  #endregion

  // 機械高補正 GNSSのみ
  [Activity]
  public class InitSettGNSSActivity : BaseActivity
  {
     public override string ApplicationTitle
    {
      get { return AppResources.MainMenu_Utility_InitSett; }
    }

    protected override void OnCreate(Bundle bundle)
    {
      try
      {
        base.OnCreate(bundle);
        // The activity holds no page content of its own. It only starts the GNSS tab container.
        StartFragment(bundle, typeof(InitSettGNSSTabFragment));
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }

  }

  // 機械高補正 GNSSのみ
  public class InitSettGNSSTabFragment : BaseTabFragment
  {
    public override void OnCreate(Bundle savedInstanceState)
    {
      try
      {
        base.OnCreate(savedInstanceState);

        // 表示するメニュー
        TabContent menu1 = new TabContent(
          typeof(InitSettCoordFragment),
          InitSettCoordView.TabName
          );
        // Tabs appear in the order of the Add calls below: coordinates, display, record, model.
        TabContent menu2 = new TabContent(
          typeof(InitSettDisplayFragment),
          InitSettDisplayView.TabName
          );
        TabContent menu11 = new TabContent(
          typeof(InitSettRecordGNSSFragment),
          InitSettRecordView.TabName
          );
        TabContent menu12 = new TabContent(
          typeof(InitSettModelGNSSFragment),
          InitSettModelView.TabName
          );


        // メニュー追加
        TabContentList.Add(menu1);
        TabContentList.Add(menu2);
        TabContentList.Add(menu11);
        TabContentList.Add(menu12);
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }



  }
  // 補正データ GNSS
  public class InitSettCorrectionGNSSFragment : BaseInitSettFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      // Unlike most pages here, this view is built from the dataCenter passed in.
      return new InitSettCorrectionGNSSView(dataCenter);
    }
    #endregion

        #region 動作
        public override void OnDoWork()
        {
            try
            {
                if (Instance is InitSettCorrectionGNSSView instance)
                {
                    instance.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }

  // GNSS記録間隔
  public class InitSettRecordGNSSFragment : BaseInitSettFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      // The record view gets false here. The model page below also passes false to its view.
      return new InitSettRecordView(false);
    }
    #endregion

    #region 動作
    public override void OnDoWork()
    {
      try
      {
        if (Instance is InitSettRecordView instance)
        {
          instance.DoWork();
        }
      }
      catch (Exception e)
      {
        MesBox.ShowUnexpected(e);
      }
    }
    #endregion
  }

    // GNSSのみ
    public class InitSettModelGNSSFragment : BaseInitSettFragment
    {
        #region ビュー生成メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new InitSettModelView(dataCenter, false);
        }

        #endregion

        public override void OnDoWork()
        {
            try
            {
                if (Instance is InitSettModelView instance)
                {
                    instance.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
