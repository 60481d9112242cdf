using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
  /// <summary>
  ///  道路中心線入力ビュー基底クラス
  /// </summary>
  /// <remarks>
  ///   このクラスを共通化するのは規格違反であるが、iOS用のコードとの共通性（同じコードを使わない為）。
  ///   View↔ViewControlerと、ViewControler内の共通処理の疎結合が目的。
  ///   
  ///   viewControllerをiOS/AndroidのPlatformで統合しています。ですので、属性を追加する場合は、Platform毎のViewController.csにも属性を追加する必要があります。
  /// </remarks>
  public abstract class BaseRoadCenterLineInputView:BaseReferencePositionView
  {

    /// <summary>
    ///   処理
    /// </summary>
    /// <returns>処理状況</returns>
    public abstract Task<bool> OnDoWork();

    /// <summary>
    /// The parameterless constructor sets neither DataCenter nor ViewList, so a view built through
    /// it has no database access until those are assigned.
    /// </summary>
    protected BaseRoadCenterLineInputView()
    {
    }

    /// <summary>
    ///   コンストラクタ
    /// </summary>
    public BaseRoadCenterLineInputView(DataCenter dataCenter)
    {
      // DataCenter is assigned before Initialize so that anything set up during initialisation can
      // already reach the database.
      DataCenter = dataCenter;
      Initialize();
    }

    /// <summary>
    /// インスタンスの初期化
    /// </summary>
    private void Initialize()
    {
      // Derived views replace this list in their own Initialize, so entries added here do not
      // survive into a subclass.
      ViewList = new List<BaseViewObject>();
      LayoutType = LayoutType.Setting;
    }

    /// <summary>
    /// データセンター
    /// </summary>
    protected DataCenter DataCenter { get; set; }

    /// <summary>
    /// 道路中心線ID
    /// </summary>
    /// <remarks>
    /// Intentパラメータへの渡し方の都合でpublicにしています。
    /// </remarks>
    public int ID { get; set; }

    /// <summary>
    /// 削除時の先頭からのIndex
    /// </summary>
    /// <remarks>
    /// Intentパラメータへの渡し方の都合でpublicにしています。
    /// </remarks>
    public int Index { get; set; }

  }
}
