/*
 * Drives a map screen for computing area or length from cross-section points. The user picks a
 * calculation method and, for Area or Length, a target scope. The user can also tap point icons on
 * the CAD map to build an ordered chain of measure points. InitializeControl loads target scopes,
 * composed points and measure points from the database and fills the method selector.
 * OnCadControlDrawBase creates the CadDraw and its layer, and every drawing helper returns early
 * while CadDraw is still null. m_ListMsrCmpData is shared by tap handling, redrawing and DoWork,
 * and DoWork copies the chosen points into the RegioData passed to the constructor.
 */
using System;
using System.Collections.Generic;

using Android.Content;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 設計管理画面：[設計確認]-[出来形管理]-[部位座標計算]画面クラス
	/// </summary>
	public partial class DataEditFormCtrlRegioMapView : BaseDetailMapView
	{
		#region プロパティ
		/// <summary>
		/// Output object given by the caller; DoWork writes MethodType, ListIndexReg,
		/// MeasurePointList and RegioPointList into this same instance.
		/// </summary>
		private RegioData RegioData { get; set; }

		#endregion

		#region "----- メンバ変数 -----"

		/// <summary>
		/// Used only in the AreaAll and LengthAll tap path, to find the Controled measure point for
		/// a tapped composed point ID.
		/// </summary>
		private FormCtrlControl m_RecordControl;

		/// <summary>
		/// Area target scopes filled by GetCtrlTarget; the Area method is offered only when this
		/// list has at least one entry.
		/// </summary>
		private List<TargetScope> m_TargetArea = new List<TargetScope>();

		/// <summary>
		/// Length target scopes filled by GetCtrlTarget, with the same role for the Length method.
		/// </summary>
		private List<TargetScope> m_TargetLength = new List<TargetScope>();

		/// <summary>
		/// Measure points of the Controled section type; GetMsrCmpData pairs them with composed
		/// points by TargetPointID.
		/// </summary>
		private List<FormControlMeasurePoint> m_ListMsrPoint;

		/// <summary>
		/// Working list of paired points. For Area and Length, DoWork rebuilds it from the selected
		/// scope. For the All methods it is the chain of tapped icons in tap order, and that order
		/// sets the lines drawn between icons. A change of method clears it.
		/// </summary>
		private List<MsrCmpData> m_ListMsrCmpData = new List<MsrCmpData>();

		/// <summary>
		/// Every composed point of every build form of the current cross sections; a tapped icon is
		/// accepted only if its DataHandle matches a ComposedPntID here.
		/// </summary>
		private List<DbComposedPnt> m_ListDbCmp = new List<DbComposedPnt>();

		//(全般)対象座標の区別
		private class MsrCmpData
		{
			/// <summary>
			/// Icon and line stay null on the Area and Length path. On the tap path, the line is
			/// the segment from the previous chain entry's icon to this one, or, for entry 0 in
			/// closed mode, the closing segment.
			/// </summary>
			public MsrCmpData(CadIconEntity cadIconEntity, CadLineEntity cadLineEntity, FormControlMeasurePoint formControlMeasurePoint, ComposedPointRegio composedPointRegio)
			{
				this.CadIconEntity = cadIconEntity;
				this.CadLineEntity = cadLineEntity;
				this.FormControlMeasurePoint = formControlMeasurePoint;
				this.ComposedPointRegio = composedPointRegio;
			}

			public CadIconEntity CadIconEntity { get; set; }
			public CadLineEntity CadLineEntity { get; set; }
			public FormControlMeasurePoint FormControlMeasurePoint { get; private set; }
			public ComposedPointRegio ComposedPointRegio { get; private set; }
		}

		#endregion

		#region "----- 定数 -----"

		//(Map)レイヤ名
		private const string layerName = "RegioXSectionMap";

		#endregion
        #region "----- SubClass -----"

		/// <summary>
		/// Select control whose items are MethodType values, labelled by the private ToString
		/// mapping below.
		/// </summary>
		public class View_RegioType : ViewObject
		{
			public View_RegioType()
				: base()
			{
				this.ViewControlType = ObveDex.Mobile.Common.ViewControlType.Select;
			}

			public override string ToString()
			{
				return base.SelectItemData.Text;
			}

			public MethodType Item
			{
				get
				{
					return (MethodType)base.SelectItemData.Data;
				}
				set
				{
					this.SetData(value, ToString(value));
				}
			}

			/// <summary>
			/// The generic item is cast through object because T cannot be converted to MethodType
			/// directly.
			/// </summary>
			protected override void OnStackListAdd<T>(T item)
			{
				if (item != null)
				{
					MethodType type = (MethodType)(object)item;
					SelectItemData stackItem = new SelectItemData(item, ToString(type));
					this.StackList.Add(stackItem);
				}
			}

			/// <summary>
			/// Values outside the four cases get an empty label.
			/// </summary>
			private static string ToString(MethodType type)
			{
				switch (type)
				{
				case MethodType.Area: return "面積";
				case MethodType.Length: return "延長";
				case MethodType.AreaAll: return "面積：全点";
				case MethodType.LengthAll: return "延長：全点";
				default: break;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Select control whose items are TargetScope values, labelled by ScopeName.
		/// </summary>
		public class View_TargetScope : ViewObject
		{
			public View_TargetScope()
				: base()
			{
				this.ViewControlType = ObveDex.Mobile.Common.ViewControlType.Select;
			}

			public override string ToString()
			{
				return base.SelectItemData.Text;
			}

			public TargetScope Item
			{
				get
				{
					return (TargetScope)base.SelectItemData.Data;
				}
				set
				{
					this.SetData(value, ToString(value));
				}
			}

			protected override void OnStackListAdd<T>(T item)
			{
				if (item != null)
				{
					TargetScope type = (TargetScope)(object)item;
					SelectItemData stackItem = new SelectItemData(item, ToString(type));
					this.StackList.Add(stackItem);
				}
			}

			private static string ToString(TargetScope type)
			{
				return type.ScopeName;
			}
		}

		public enum MethodType
		{
			Area,
			Length,
			AreaAll,
			LengthAll,
		}

		/// <summary>
		/// ListComposedPntID and ListRegioName are parallel: entry i of the names is the regio of
		/// point i. Both are reference fields, so a copy of the struct still shares the same lists.
		/// </summary>
		public struct TargetScope
		{
			public string ScopeName;
			public List<int> ListComposedPntID;
			public List<string> ListRegioName;
		}

		/// <summary>
		/// Adds RegioName, which GetRegioGroupList uses to split a scope's points into separately
		/// drawn groups.
		/// </summary>
		public class ComposedPointRegio : ComposedPoint
		{
			public ComposedPointRegio()
			{}
			public ComposedPointRegio(ComposedPoint input) : base(input)
			{}

			public string RegioName { get; set; }
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// Only builds the controls; InitializeControl must be called afterwards to load data and
		/// fill the method selector.
		/// </summary>
		public DataEditFormCtrlRegioMapView(DataCenter dataCenter, RegioData regioData)
		{
			this.DataCenter = dataCenter;
			m_RecordControl = new FormCtrlControl(dataCenter);
			this.RegioData = regioData;

			Initialize();
		}

		/// <summary>
		/// ViewList order puts the method selector before the target scope selector.
		/// </summary>
		private void Initialize()
		{
			//ｺﾝﾄﾛｰﾙﾘｽﾄ初期化
			this.ViewList = new List<BaseViewObject>();

			//パネルレイアウトタイプ
			this.LayoutType = LayoutType.Setting;

			//タイトル
			this.ViewTitle = Properties.Resources.DataEditSubMenu_FormControl;

			//計算方法
			this.ViewRegioType = new View_RegioType();
			this.ViewRegioType.TextMain = "計算方法";
			this.ViewRegioType.SelectedChanged += new EventHandler(this.viewRegioType_SelectedChanged);
			this.ViewList.Add(this.ViewRegioType);

			//対象部位
			this.ViewTargetScope = new View_TargetScope();
			this.ViewTargetScope.TextMain = "対象部位";
			this.ViewTargetScope.SelectedChanged += new EventHandler(this.viewTargetScope_SelectedChanged);
			this.ViewList.Add(this.ViewTargetScope);
		}
		#endregion

		#region プロパティ
		public View_RegioType ViewRegioType { get; set; }
		public View_TargetScope ViewTargetScope { get; set; }
		private CadDraw CadDraw { get; set; }

		public override List<SelectItemData> PopupMenuMap
		{
			get
			{
				return GetPopupMenuMap_RotateScalePointName();
			}
		}

		#endregion

		#region "----- パブリック関数群 -----"
		/// <summary>
		/// Targets must load before SetCombMethod, because Area and Length appear only when their
		/// scope lists are non-empty.
		/// </summary>
		public void InitializeControl()
		{
			//対象部位情報取得
			GetCtrlTarget(DataCenter, ref m_TargetArea, ref m_TargetLength);

			//計算点情報取得（出来形管理）
			GetMsrPonts(DataCenter, ref m_ListDbCmp, ref m_ListMsrPoint);

			//ｺﾝﾄﾛｰﾙ群初期化
			View_RegioType viewRegioType = this.ViewRegioType;
			// A property cannot be passed by ref, so a local copy is passed and then written back.
			SetCombMethod(m_TargetArea, m_TargetLength, ref viewRegioType);
			this.ViewRegioType = viewRegioType;

			this.ViewRegioType.SelectFirstStackList();
		}

		/// <summary>
		/// Both lists are cleared before any check. With no DataCenter or XSections, both stay
		/// empty and only AreaAll and LengthAll are offered. Targets whose ControlItem is neither
		/// Area nor Length are ignored.
		/// </summary>
		private static bool GetCtrlTarget(DataCenter dataCenter, ref List<TargetScope> listTargetArea, ref List<TargetScope> listTargetLength)
		{
			//対象部位情報をクリア
			if (listTargetArea == null) listTargetArea = new List<TargetScope>();
			listTargetArea.Clear();
			if (listTargetLength == null) listTargetLength = new List<TargetScope>();
			listTargetLength.Clear();

			//引数set
			if (dataCenter == null || dataCenter.XSections == null)
			{
				return false;
			}
			List<FormCtrlTarget> listTarget = FormCtrlTarget.GetFormCtrlTargetListAllFromDB(dataCenter.DBConnection, dataCenter.XSections.XSectionsID);
			if (listTarget != null)
			{
				//対象部位DB取得出来たら対象部位
				foreach (FormCtrlTarget target in listTarget)
				{
					//出来形管理項目が面積と延長なら...
					if (target.ControlItem == FormCtrlItemType.Area)
					{
						SetTargetScope(dataCenter, target, ref listTargetArea);
					}
					if (target.ControlItem == FormCtrlItemType.Length)
					{
						SetTargetScope(dataCenter, target, ref listTargetLength);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds or appends the scope entry named target.TargetScope, then adds each of the
		/// target's points with the target's regio name. Example: rows (scope "A", regio "L") and
		/// (scope "A", regio "R") merge into one entry "A" holding both rows' points. If the point
		/// query returns null, the method returns false but a newly appended entry stays.
		/// </summary>
		private static bool SetTargetScope(DataCenter dataCenter, FormCtrlTarget target, ref List<TargetScope> tScope)
		{
			if (dataCenter != null && target != null && tScope != null)
			{
				//対象部位毎に分類して計算点を格納...

				//追加対象リストの位置取得
				int index = 0;
				for (index = 0; index < tScope.Count; index++)
				{
					if (tScope[index].ScopeName == target.TargetScope)
					{
						break;
					}
				}
				// When no match is found the loop ends with index equal to Count, and the appended
				// entry then sits at that index, so one index serves both cases.
				if (index == tScope.Count)
				{
					TargetScope s = new TargetScope();
					s.ScopeName = target.TargetScope;
					s.ListComposedPntID = new List<int>();
					s.ListRegioName = new List<string>();
					tScope.Add(s);
				}

				//計算点取得
				List<FormCtrlTargetPnt> targetPnt = FormCtrlTargetPnt.GetFormCtrlTargetPntListFromDB(dataCenter.DBConnection, target.FormCtrlTargetID);
				if (targetPnt != null)
				{
					foreach (FormCtrlTargetPnt pnt in targetPnt)
					{
						// tScope[index] yields a struct copy, but its lists are shared references,
						// so these additions land in the stored entry.
						tScope[index].ListComposedPntID.Add(pnt.ComposedPntID);
						tScope[index].ListRegioName.Add(target.TargetRegio);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// listDbCmp is cleared only after the null checks. listMsrPoint is replaced only when the
		/// build form query succeeds, and otherwise keeps its previous value.
		/// </summary>
		private static bool GetMsrPonts(DataCenter dataCenter, ref List<DbComposedPnt> listDbCmp, ref List<FormControlMeasurePoint> listMsrPoint)
		{
			//引数set
			if (dataCenter == null || dataCenter.XSections == null)
			{
				return false;
			}

			//計算点情報を初期化
			if (listDbCmp == null) listDbCmp = new List<DbComposedPnt>();
			listDbCmp.Clear();

			List<DbBuildForm> listForm = DbBuildForm.GetBuildFormAllListFromDB(dataCenter.DBConnection, dataCenter.XSections.XSectionsID);
			if (listForm != null)
			{
				//計算点情報取得
				foreach (DbBuildForm form in listForm)
				{
					List<DbComposedPnt> listPnt = DbComposedPnt.GetComposedPntListFromDB(dataCenter.DBConnection, form.BuildFormID);
					if (listPnt != null)
					{
						listDbCmp.AddRange(listPnt);
					}
				}

				//出来形管理画面で使われている計算点取得（測点）
				FormCtrlControl control = new FormCtrlControl(dataCenter);
				listMsrPoint = control.GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType.Controled);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Area and Length are added only when their scope lists have entries; AreaAll and
		/// LengthAll are always added. Example: no area scopes and two length scopes give Length,
		/// AreaAll, LengthAll.
		/// </summary>
		private static bool SetCombMethod(List<TargetScope> targetArea, List<TargetScope> targetLength, ref View_RegioType viewRegioType)
		{
			if (viewRegioType != null)
			{
				List<MethodType> list = new List<MethodType>();

				//初期化
				viewRegioType.Clear();

				// 共通部品にリストから検索する機能がなかったのでここでコンボボックスの登録先を分けています。
				if (targetArea != null && 0 < targetArea.Count)
				{
					list.Add(MethodType.Area);
				}
				if (targetLength != null && 0 < targetLength.Count)
				{
					list.Add(MethodType.Length);
				}
				list.Add(MethodType.AreaAll);
				list.Add(MethodType.LengthAll);

				viewRegioType.AddRange(list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the selected method into RegioData, fills its point lists and requires at least 4
		/// points for area methods and 2 for length methods. A shortfall shows a warning and
		/// returns false.
		/// </summary>
		public bool DoWork()
		{
			//コントロール入力値の検索...
			this.RegioData.MethodType = this.ViewRegioType.Item;

			List<ComposedPointRegio> listRegioPoint = new List<ComposedPointRegio>();
			switch (this.RegioData.MethodType)
			{
			case MethodType.Area:
				// listRegioPoint receives every resolved point of the scope, while
				// m_ListMsrCmpData keeps only points with a measure point, and only the latter is
				// counted. Example: 5 scope points with 3 matches give RegioPointList 5 and
				// MeasurePointList 3, and the area check of 4 fails.
				GetMsrCmpData(DataCenter, m_TargetArea, this.ViewTargetScope.Item, this.m_ListMsrPoint, ref m_ListMsrCmpData, ref listRegioPoint);
				GetMsrPntData(m_ListMsrCmpData, listRegioPoint);
				if (!CheckInputData(this.m_ListMsrCmpData, 4))
				{
					MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectData);
					return false;
				}
				return true;
			case MethodType.Length:
				GetMsrCmpData(DataCenter, m_TargetLength, this.ViewTargetScope.Item, this.m_ListMsrPoint, ref m_ListMsrCmpData, ref listRegioPoint);
				GetMsrPntData(m_ListMsrCmpData, listRegioPoint);
				if (!CheckInputData(this.m_ListMsrCmpData, 2))
				{
					MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectData);
					return false;
				}
				return true;
			case MethodType.AreaAll:
				// The All methods use the chain the user built by tapping, without consulting
				// target scopes.
				GetMsrPntData(this.m_ListMsrCmpData);
				if (!CheckInputData(this.m_ListMsrCmpData, 4))
				{
					MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectData);
					return false;
				}
				return true;
			case MethodType.LengthAll:
				GetMsrPntData(this.m_ListMsrCmpData);
				if (!CheckInputData(this.m_ListMsrCmpData, 2))
				{
					MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectData);
					return false;
				}
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Looks up the selected scope by name and resolves its points via GetRegioCoord. Each
		/// point is kept only if a measure point has TargetPointID equal to its ComposedPntID. If
		/// no point resolves, listComposedPointRegio is left untouched and listMsrCmpData ends up
		/// empty.
		/// </summary>
		private static bool GetMsrCmpData(DataCenter dataCenter, List<TargetScope> regioList, TargetScope scope, 
											List<FormControlMeasurePoint> listMsrPoint, ref List<MsrCmpData> listMsrCmpData,
											ref List<ComposedPointRegio> listComposedPointRegio)
		{
			// Clearing first means any failure leaves an empty list, which DoWork's count check
			// then rejects.
			if (listMsrCmpData != null) listMsrCmpData.Clear();
			if (dataCenter != null && regioList != null && listMsrPoint != null && listComposedPointRegio != null)
			{
				int index = regioList.FindIndex(input => input.ScopeName == scope.ScopeName);

				// コントロールの計算点を取得
				List<ComposedPointRegio> retList = GetRegioCoord(dataCenter, Util.Find(regioList, index));
				if (retList != null)
				{
					listComposedPointRegio.Clear();
					listComposedPointRegio.AddRange(retList);

					//内部ﾃﾞｰﾀｾｯﾄ
					if (listMsrCmpData == null) listMsrCmpData = new List<MsrCmpData>();
					listMsrCmpData.Clear();

					foreach (ComposedPointRegio item in retList)
					{
						FormControlMeasurePoint fcmp = listMsrPoint.Find(input => input.TargetPointID == item.ComposedPntID);
						if (fcmp != null)
						{
							MsrCmpData msrCmpData = new MsrCmpData(null, null, fcmp, item);
							listMsrCmpData.Add(msrCmpData);
						}
					}
					return true;
				}
			}
			return false;
		}

		//共通ﾃﾞｰﾀ生成(出来形測定点)
		private void GetMsrPntData(List<MsrCmpData> listMsrCmpData)
		{
			RegioData.ListIndexReg.Clear();
			RegioData.MeasurePointList.Clear();
			RegioData.RegioPointList.Clear();
			if (listMsrCmpData != null)
			{
				for (int index = 0; index < listMsrCmpData.Count; index++)
				{
					MsrCmpData msrCmpData = listMsrCmpData[index];
					RegioData.ListIndexReg.Add(index);
					RegioData.MeasurePointList.Add(msrCmpData.FormControlMeasurePoint);
					RegioData.RegioPointList.Add(msrCmpData.ComposedPointRegio);
				}
			}
		}

		//共通ﾃﾞｰﾀ生成(コントロール計算点)
		private void GetMsrPntData(List<MsrCmpData> listMsrCmpData, List<ComposedPointRegio> listComposedPointRegio)
		{
			RegioData.ListIndexReg.Clear();
			RegioData.MeasurePointList.Clear();
			RegioData.RegioPointList.Clear();
			if (listMsrCmpData != null)
			{
				for (int index = 0; index < listMsrCmpData.Count; index++)
				{
					MsrCmpData msrCmpData = listMsrCmpData[index];
					RegioData.ListIndexReg.Add(index);
					RegioData.MeasurePointList.Add(msrCmpData.FormControlMeasurePoint);
				}
			}

			if (listComposedPointRegio != null)
			{
				RegioData.RegioPointList.AddRange(listComposedPointRegio);
			}
		}

		/// <summary>
		/// minMum is an inclusive lower bound, and a null list fails.
		/// </summary>
		private static bool CheckInputData(List<MsrCmpData> list, int minMum)
		{
			// 必要な数以上のポイントが存在するかチェック
			if (list != null && minMum <= list.Count)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For Area and Length, a tap on a scope line selects that scope in the selector. This
		/// works because the line's DataHandle is the scope's index in the same list that
		/// SetCombRegio adds in order. For the All methods, the tap adds an icon to the chain or
		/// removes one from it.
		/// </summary>
		public void SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
		{
			try
			{
				CadControl.SelectEntityEventArgs e = new CadControl.SelectEntityEventArgs(entList, me);

				MethodType type = this.ViewRegioType.Item;
				switch (type)
				{
				case MethodType.Area:
				case MethodType.Length:
					int dataHandle = SearchSelectRegio(e);
					int index;
					index = dataHandle;
					// Rejects -1 (nothing hit) and any handle beyond the selector's entries.
					if (0 <= index && index < ViewTargetScope.StackList.Count)
					{
						//ｺﾝﾄﾛｰﾙ更新
						ViewTargetScope.Item = (TargetScope)ViewTargetScope.StackList[index].Data;
					}
					break;
				case MethodType.AreaAll:
					SearchSelectRegio(m_RecordControl, this.CadDraw, m_ListDbCmp, e, true, ref m_ListMsrCmpData);
					break;
				case MethodType.LengthAll:
					SearchSelectRegio(m_RecordControl, this.CadDraw, m_ListDbCmp, e, false, ref m_ListMsrCmpData);
					break;
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// CadEntityからDataHandle(IconEntityは計算点ID、その他は対象点Noと対面No)を検索します
		/// </summary>
		private static int SearchSelectRegio(CadControl.SelectEntityEventArgs e)
		{
			bool foundFlg = false;
			foreach (CadEntity item in e.EntityList)
			{
				switch (item.Type)
				{
				case CadEntity.EntityType.Line:
					// The constructed instance is replaced at once by the cast; only the cast
					// result is used.
					CadLineEntity line = new CadLineEntity(default(Coordinate), default(Coordinate));
					line = (CadLineEntity)item;
					foundFlg = true;
					if (line.DataHandle != -1)
					{
						// カーソル付近に見つかったらそこで検索終了
						Sound_Pic();
						return line.DataHandle;
					}
					break;
				case CadEntity.EntityType.Polyline:
					CadPolylineEntity plugin = new CadPolylineEntity();
					plugin = (CadPolylineEntity)item;
					foundFlg = true;
					if (plugin.DataHandle != -1)
					{
						// カーソル付近に見つかったらそこで検索終了
						Sound_Pic();
						return plugin.DataHandle;
					}
					break;
				}
			}
			
			if (foundFlg)
			{
				Sound_Fail();
			}
			return -1;
		}

		private static void Sound_Pic()
		{
			Sound.Play(Sound.CommonSound.Pic);
		}

		private static void Sound_Fail()
		{
			Sound.Play(Sound.CommonSound.Fail);
		}

		/// <summary>
		/// 計算方法で出来形管理全点を選択した場合に計算点選択処理を行います
		/// </summary>
		private static bool SearchSelectRegio(FormCtrlControl recordControl, CadDraw cadDraw, List<DbComposedPnt> listDbCmp, CadControl.SelectEntityEventArgs e, bool mode, ref List<MsrCmpData> msrCmpData)
		{
			if (recordControl != null && cadDraw != null && listDbCmp != null && e != null)
			{
				List<CadIconEntity> iconList = new List<CadIconEntity>();
				foreach (CadEntity item in e.EntityList)
				{
					if (item.Type == CadEntity.EntityType.Icon)
					{
						CadIconEntity entity = new CadIconEntity((Android.Graphics.Drawables.Drawable)null);
						entity = (CadIconEntity)item;
						iconList.Add(entity);
					}
				}

				// DataHandleがCadIconEntityから取得できていない場合（＝計算点削除されている場合）は更に削除する
				List<CadIconEntity> delList = iconList.FindAll(input => input.DataHandle <= 0);
				CadIconEntity delIcon = null;
				if (delList != null && 0 < delList.Count)
				{
					int i = 0;
					delIcon = delList[i];
					RemoveIcon(cadDraw, delIcon, mode, ref msrCmpData);
					delList.Clear();

					Sound_Pic();
					return true;
				}
				else
				{
					List<CadIconEntity> hitIconList = iconList.FindAll(input => input.DataHandle >= 0);

					if (hitIconList != null && 0 < hitIconList.Count)
					{
						int i = 0;
						while (i < hitIconList.Count && DrawIcon(recordControl, cadDraw, hitIconList[i], listDbCmp, mode, ref msrCmpData) == false)
						{
							i++;
						}

						// i equal to Count means DrawIcon rejected every hit icon.
						if (i < hitIconList.Count)
						{
							Sound_Pic();
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 座標のアイコンを描画します
		/// </summary>
		private static bool DrawIcon(FormCtrlControl recordControl, CadDraw cadDraw, CadIconEntity cadIconEntity, List<DbComposedPnt> listDbCmp, bool mode, ref List<MsrCmpData> msrCmpData)
		{

			if (recordControl != null && cadDraw != null && listDbCmp != null && cadIconEntity != null)
			{
				List<DbComposedPnt> hitDbCmpList = listDbCmp.FindAll(input => input.ComposedPntID == cadIconEntity.DataHandle);
				if (hitDbCmpList != null)
				{
					for (int i = 0; i < hitDbCmpList.Count; i++)
					{
						FormControlMeasurePoint control = recordControl.FindMeasurePointByComposedPointID(hitDbCmpList[i].ComposedPntID, FormControlMeasurePoint.MeasureSectionType.Controled);
						if (control != null)
						{
							MsrCmpData tempCmpDataFirst = Util.Find(msrCmpData, 0);
							MsrCmpData tempCmpDataLast = Util.Find(msrCmpData, msrCmpData.Count - 1);

							CadLineEntity newLine = null;
							//1射のときの始点-終点間の線追加...
							if (mode && tempCmpDataFirst != null && tempCmpDataFirst.CadIconEntity != null)
							{
								cadDraw.DeleteLine(tempCmpDataFirst.CadLineEntity);
								tempCmpDataFirst.CadLineEntity = null;
								tempCmpDataFirst.CadLineEntity
									= DrawLine(cadDraw, tempCmpDataFirst.CadIconEntity.Location, cadIconEntity.Location);
							}
							if (tempCmpDataLast != null && tempCmpDataLast.CadIconEntity != null)
							{
								newLine = DrawLine(cadDraw, tempCmpDataLast.CadIconEntity.Location, cadIconEntity.Location);
							}

							// MapにAppend
							CadIconEntity appendIcon;
							// The new icon is placed at the tapped location, and that location
							// becomes the stored point's coordinate with MeasuredFormCtrl set
							// true.
							appendIcon = cadDraw.DrawIcon(Resource.Drawable.Cancel, cadIconEntity.Location);
							if (appendIcon != null)
							{
								// 図上に追加した処理を取得データに反映する
								if (msrCmpData == null) msrCmpData = new List<MsrCmpData>();

								// 図上追加処理
								ComposedPointRegio cmp = DbComposedPntToComposedPointRegio(hitDbCmpList[i], appendIcon.Location);
								MsrCmpData addMsrCmpData = new MsrCmpData(appendIcon, newLine, control, cmp);
								msrCmpData.Add(addMsrCmpData);
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		#endregion
		#region "----- ModView群 -----"
		/// <summary>
		/// Clearing the chain before redrawing means that switching method always starts the All
		/// methods with an empty chain.
		/// </summary>
		private void viewRegioType_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				View_RegioType v = sender as View_RegioType;
				if (v != null)
				{
					if (this.m_ListMsrCmpData != null)
					{
						this.m_ListMsrCmpData.Clear();
					}

					//計算方法による対象部位の変更
					DrawTargetScope(v.Item);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		private void viewTargetScope_SelectedChanged(object sender, EventArgs e)
		{
		}
		#endregion
		#region "----- View -----"
		/// <summary>
		/// Viewから呼ばれるデータ取得
		/// </summary>
		/// <param name="data">出力先データ</param>
		/// <param name="index">データインデックス(オプションで設定可能<未使用時は配列の何番目(0baseのIndex)をセットすればよいか>)</param>
		/// <param name="viewList">他Viewへ影響する場合出力</param>
		/// <returns>成否</returns>
		protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
		{
			return false;
		}
		#endregion
		#region "----- Map -----"
		/// <summary>
		/// Acts only on a RoadCadControl. It creates CadDraw and the layer, which the drawing
		/// helpers need, then draws for the current method.
		/// </summary>
		public override void OnCadControlDrawBase(CadControl cadcontrol)
		{
			RoadCadControl control = cadcontrol as RoadCadControl;
			if (control != null)
			{
				//出来形管理初期画面呼出し時が対象...

				this.RoadCadControl = control;

				//ﾚｲﾔ管理用
				this.CadDraw = new CadDraw(this.RoadCadControl);

				//ﾚｲﾔ作成
				this.CadDraw.CreateLayer(DataEditFormCtrlRegioMapView.layerName, true);

				//ﾚｲﾔ表示非表示設定後に再描画
				control.UnDrawStation();
				control.DrawXSectionCtrl(DataCenter);

				this.DrawTargetScope(this.ViewRegioType.Item);
			}
		}

		/// <summary>
		/// Area and Length draw the scope outlines and show a refilled scope selector. The All
		/// methods redraw the tapped chain and hide the selector.
		/// </summary>
		private void DrawTargetScope(MethodType type)
		{
			switch (type)
			{
			case MethodType.Area:
				this.DrawTargetScope(this.DataCenter, this.CadDraw, this.m_TargetArea, true);
				this.ControlVisible = true;
				break;
			case MethodType.Length:
				this.DrawTargetScope(this.DataCenter, this.CadDraw, this.m_TargetLength, false);
				this.ControlVisible = true;
				break;
			case MethodType.AreaAll:
				DrawTargetScope(this.CadDraw, true, this.m_ListMsrCmpData);
				this.ControlVisible = false;
				break;
			case MethodType.LengthAll:
				DrawTargetScope(this.CadDraw, false, this.m_ListMsrCmpData);
				this.ControlVisible = false;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// true refills the scope selector for the current method and selects its first entry;
		/// false only hides it.
		/// </summary>
		private bool ControlVisible
		{
			set
			{
				this.ViewTargetScope.Visible = value;

				if (value)
				{
					View_TargetScope viewTargetScope = this.ViewTargetScope;
					SetCombRegio(this.ViewRegioType.Item, this.m_TargetArea, this.m_TargetLength, ref viewTargetScope);
					this.ViewTargetScope = viewTargetScope;
				}
			}
		}

		/// <summary>
		/// The All methods leave the selector empty and return false; Area and Length fill it in
		/// list order, which keeps selector positions equal to the drawn line handles.
		/// </summary>
		private static bool SetCombRegio(MethodType type, List<TargetScope> targetArea, List<TargetScope> targetLength, ref View_TargetScope viewTargetScope)
		{
			if (viewTargetScope != null)
			{
				//初期化
				viewTargetScope.Clear();

				switch (type)
				{
				case MethodType.AreaAll:
				case MethodType.LengthAll:
					break;
				case MethodType.Area:
					if (targetArea != null)
					{
						viewTargetScope.AddRange(targetArea);
						viewTargetScope.SelectFirstStackList();
						return true;
					}
					break;
				case MethodType.Length:
					if (targetLength != null)
					{
						viewTargetScope.AddRange(targetLength);
						viewTargetScope.SelectFirstStackList();
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// 出来形管理全点描き直しの為の座標配置を行います
		/// </summary>
		private static bool DrawTargetScope(CadDraw cadDraw, bool mode, List<MsrCmpData> msrCmpData)
		{
			if (cadDraw != null && msrCmpData != null)
			{
				//出来形管理Reset
				cadDraw.DeleteLayer(layerName);
				cadDraw.CreateLayer(layerName, true);

				//計算点出力...
				for (int index = 0; index < msrCmpData.Count; index++)
				{
					MsrCmpData data = Util.Find(msrCmpData, index);
					MsrCmpData prev = Util.Find(msrCmpData, index - 1);

					//２つ以上の計算点がある時に１射時の始点、終点を有効にする
					if (mode && index == 0 && msrCmpData.Count > 1)
					{
						prev = Util.Find(msrCmpData, msrCmpData.Count - 1);
					}

					// The old line reference is dropped so that entry 0 in open mode ends up with
					// no line.
					if (data != null && data.CadLineEntity != null)
					{
						data.CadLineEntity = null;
					}

					if (prev != null && data != null)
					{
						data.CadLineEntity
							= DrawLine(cadDraw, prev.CadIconEntity.Location, data.CadIconEntity.Location);
					}

					if (data != null)
					{
						// The redrawn icon replaces the stored one, so later removal by reference
						// matches the icon now on the map.
						data.CadIconEntity
							= cadDraw.DrawIcon(Resource.Drawable.Cancel, data.CadIconEntity.Location);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 座標を削除します
		/// </summary>
		private static bool RemoveIcon(CadDraw cadDraw, CadIconEntity cadIconEntity, bool mode, ref List<MsrCmpData> msrCmpData)
		{
			if (cadIconEntity != null && cadDraw != null && msrCmpData != null)
			{
				int itemIndex = msrCmpData.FindIndex(input => input.CadIconEntity == cadIconEntity);
				if (0 <= itemIndex && itemIndex < msrCmpData.Count)
				{
					// ラインの削除→再描画が完了してから削除対象のデータを消去する
					MsrCmpData nextItem, item, prevItem;
					nextItem = Util.Find(msrCmpData, itemIndex + 1);
					item = Util.Find(msrCmpData, itemIndex);
					prevItem = Util.Find(msrCmpData, itemIndex - 1);
					if (nextItem != null && nextItem.CadLineEntity != null)
					{
						cadDraw.DeleteLine(nextItem.CadLineEntity);
						nextItem.CadLineEntity = null;
					}
					if (item != null && item.CadLineEntity != null)
					{
						cadDraw.DeleteLine(item.CadLineEntity);
						item.CadLineEntity = null;
					}

					if (prevItem != null && prevItem.CadIconEntity != null
						&& nextItem != null && nextItem.CadIconEntity != null)
					{
						nextItem.CadLineEntity = DrawLine(cadDraw, prevItem.CadIconEntity.Location, nextItem.CadIconEntity.Location);
					}

					// 1射のときの始点-終点間の線削除...
					if (mode && itemIndex == msrCmpData.Count - 1 && msrCmpData.Count > 1)
					{
						MsrCmpData firstCmpData = Util.Find(msrCmpData, 0);
						if (firstCmpData != null)
						{
							if (firstCmpData.CadLineEntity != null)
							{
								cadDraw.DeleteLine(firstCmpData.CadLineEntity);

								// 始点-終点間の線を始点と削除アイコンの前点で生成する
								if (prevItem != null && prevItem.CadIconEntity != null)
								{
									firstCmpData.CadLineEntity = DrawLine(cadDraw, firstCmpData.CadIconEntity.Location, prevItem.CadIconEntity.Location);
								}
							}
						}
					}
					cadDraw.DeleteIcon(cadIconEntity);
					msrCmpData.RemoveAt(itemIndex);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Chain lines are drawn with width 3 and colour 1; returns null when there is no CadDraw
		/// or the draw fails.
		/// </summary>
		private static CadLineEntity DrawLine(CadDraw cadDraw, Coordinate startLocation, Coordinate endLocation)
		{
			if (cadDraw != null)
			{
				CadLineEntity line;
				line = cadDraw.DrawLine(startLocation, endLocation);
				if (line != null)
				{
					line.LineWidth = 3;
					line.ColorNumber = 1;

					return line;
				}
			}

			return null;
		}

		/// <summary>
		/// Copies the database point, marks it measured and moves it to the tapped location.
		/// </summary>
		private static ComposedPointRegio DbComposedPntToComposedPointRegio(DbComposedPnt dbCmp, Coordinate location)
		{
			if (dbCmp != null)
			{
				return new ComposedPointRegio
					(
						new ComposedPoint(dbCmp)
						{
							MeasuredFormCtrl = true,
							Coordinate = location
						}
					);
			}
			return null;
		}

		/// <summary>
		/// Per-scope state handed to callBack_DrawTargetScope. Both are set just before each
		/// DrawMapMain call so that the callback tags that scope's lines.
		/// </summary>
		private int Index { get; set; }
		private bool Measured { get; set; }

		/// <summary>
		/// Rebuilds the layer and draws every scope. A scope whose points do not resolve is
		/// skipped, but later scopes keep their list index as the line handle.
		/// </summary>
		private void DrawTargetScope(DataCenter dataCenter, CadDraw cadDraw, List<TargetScope> regioList, bool mode)
		{
			if (dataCenter != null && cadDraw != null)
			{
				cadDraw.CadControl.GetCurrentViewport();

				//ﾚｲﾔ削除
				cadDraw.DeleteLayer(DataEditFormCtrlRegioMapView.layerName);

				//ﾚｲﾔ作成
				cadDraw.CreateLayer(DataEditFormCtrlRegioMapView.layerName, true);

				if (regioList != null)
				{
					for (int index = 0; index < regioList.Count; index++)
					{
						// 部位中心点位置
						List<ComposedPointRegio> listPntCoord = GetRegioCoord(dataCenter, regioList[index]);

						if (listPntCoord != null)
						{
							Measured = IsMeasured(listPntCoord);
							Index = index;
							//Map描画
							DrawMapMain(listPntCoord, cadDraw, mode, new EventHandler(callBack_DrawTargetScope));
						}
					}
				}

				//ﾚｲﾔ表示非表示設定後に再描画
				base.RoadCadControl.DrawXSectionCtrl(dataCenter);
			}
		}

		/// <summary>
		/// Resolves each ID through the cross sections on the map and skips IDs that are not found.
		/// The name is taken from the parallel list at the same index. The result is null, not
		/// empty, when nothing resolves.
		/// </summary>
		private static List<ComposedPointRegio> GetRegioCoord(DataCenter dataCenter, TargetScope regio)
		{
			List<ComposedPointRegio> retList = null;

			for (int i = 0; i < regio.ListComposedPntID.Count; i++)
			{
				ComposedPoint composedPnt;
				XSection xSection;
				if (SearchComposedPoint(dataCenter, regio.ListComposedPntID[i], out composedPnt, out xSection) && composedPnt != null)
				{
					ComposedPointRegio pointRegio = new ComposedPointRegio(composedPnt);

					if (pointRegio != null)
					{
						pointRegio.RegioName = regio.ListRegioName[i];
						if (retList == null)
						{
							retList = new List<ComposedPointRegio>();
						}
						retList.Add(pointRegio);
					}
				}
			}

			return retList;
		}

		/// <summary>
		/// Returns the first cross section on the control whose composed points contain the ID.
		/// </summary>
		private static bool SearchComposedPoint(DataCenter dataCenter, int composedPntID, out ComposedPoint composedPnt, out XSection xSection)
		{
			if (dataCenter != null && dataCenter.RoadCadControl != null && dataCenter.RoadCadControl.XSectionDataCtrl != null)
			{
				foreach (XSectionData item in dataCenter.RoadCadControl.XSectionDataCtrl)
				{
					if (item.XSection != null && item.XSection.ComposedPoints != null)
					{
						ComposedPoint cmp = item.XSection.ComposedPoints.Find(input => input.ComposedPntID == composedPntID);
						if (cmp != null)
						{
							composedPnt = cmp;
							xSection = item.XSection;
							return true;
						}
					}
				}
			}
			composedPnt = null;
			xSection = null;
			return false;
		}

		/// <summary>
		/// The scope index becomes the line's DataHandle for tap selection. Colour 3 marks a scope
		/// whose points are all measured, and colour 5 marks any other scope.
		/// </summary>
		private void callBack_DrawTargetScope(object sender, EventArgs e)
		{
			CadLineEntity line = (CadLineEntity)sender;
			line.DataHandle = this.Index;
			line.LineWidth = 3;

			if (this.Measured)
			{
				line.ColorNumber = 3;
			}
			else
			{
				line.ColorNumber = 5;
			}
		}

		/// <summary>
		/// Draws one polyline per regio group in the points' list order; mode true closes it.
		/// Example with 4 points: closed draws 0-1, 1-2, 2-3, 3-0, and open draws the first three.
		/// A single point draws one zero-length line when closed and none when open.
		/// </summary>
		internal static void DrawMapMain(List<ComposedPointRegio> pntList, CadDraw cadDraw, bool mode, EventHandler callBack)
		{
			int rCount = GetRagioGroupCount(pntList);
			for (int rIndex = 0; rIndex < rCount; rIndex++)
			{
				//対面No単位に取得...
				List<ComposedPointRegio> groupList = GetRegioGroupList(pntList, rIndex);

				int count;

				switch (mode)
				{
				case true:
					count = groupList.Count;
					break;
				case false:
				default:
					count = groupList.Count - 1;
					break;
				}

				for (int index = 0; index < count; index++)
				{
					int next;

					switch (mode)
					{
					case true:
						next = (index + 1 == groupList.Count) ? 0 : index + 1;
						break;
					case false:
					default:
						next = index + 1;
						break;
					}

					CadLineEntity line = cadDraw.DrawLine(groupList[index].Coordinate, groupList[next].Coordinate);

					if (callBack != null)
					{
						callBack(line, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Number of distinct regio names.
		/// </summary>
		internal static int GetRagioGroupCount(List<ComposedPointRegio> pntList)
		{
			return GetRegioGroupList(pntList).Count;
		}

		/// <summary>
		/// Distinct regio names in sorted order. Example: R, L, R gives L, R.
		/// </summary>
		internal static List<string> GetRegioGroupList(List<ComposedPointRegio> pntList)
		{
			List<string> listAll = new List<string>();
			foreach (ComposedPointRegio item in pntList)
			{
				listAll.Add(item.RegioName);
			}
			listAll.Sort();

			// 主キーの重複を削除
			List<string> retList = new List<string>();
			string lastRegioName = string.Empty;

			for (int i = 0; i < listAll.Count; i++)
			{
				string temp = listAll[i];
				if (i == 0)
				{
					lastRegioName = temp;
					retList.Add(temp);
				}
				else
				{
					if (temp != lastRegioName)
					{
						retList.Add(temp);
						lastRegioName = temp;
					}
				}
			}
			listAll.Clear();

			return retList;
		}

		/// <summary>
		/// Group index follows the sorted distinct names, so groups are drawn in name order; within
		/// a group the original point order is kept.
		/// </summary>
		internal static List<ComposedPointRegio> GetRegioGroupList(List<ComposedPointRegio> pntList, int index)
		{
			List<ComposedPointRegio> retList = new List<ComposedPointRegio>();

			// 重複を削除した対面名リスト
			List<string> refGroupList = GetRegioGroupList(pntList);
			if (refGroupList == null)
			{
				return retList;
			}

			// リストに該当の対面名が存在する場合は
			if (0 <= index && index < refGroupList.Count)
			{
				string indexRegioGroupName = refGroupList[index];
				foreach (ComposedPointRegio item in pntList)
				{
					// 対面名が一致する座標リストを取得
					if (item.RegioName == indexRegioGroupName)
					{
						retList.Add(item);
					}
				}
				refGroupList.Clear();

				return retList;
			}

			return retList;
		}

		/// <summary>
		/// True only if every point has MeasuredFormCtrl set; an empty list yields true.
		/// </summary>
		internal static bool IsMeasured(List<ComposedPointRegio> pntList)
		{
			bool ret = true;

			for (int i = 0; i < pntList.Count; i++)
			{
				if (!pntList[i].MeasuredFormCtrl)
				{
					ret = false;
				}
			}

			return ret;
		}
		/// <summary>
		/// Removes this view's layer and hides the road layer; errors are shown rather than thrown.
		/// </summary>
		public override void OnDeleteLayer(CadControl cadControl)
		{
			try
			{
				if (this.CadDraw != null)
				{
					this.CadDraw.DeleteLayer(DataEditFormCtrlRegioMapView.layerName);
				}

				//レイヤ表示非表示設定
				RoadCadControl control = cadControl as RoadCadControl;
				if (control != null)
				{
					control.VisibleRoadLayer = false;
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
		{
		}
		#endregion
	}
}
