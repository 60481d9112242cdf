/*
 * Builds a settings-style view where the user picks a point display style and then a prefix string
 * for each of seven point kinds (NO, IP, BC, EC, KA, KE, SP), each chosen from a candidate list.
 * The constructor wires the style selector's SelectedChanged handler, sets the initial style and
 * then runs the handler once, so the candidate lists match that style from the start. Each later
 * style change clears and refills all seven lists and selects each list's first entry, which
 * discards earlier prefix choices. DoWork copies the current selections out through GetViewData
 * and hands them to JobLogic.SetJobCreatePrefixView.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// ジョブ作成のViewです。
	/// </summary>
	public class JobCreatePrefixView : BaseView
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		private JobCreatePrefixView()
		{
		}

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="jobLogic">ジョブロジック</param>
		/// <param name="pointDspStyle">ポイント種別</param>
		internal JobCreatePrefixView(JobLogic jobLogic, PointDspStyle pointDspStyle)
		{
			// Initialize must run first: it creates the view objects that the handler and the Item
			// setter below use, and they would be null without it.
			this.Initialize();

			this.JobLogic = jobLogic;

			// ポイント種別をセットもしておかないと、測点とKPを抑制できない
			this.ViewPointDspStyle.SelectedChanged += this.ViewPointDspStyle_SelectedChanged;
			this.ViewPointDspStyle.Item = pointDspStyle;
			// Calling the handler directly fills the seven prefix lists for the initial style,
			// whether or not setting Item raises SelectedChanged.
			this.ViewPointDspStyle_SelectedChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		private void Initialize()
		{
			this.ViewList = new List<BaseViewObject>();
			this.ViewTitle = Properties.Resources.JobManagerTitle_Create;
			this.LayoutType = LayoutType.Setting;

			// The style selector is added to ViewList before the seven prefix fields that depend
			// on it.
			this.ViewPointDspStyle = new View_PointDspStyle();
			this.ViewList.Add(this.ViewPointDspStyle);

			this.ViewNO = new ViewString();
			this.ViewList.Add(this.ViewNO);

			this.ViewIP = new ViewString();
			this.ViewList.Add(this.ViewIP);

			this.ViewBC = new ViewString();
			this.ViewList.Add(this.ViewBC);

			this.ViewEC = new ViewString();
			this.ViewList.Add(this.ViewEC);

			this.ViewKA = new ViewString();
			this.ViewList.Add(this.ViewKA);

			this.ViewKE = new ViewString();
			this.ViewList.Add(this.ViewKE);

			this.ViewSP = new ViewString();
			this.ViewList.Add(this.ViewSP);
		}

		/// <summary>
		/// ジョブロジックです。
		/// </summary>
		private JobLogic JobLogic { get; set; }

		/// <summary>
		/// 測点の候補を取得します。
		/// </summary>
		/// <param name="pointDspStyle">ポイント種別</param>
		/// <returns>測点の候補</returns>
		private static List<string> GetListNO(PointDspStyle pointDspStyle)
		{
			var ret = new List<string>();

			// Only NO_AddDist offers several candidates. CumulativeDist gets a single empty
			// string, so the handler's first-entry selection yields an empty NO prefix. Any other
			// enum value returns an empty list.
			switch (pointDspStyle)
			{
				case PointDspStyle.NO_AddDist:
				{
					ret.Add("NO.");
					ret.Add("NO");
					ret.Add("No.");
					ret.Add("No");
				}
				break;
				case PointDspStyle.CumulativeDist:
				{
					// KPなので、測点は無効。
					// 空にしておくが、入力ができないようにする。
					ret.Add(string.Empty);
				}
				break;
				case PointDspStyle.SP_CumulativeDist:
				{
					ret.Add("SP");
				}
				break;
			}
			return ret;
		}

		/// <summary>
		/// 縦地上点の候補を取得します。
		/// </summary>
		/// <returns>縦地上点の候補</returns>
		private static List<string> GetListIP()
		{
			// The handler selects the first entry, so "IP." is the default. BC, EC, KA and KE
			// follow the same pattern.
			var ret = new List<string>();
			ret.Add("IP.");
			ret.Add("IP");
			return ret;
		}

		/// <summary>
		/// 縦曲線の始点候補を取得します。
		/// </summary>
		/// <returns>縦曲線の始点候補</returns>
		private static List<string> GetListBC()
		{
			var ret = new List<string>();
			ret.Add("BC.");
			ret.Add("BC");
			return ret;
		}

		/// <summary>
		/// 縦曲線の終点候補を取得します。
		/// </summary>
		/// <returns>縦曲線の終点候補</returns>
		private static List<string> GetListEC()
		{
			var ret = new List<string>();
			ret.Add("EC.");
			ret.Add("EC");
			return ret;
		}

		/// <summary>
		/// 管理点始測点の候補を取得します。
		/// </summary>
		/// <returns>管理点始測点の候補</returns>
		private static List<string> GetListKA()
		{
			var ret = new List<string>();
			ret.Add("KA");
			return ret;
		}

		/// <summary>
		/// 管理点終測点の候補を取得します。
		/// </summary>
		/// <returns>管理点終測点の候補</returns>
		private static List<string> GetListKE()
		{
			var ret = new List<string>();
			ret.Add("KE");
			return ret;
		}

		/// <summary>
		/// 展開点の候補を取得します。
		/// </summary>
		/// <param name="pointDspStyle">ポイント種別</param>
		/// <returns>展開点の候補</returns>
		private static List<string> GetListSP(PointDspStyle pointDspStyle)
		{
			var ret = new List<string>();
			// NO_AddDist and CumulativeDist share the SP./SP candidates. Under SP_CumulativeDist
			// the NO list is already "SP", so this list offers "MC" instead, and the two fields
			// never propose the same prefix.
			switch (pointDspStyle)
			{
				case PointDspStyle.NO_AddDist:
				case PointDspStyle.CumulativeDist:
				{
					ret.Add("SP.");
					ret.Add("SP");
				}
				break;
				case PointDspStyle.SP_CumulativeDist:
				{
					ret.Add("MC");
				}
				break;
			}
			return ret;
		}

		#region プロバティ

		#region 画面からのデータ系
		/// <summary>
		/// 表示するポイントスタイルを取得、又は設定します。
		/// </summary>
		public View_PointDspStyle ViewPointDspStyle { get; set; }

		/// <summary>
		/// [NO] - [No.] - [No] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewNO { get; set; }

		/// <summary>
		/// [縦地上点]-[IP.] - [IP] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewIP { get; set; }

		/// <summary>
		/// [縦曲線始点]-[BC.] - [BC] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewBC { get; set; }

		/// <summary>
		/// [縦曲線終点]-[EC.] - [EC] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewEC { get; set; }

		/// <summary>
		/// [管理点始測点]-[KA] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewKA { get; set; }

		/// <summary>
		/// [管理点終測点]-[KE] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewKE { get; set; }

		/// <summary>
		/// [展開点]-[SP.][SP][MC] の設計ViewObjectを取得、又は設定します。
		/// </summary>
		public ViewString ViewSP { get; set; }
		#endregion
		#endregion

		#region メソッド
		/// <summary>
		/// 処理を実施します。
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public bool DoWork()
		{
			// These defaults only seed the ref arguments, because GetViewData overwrites every one
			// of them. Its return value is ignored, and DoWork always reports true.
			var pointDspStyle = PointDspStyle.NO_AddDist;
			var prefixNO = string.Empty;
			var prefixIP = string.Empty;
			var prefixBC = string.Empty;
			var prefixEC = string.Empty;
			var prefixKA = string.Empty;
			var prefixKE = string.Empty;
			var prefixSP = string.Empty;
			this.GetViewData(
				ref pointDspStyle,
				ref prefixNO,
				ref prefixIP,
				ref prefixBC,
				ref prefixEC,
				ref prefixKA,
				ref prefixKE,
				ref prefixSP);

			// Under CumulativeDist, prefixNO arrives here as the empty string taken from the
			// disabled NO field.
			this.JobLogic.SetJobCreatePrefixView(
						pointDspStyle,
						prefixNO,
						prefixIP,
						prefixBC,
						prefixEC,
						prefixKA,
						prefixKE,
						prefixSP);
			return true;
		}

		/// <summary>
		/// Viewから設定した値を取得します。
		/// </summary>
		/// <param name="pointDspStyle">ポイント種別</param>
		/// <param name="prefixNO">NOプレフィックス</param>
		/// <param name="prefixIP">IPプレフィックス</param>
		/// <param name="prefixBC">BCプレフィックス</param>
		/// <param name="prefixEC">ECプレフィックス</param>
		/// <param name="prefixKA">KAプレフィックス</param>
		/// <param name="prefixKE">KEプレフィックス</param>
		/// <param name="prefixSP">SPプレフィックス</param>
		/// <returns>処理が成功したかどうか</returns>
		private bool GetViewData(
			ref PointDspStyle pointDspStyle,
			ref string prefixNO,
			ref string prefixIP,
			ref string prefixBC,
			ref string prefixEC,
			ref string prefixKA,
			ref string prefixKE,
			ref string prefixSP)
		{
			// Each out value is the current Item of its view object. This method always returns
			// true.
			pointDspStyle = this.ViewPointDspStyle.Item;

			prefixNO = this.ViewNO.Item;
			prefixIP = this.ViewIP.Item;
			prefixBC = this.ViewBC.Item;
			prefixEC = this.ViewEC.Item;
			prefixKA = this.ViewKA.Item;
			prefixKE = this.ViewKE.Item;
			prefixSP = this.ViewSP.Item;

			return true;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		public override void OnInitialzeView()
		{
		}
		#endregion

		#region イベント

		private void ViewPointDspStyle_SelectedChanged(object sender, EventArgs e)
		{
			// The style is read once and used for both style-dependent lists in this pass.
			var pointDspStyle = this.ViewPointDspStyle.Item;

			// Clear runs before AddRange so candidates from the previous style do not pile up.
			// After a switch from NO_AddDist to SP_CumulativeDist, for example, the list holds
			// only "SP".
			this.ViewNO.Clear();
			this.ViewNO.TextMain = Properties.Resources.JobManagerPointPrefix_NO;
			this.ViewNO.AddRange(GetListNO(pointDspStyle));
			this.ViewNO.SelectFirstStackList();
			// NO is disabled only for CumulativeDist, where its sole candidate is the empty
			// string.
			this.ViewNO.Enabled = (pointDspStyle != PointDspStyle.CumulativeDist);

			// The IP to KE lists do not depend on the style, but they are rebuilt anyway, so every
			// style change resets them to their first entry.
			this.ViewIP.Clear();
			this.ViewIP.TextMain = Properties.Resources.JobManagerPointPrefix_IP;
			this.ViewIP.AddRange(GetListIP());
			this.ViewIP.SelectFirstStackList();

			this.ViewBC.Clear();
			this.ViewBC.TextMain = Properties.Resources.JobManagerPointPrefix_BC;
			this.ViewBC.AddRange(GetListBC());
			this.ViewBC.SelectFirstStackList();

			this.ViewEC.Clear();
			this.ViewEC.TextMain = Properties.Resources.JobManagerPointPrefix_EC;
			this.ViewEC.AddRange(GetListEC());
			this.ViewEC.SelectFirstStackList();

			this.ViewKA.Clear();
			this.ViewKA.TextMain = Properties.Resources.JobManagerPointPrefix_KA;
			this.ViewKA.AddRange(GetListKA());
			this.ViewKA.SelectFirstStackList();

			this.ViewKE.Clear();
			this.ViewKE.TextMain = Properties.Resources.JobManagerPointPrefix_KE;
			this.ViewKE.AddRange(GetListKE());
			this.ViewKE.SelectFirstStackList();

			this.ViewSP.Clear();
			this.ViewSP.TextMain = Properties.Resources.JobManagerPointPrefix_SP;
			this.ViewSP.AddRange(GetListSP(pointDspStyle));
			this.ViewSP.SelectFirstStackList();
		}
		#endregion

		/// <summary>
		/// 表示するポイントスタイルの定義です。
		/// </summary>
		public class View_PointDspStyle : ViewObject
		{
			/// <summary>
			/// コンストラクタです。
			/// </summary>
			public View_PointDspStyle()
			{
				// The selector offers exactly three styles. Each entry pairs the enum value with
				// its display string from ToString.
				this.StackList.Add(new SelectItemData(PointDspStyle.NO_AddDist, ToString(PointDspStyle.NO_AddDist)));
				this.StackList.Add(
					new SelectItemData(PointDspStyle.CumulativeDist, ToString(PointDspStyle.CumulativeDist)));

				this.StackList.Add(
					new SelectItemData(PointDspStyle.SP_CumulativeDist, ToString(PointDspStyle.SP_CumulativeDist)));

				this.TextMain = Properties.Resources.JobManagerPointPrefix_Type;
				this.ViewControlType = ViewControlType.Select;
			}

			/// <summary>
			/// 表示するポイントスタイルです。
			/// </summary>
			public PointDspStyle Item
			{
				get
				{
					// The cast assumes an item is selected and that its Data holds a
					// PointDspStyle, which is true of all three entries added in the constructor.
					return (PointDspStyle)this.SelectItemData.Data;
				}

				set
				{
					// The value is stored with its display text, so the text shown always comes
					// from the same mapping the list entries use.
					this.SetData(value, ToString(value));
				}
			}

			/// <summary>
			/// 値を文字列で取得します。
			/// </summary>
			/// <returns>文字列</returns>
			public override string ToString()
			{
				return ToString(this.Item);
			}

			/// <summary>
			/// 値を文字列で取得します。
			/// </summary>
			/// <param name="pointType">座標値の表示形式</param>
			/// <returns>文字列</returns>
			private static string ToString(PointDspStyle pointType)
			{
				// A value outside the three known styles maps to an empty string.
				switch (pointType)
				{
					case PointDspStyle.NO_AddDist:
					{
						return Properties.Resources.JobManagerPointDspStyle_NO_AddDist;
					}

					case PointDspStyle.CumulativeDist:
					{
						return Properties.Resources.JobManagerPointDspStyle_CumulativeDist;
					}

					case PointDspStyle.SP_CumulativeDist:
					{
						return Properties.Resources.JobManagerPointDspStyle_SP_CumulativeDist;
					}
				}
				return string.Empty;
			}
		}
	}
}
