/*
 * Drives a cross-section input screen for one form-control record. The user chooses a target type,
 * then a control item, then a survey point, plus a reference point when the type is TwoPoint. Each
 * choice redraws icons and connecting lines on the CAD cross-section, and taps on CAD icons or
 * lines are mapped back to the same selections. SetData must run first because it stores the
 * section type, worker type and control that InitialieCtlTarget uses to build a new FormCtrlSetup,
 * and every selection handler calls that setup. The handlers store TargetData and ItemsPntsList so
 * that DrawXSection can repaint the current selection, and SetupData finally copies the chosen
 * points into a FormCtrlData.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 19_出来形管理_BaseFormCtrlInputView
	/// </summary>
	public class BaseFormCtrlInputView : BaseDetailMapView
	{
		public EventHandler CtlItemClicked;

		/// <summary>
		/// 19_出来形管理_BaseFormCtrlInputView
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="data"></param>
		/// <param name="formCtrlData"></param>
		public BaseFormCtrlInputView(DataCenter dataCenter, RoadPlanXSectionData data, FormCtrlData formCtrlData)
			: base(dataCenter, data, CadControl.Type.XSection)
		{
			// The drawer exists from construction, but it is bound to a CAD control and section
			// only later, by Initialize inside DrawXSection.
			this.FormCtrlCadDraw = new FormCtrlCadDraw();
			this.DataCenter = dataCenter;
			this.FormCtrlData = formCtrlData;
		}

		#region [XSection名]

		/// <summary>
		/// XSection名
		/// </summary>
		public ViewDetail ViewXSectionName { get; protected set; }

		/// <summary>
		/// Target-type selector; its current value decides how the three lists below are filled and
		/// which of them SetVisible shows.
		/// </summary>
		public View_CtlTarget ViewCtlTarget { get; protected set; }

		public View_CtlItems ViewCtlItems { get; protected set; }

		/// <summary>
		/// Same list type as ViewCtlItems. It holds the points for the chosen item, or, for All,
		/// None and TwoPoint, a copy of every ViewCtlItems entry.
		/// </summary>
		public View_CtlItems ViewSvyPoint { get; protected set; }

		/// <summary>
		/// Only filled when the target type is TwoPoint, and then only with ViewCtlItems entries
		/// whose ImageID is FCtrlGreen.
		/// </summary>
		public View_CtlItems View2PtRefPoint { get; protected set; }

		public XSection XSection { get; set; }
		protected FormCtrlData FormCtrlData { get; set; }
		protected FormCtrlSetup FormCtrlSetup { get; set; }
		protected FormCtrlCadDraw FormCtrlCadDraw { get; set; }
		protected FormCtrlControl FormCtrlControl { get; set; }
		/// <summary>
		/// Last entry chosen in ViewCtlItems; it is restored when FormCtrlData.DataSetFlag is true,
		/// and while it is null DrawXSection draws only the section and no icons.
		/// </summary>
		protected FormCtrlSetup.TargetData TargetData { get; set; }
		protected FormCtrlItemType ItemType { get; set; }

		/// <summary>
		/// Paired target lists for the current target type, rebuilt on each type change and passed
		/// to the drawer whenever control-point icons are drawn.
		/// </summary>
		protected List<List<FormCtrlSetup.TargetData>> ItemsPntsList { get; set; }
		public FormCtrlSetup.FormCtrlXSectionType XSectionType { get; protected set; }
		protected FormControlMeasurePoint.MeasureSectionType WorkerType { get; set; }
		/// <summary>
		/// Local flag read by InitialieCtlTarget. It is separate from FormCtrlData.DataSetFlag,
		/// which the type handler reads, and SetData clears both.
		/// </summary>
		protected bool DataSetFlag { get; set; }

		/// <summary>
		/// Runs when the target type changes: it asks the setup for that type's targets, groups
		/// them into pairs, refills ViewCtlItems, then either picks a default point or restores
		/// TargetData.
		/// </summary>
		protected void ViewCtlTarget_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				View_CtlTarget stackView = sender as View_CtlTarget;
				if (stackView != null)
				{
					FormCtrlItemType itemType = stackView.Item;

					List<FormCtrlSetup.TargetData> itemsPntList = new List<FormCtrlSetup.TargetData>();
					// XSection情報画面：セットアップにて、出来形管理項目番号別目標データリスト取得：FormCtrlSetup.GetTargetDataList
					FormCtrlSetup.GetTargetDataList(itemType, ref itemsPntList);

					List<List<FormCtrlSetup.TargetData>> itemsPntsList = new List<List<FormCtrlSetup.TargetData>>();
					// XSection情報画面：セットアップにて、出来形管理項目番号別ペア目標データリスト取得： FormCtrlSetup.GetTargetDatasList
					FormCtrlSetup.GetTargetDatasList(itemsPntList, ref itemsPntsList);

					// 画像ID取得のために、ペア目標データリストを保持
					ItemsPntsList = itemsPntsList;

					// Cleared first so the list holds only targets of the newly chosen type.
					ViewCtlItems.StackList.Clear();
					ViewCtlItems.AddRange(itemsPntList);

					// 出来形管理情報取得
					if (this.FormCtrlData.DataSetFlag == false)
					{
						// XSection情報画面：セットアップにて、数値入力の項目で、測量データ１つ目を取得：FormCtrlSetup.FindDefaultPoint
						ViewCtlItems.Item = this.FormCtrlSetup.FindDefaultPoint(itemType, itemsPntList, XSection);
					}
					else
					{
						// The Item setter matches by the first composed point's ID, so a stored
						// TargetData selects the equal entry in the new list; if nothing matches,
						// the selection is left as it was.
						ViewCtlItems.Item = TargetData;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Runs when a control item is chosen: it records the item, draws its pair icons, refills
		/// the survey-point list (and the reference list for TwoPoint), then updates visibility.
		/// </summary>
		protected void ViewCtlItems_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				View_CtlItems stackView = sender as View_CtlItems;
				if (stackView != null && stackView.Item != null)
				{
					// XSection情報画面：セットアップにて、コントロール項目リスト取得：FormCtrlSetup.GetTargetDataList
					List<FormCtrlSetup.TargetData> itemsPntList = new List<FormCtrlSetup.TargetData>();
					// 出来形管理項目番号別目標データリスト
					FormCtrlSetup.GetTargetDataList(stackView.Item, ref itemsPntList);

					// Kept so that DrawXSection can redraw this selection after the CAD control
					// repaints.
					TargetData = stackView.Item;

					// XSection情報画面：CAD描画にて、形管理項目ペアアイコンの表示
					// XSection情報画面：CAD描画にて、出来形管理点アイコンを編集： this. FormCtrlCadDraw.DrawIcon
					DrawIconComposedPoint(this.FormCtrlCadDraw, ItemsPntsList, stackView.Item);

					// 2Ptの場合、基準点コントロールは、ユーザが選択ことができないので、出来形管理点をセットする
					if (ViewCtlTarget.Item == FormCtrlItemType.All ||
						ViewCtlTarget.Item == FormCtrlItemType.None ||
						ViewCtlTarget.Item == FormCtrlItemType.TwoPoint)
					{

						// ComposedPointのリストを再作成
						View_CtlItems svyPoint = ViewSvyPoint;
						// Mode false copies every ViewCtlItems entry unfiltered, so for these
						// types the survey point can be any listed target.
						SetViewSvyPointStackList(ViewCtlItems.StackList, false, ref svyPoint);

						// 出来形管理点
						ViewSvyPoint.Item = stackView.Item;

						// 基準点
						if (ViewCtlTarget.Item == FormCtrlItemType.TwoPoint)
						{
							// ComposedPointのリストを再作成
							View_CtlItems refPoint = View2PtRefPoint;
							// Mode true keeps only green-image entries as reference candidates;
							// for example, three entries with one FCtrlGreen leave a one-entry
							// reference list.
							SetViewSvyPointStackList(ViewCtlItems.StackList, true, ref refPoint);

							// The first entry is picked only when no reference is selected yet, so
							// an earlier choice is not overwritten.
							if (View2PtRefPoint.Item == null)
							{
								// 先頭の出来形管理点使用
								View2PtRefPoint.SelectFirstStackList();
							}
						}
					}
					else
					{
						// 数量、法長、深さ、厚さ、測点総断面積、接合線
						// 出来形管理点
						View_CtlItems svyPoint = ViewSvyPoint;
						// For the remaining types, the point list is the targets returned for the
						// chosen item, with their images loaded before they are added.
						SetViewSvyPointStackList(itemsPntList, ref svyPoint);

						// XSection情報画面：セットアップにて、出来形管理点リスト取得：FormCtrlSetup.FindDefaultPoint
						ViewSvyPoint.Item = this.FormCtrlSetup.FindDefaultPoint(ViewCtlTarget.Item, itemsPntList, XSection);
					}

					// Called last because visibility depends on ViewCtlTarget.Item and the lists
					// filled above.
					SetVisible();
				}

			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 出来形管理点アイコンを編集
		/// </summary>
		/// <param name="formCtrlCadDraw"></param>
		/// <param name="itemsPntsList"></param>
		/// <param name="targetData"></param>
		/// <returns></returns>
		static bool DrawIconComposedPoint(
			FormCtrlCadDraw formCtrlCadDraw,
			List<List<FormCtrlSetup.TargetData>> itemsPntsList,
			FormCtrlSetup.TargetData targetData
			)
		{
			// Returns true only when both inputs are non-null and the drawer reports that it drew;
			// a null targetData is handed to the drawer unchecked.
			if (formCtrlCadDraw != null && itemsPntsList != null)
			{
				if (formCtrlCadDraw.DrawIconComposedPoint(itemsPntsList, targetData))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ComposedPointのリストを再作成
		/// </summary>
		/// <param name="stackList"></param>
		/// <param name="mode"></param>
		/// <param name="viewSvyPoint"></param>
		static List<FormCtrlSetup.TargetData> SetViewSvyPointStackList(List<SelectItemData> stackList, bool mode, ref View_CtlItems viewSvyPoint)
		{
			// retList stays null for a null or empty stackList, so the view is then left untouched
			// and null is returned.
			List<FormCtrlSetup.TargetData> retList = null;

			if (stackList != null && viewSvyPoint != null)
			{
				foreach (var item in stackList)
				{
					if (retList == null)
					{
						retList = new List<FormCtrlSetup.TargetData>();
					}

					// The cast requires every entry's Data to be a TargetData; any other type
					// throws, and the calling handler's catch shows the error.
					FormCtrlSetup.TargetData sp = (FormCtrlSetup.TargetData)item.Data;

					if (mode)
					{
						if (sp.ImageID == Resource.Drawable.FCtrlGreen)
						{
							retList.Add(sp);
						}
					}
					else
					{
						retList.Add(sp);
					}
				}

				// The view is replaced only when at least one entry was scanned, even if mode true
				// kept none of them, which leaves the view empty.
				if (retList != null)
				{
					viewSvyPoint.StackList.Clear();
					viewSvyPoint.AddRange(retList);
				}
			}

			return retList;
		}

		/// <summary>
		/// ComposedPointのリストを再作成
		/// </summary>
		/// <param name="itemsPntList"></param>
		/// <param name="viewSvyPoint"></param>
		/// <returns></returns>
		static bool SetViewSvyPointStackList(List<FormCtrlSetup.TargetData> itemsPntList, ref View_CtlItems viewSvyPoint)
		{
			// Returns false only for null input; otherwise each target's image is looked up from
			// its ImageID so the rows show icons, and the view is replaced.
			if (itemsPntList != null && viewSvyPoint != null)
			{
				foreach (var item in itemsPntList)
				{
					// 画像の取得
					item.Image = AppResources.GetImage(item.ImageID);
				}
				viewSvyPoint.StackList.Clear();
				viewSvyPoint.AddRange(itemsPntList);

				return true;
			}
			return false;
		}

		/// <summary>
		/// TwoPoint shows the reference and survey-point lists and hides the item list. Every other
		/// type shows the survey-point list, and shows the item list except for All and None.
		/// </summary>
		private void SetVisible()
		{
			// 接合線管理の基準点と出来形管理点リストを表示
			if (ViewCtlTarget.Item == FormCtrlItemType.TwoPoint)
			{
				ViewCtlItems.Visible = false;
				View2PtRefPoint.Visible = true;
				ViewSvyPoint.Visible = true;
				return;
			}
			else
			{
				ViewCtlItems.Visible = true;
				View2PtRefPoint.Visible = false;
				ViewSvyPoint.Visible = true;
			}

			// 副管理項目リストを表示しない
			bool ret = (ViewCtlTarget.Item == FormCtrlItemType.All || ViewCtlTarget.Item == FormCtrlItemType.None) ? false : true;
			// Overrides the true set just above, so for All and None the item list ends up hidden.
			this.ViewCtlItems.Visible = ret;
		}

		/// <summary>
		/// Redraws the target icon for the chosen survey point; for TwoPoint it also redraws the
		/// line joining the reference and survey point.
		/// </summary>
		protected void ViewSvyPoint_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				View_CtlItems stackView = sender as View_CtlItems;
				// XSection情報画面：CAD描画にて、観測点アイコンを編集：FormCtrlCadDraw.DrawIcon
				DrawIconSvyPoint(this.FormCtrlCadDraw, stackView, XSection, ViewCtlItems.Item);

				if (ViewCtlTarget.Item == FormCtrlItemType.TwoPoint)
				{
					// XSection情報画面：CAD描画にて、出来形管理点アイコンとベース点アイコンを接続する管理線
					// を編集：FormCtrlCadDraw.DrawLine
					Draw2PointLineMain(this.FormCtrlCadDraw, View2PtRefPoint, ViewSvyPoint);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 出来形管理点アイコンを編集
		/// </summary>
		/// <param name="formCtrlCadDraw"></param>
		/// <param name="viewSvyPoint"></param>
		/// <param name="xSection"></param>
		/// <param name="ctlItem"></param>
		/// <returns></returns>
		static bool DrawIconSvyPoint(
			FormCtrlCadDraw formCtrlCadDraw,
			View_CtlItems viewSvyPoint,
			XSection xSection,
			FormCtrlSetup.TargetData ctlItem
			)
		{
			// Uses only the first composed point and returns false when nothing is selected or the
			// point list is empty.
			if (viewSvyPoint != null && viewSvyPoint.Item != null && formCtrlCadDraw != null)
			{
				ComposedPoint cmp = Util.Find(viewSvyPoint.Item.ComposedPointList, 0);
				if (cmp != null)
				{
					// For Thickness the icon is moved to the point that CalcThicknessPnt derives
					// from the section and the current control item.
					if (viewSvyPoint.Item.FormCtrlTarget.ControlItem == FormCtrlItemType.Thickness)
					{
						// 厚さの場合
						cmp = formCtrlCadDraw.CalcThicknessPnt(cmp, xSection, ctlItem);
					}
					formCtrlCadDraw.DrawIcon(Resource.Drawable.Targetpo, cmp);
					return true;
				}
			}
			return false;
		}

		protected void View2PtRefPoint_SelectedChanged(object sender, EventArgs e)
		{
			try
			{
				// 2ptの場合のみ、BP１と見積名称１を接続しているセットデータの線描を表示 
				if (ViewCtlTarget.Item == FormCtrlItemType.TwoPoint)
				{
					// XSection情報画面：CAD描画にて、2ポイント用のベース点と出来形管理点を接続する線を編集
					// FormCtrlCadDraw.DrawLine
					Draw2PointLineMain(this.FormCtrlCadDraw, View2PtRefPoint, ViewSvyPoint);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 2ptの場合のみ、BP１と見積名称１を接続しているセットデータの線描を表示 
		/// </summary>
		/// <param name="formCtrlCadDraw"></param>
		/// <param name="view2PtRefPoint"></param>
		/// <param name="viewSvyPoint"></param>
		static void Draw2PointLineMain(
			FormCtrlCadDraw formCtrlCadDraw,
			View_CtlItems view2PtRefPoint,
			View_CtlItems viewSvyPoint
			)
		{
			// Builds a single pair [reference, survey point] so that the drawer receives exactly
			// one pair; nothing is drawn unless both are selected.
			if (formCtrlCadDraw != null && view2PtRefPoint != null && viewSvyPoint != null)
			{
				// XSection情報画面：CAD描画にて、2ポイント用のベース点と出来形管理点を接続する線を編集
				List<List<FormCtrlSetup.TargetData>> itemsPntsList = new List<List<FormCtrlSetup.TargetData>>();

				List<FormCtrlSetup.TargetData> itemsPntList = new List<FormCtrlSetup.TargetData>();
				if (view2PtRefPoint.Item != null && viewSvyPoint.Item != null)
				{
					itemsPntList.Add(view2PtRefPoint.Item);
					itemsPntList.Add(viewSvyPoint.Item);
					itemsPntsList.Add(itemsPntList);

					// This changes the shared TargetData object itself, so later reads of its
					// ControlItem, such as the Thickness check in DrawIconSvyPoint, see TwoPoint.
					viewSvyPoint.Item.FormCtrlTarget.ControlItem = FormCtrlItemType.TwoPoint;
					// XSection情報画面：CAD描画にて、出来形管理点アイコンを編集
					DrawIconComposedPoint(formCtrlCadDraw, itemsPntsList, viewSvyPoint.Item);
				}
			}
		}

		#endregion

		#region [データ取得・設定]

		/// <summary>
		/// The index picks an entry from XSectionFromControlList. The method returns true whenever
		/// that entry exists, even when viewList is null or initialisation fails; only with a
		/// non-null viewList is the section loaded and the selectors rebuilt.
		/// </summary>
		protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
		{
			RoadPlanXSectionData roadPlanXSectionData = RoadPlanXSectionData.GetInstance(data);
			if (roadPlanXSectionData != null)
			{
				// XSectionから出来形管理情報リストを作成するための出来形管理情報セットデータ取得
				XSectionData xSectionData = Util.Find(roadPlanXSectionData.XSectionFromControlList, index);
				if (xSectionData != null)
				{
					if (viewList != null)
					{
						XSection xSection = RoadPlanXSectionData.GetXSection(this.DataCenter, xSectionData);
						// Uses the XSectionType and WorkerType stored by SetData, so SetData has
						// to run before this for the setup to match the record.
						if (InitialieCtlTarget(XSectionType, WorkerType, ref xSection))
						{
							this.XSection = xSection;

							ViewXSectionName.TextData = xSection.Name;
						}
					}

					return true;
				}
			}
			return false;
		}

		#endregion

		#region XSection情報表示：画面初期化

		/// <summary>
		/// Carried from one FormCtrlSetup to the next: it is handed to each new setup and then read
		/// back after the type list is built.
		/// </summary>
		List<FormCtrlTarget> FormCtrlTargetAllList { get; set; }

		protected bool InitialieCtlTarget(FormCtrlSetup.FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType, ref XSection xSection)
		{
			if (this.DataCenter != null && xSection != null)
			{
				// A fresh setup is created on every call from the DataCenter, the control stored
				// by SetData, and the two type values.
				this.FormCtrlSetup = new FormCtrlSetup(this.DataCenter, FormCtrlControl, xSectionType, workerType);
				// XSection情報画面にて選択されたXSectionで管理項目設定情報を再取得
				// XSection情報画面：管理項目が変更後，XSection情報リストを再セット： FormCtrlSetup.SetSelectedXSection
				FormCtrlSetup.SetSelectedXSection(ref xSection);
				FormCtrlSetup.FormCtrlTargetAllList = FormCtrlTargetAllList;

				List<FormCtrlSetup.ItemTypeData> CtlItemTypeList = new List<FormCtrlSetup.ItemTypeData>();
				// XSection情報画面：セットアップにて、コントロール項目を取得：GetFormCtrlItemTypeList
				FormCtrlSetup.GetFormCtrlItemTypeList(ref CtlItemTypeList);
				FormCtrlTargetAllList = FormCtrlSetup.FormCtrlTargetAllList;

				// デフォルトのXセクション
				ViewCtlTarget.AddRange(CtlItemTypeList);
				if (ViewCtlTarget != null)
				{
					// When only one target type is offered, the survey-point list is emptied.
					if (ViewCtlTarget.StackList.Count == 1)
					{
						if (ViewSvyPoint != null)
						{
							// 観測点をクリア
							ViewSvyPoint.StackList.Clear();
						}
					}
				}

				// Reads this view's flag, not FormCtrlData's: false selects the first type, and
				// true restores ItemType.
				if (DataSetFlag == false)
				{
					// 先頭の出来形管理項目使用
					ViewCtlTarget.SelectFirstStackList();
				}
				else
				{
					ViewCtlTarget.Item = ItemType;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Only XSectionCadControl triggers a redraw; other control types are ignored.
		/// </summary>
		public override void OnCadControlDrawBase(CadControl cadControl)
		{
			try
			{
				if (cadControl is XSectionCadControl)
				{
					DrawXSection(this.DataCenter, Index, cadControl);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Sets up the section and drawer on each repaint, then adds icons only after a control
		/// item has been chosen. Returns false while XSection is not loaded.
		/// </summary>
		private bool DrawXSection(DataCenter dataCenter, int index, CadControl cadControl)
		{
			XSection xSection = this.XSection;
			XSectionCadControl xSectionCadControl = cadControl as XSectionCadControl;
			if (dataCenter != null && cadControl != null && xSection != null && xSectionCadControl != null)
			{
				// XSection情報画面：CAD描画にて、地形断面図を描画： XSectionCadControl.SetupData
				xSectionCadControl.SetupData(this.XSection);

				// XSection情報画面：コントロール設定の地山線描画：FormCtrlCadDraw.Initialize
				this.FormCtrlCadDraw.Initialize(cadControl, this.XSection);

				if (TargetData == null)
				{
					return true;
				}

				// XSection情報画面：CAD描画にて、出来形管理点アイコンを編集
				// XSection情報画面：CAD描画にて、観測点アイコンを編集
				DrawIconComposedPoint(this.FormCtrlCadDraw, ItemsPntsList, TargetData);
				// The survey icon is skipped when the point list is empty, as happens after it is
				// cleared for a single target type.
				if (this.ViewSvyPoint.StackList.Count != 0)
				{
					DrawIconSvyPoint(this.FormCtrlCadDraw, this.ViewSvyPoint, this.XSection, this.ViewCtlItems.Item);
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Walks the hit entities in order. The first icon that matches a listed point, or the
		/// first line that matches a listed target, updates the selections, plays the pick sound
		/// and returns true.
		/// </summary>
		public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
		{
			if (entList != null)
			{
				foreach (var ent in entList)
				{
					if (ent.Type == CadEntity.EntityType.Icon)
					{
						CadIconEntity ic = ent as CadIconEntity;
						if (ic != null)
						{
							//出来形管理点アイコンを
							SurveyCoordinate sp = new SurveyCoordinate();

							// XSection情報画面：CAD描画にて、出来形管理点情報取得： FindMapSelectedPoint
							FormCtrlSetup.TargetData ctlItem = null;
							FormCtrlSetup.TargetData svPnt = null;
							if (FindMapSelectedPoint(ic, ref ctlItem, ref svPnt))
							{
								ViewCtlItems.Item = ctlItem;
								ViewSvyPoint.Item = svPnt;

								Sound.Play(Sound.CommonSound.Pic);
								return true;
							}
						}
					}
					else if (ent.Type == CadEntity.EntityType.Line)
					{
						CadLineEntity lt = ent as CadLineEntity;
						if (lt != null)
						{
							// 出来形管理点アイコンの管理線
							// 出来形管理点情報取得
							FormCtrlSetup.TargetData ctlItem = null;
							if (FindMapSelectedLine(lt, ref ctlItem))
							{
								ViewCtlItems.Item = ctlItem;

								Sound.Play(Sound.CommonSound.Pic);
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 出来形管理点の選択データの追加
		/// </summary>
		/// <param name="ic"></param>
		/// <param name="ctlItem"></param>
		/// <param name="svPnt"></param>
		/// <returns></returns>
		private bool FindMapSelectedPoint(
			CadIconEntity ic,
			ref FormCtrlSetup.TargetData ctlItem,
			ref FormCtrlSetup.TargetData svPnt)
		{
			// Searches only the entries currently in ViewCtlItems.
			return FindMapSelectedPointMain(this.XSection, ViewCtlItems.StackList, ic, ref ctlItem, ref svPnt);
		}

		static bool FindMapSelectedPointMain(
			XSection xSection,
			List<SelectItemData> stackList,
			CadIconEntity ic,
			ref FormCtrlSetup.TargetData ctlItem,
			ref FormCtrlSetup.TargetData svPnt)
		{
			// ctlItem is overwritten by each entry tried, so on a false return it holds the last
			// entry examined, or its incoming value if the list is empty.
			if (stackList != null && ic != null)
			{
				foreach (var item in stackList)
				{
					ctlItem = item.Data as FormCtrlSetup.TargetData;
					if (ctlItem != null)
					{
						if (FindItemFormCoord(xSection, ctlItem, ic, ref svPnt))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		static bool FindItemFormCoord(
			XSection xSection,
			FormCtrlSetup.TargetData ctlItem,
			CadIconEntity ic, ref FormCtrlSetup.TargetData svPnt)
		{
			if (ctlItem != null && ctlItem.ComposedPointList != null)
			{
				foreach (ComposedPoint cp in ctlItem.ComposedPointList)
				{
					ComposedPoint c = new ComposedPoint(cp);
					// A hit needs both conditions: the copied point's map coordinate must equal
					// the icon location under RoundCalc, and the point ID must equal the icon's
					// DataHandle.
					if (RoundCalc.Equals(FormCtrlCadDraw.GetMapCoord(c, xSection), ic.Location) && cp.ComposedPntID == ic.DataHandle)
					{
						// The result wraps only the matched point, with the item's image copied
						// over so it displays like the list entry.
						svPnt = new FormCtrlSetup.TargetData(ctlItem.FormCtrlTarget,c);
						svPnt.Image = ctlItem.Image;
						svPnt.ImageID = ctlItem.ImageID;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 出来形管理点の選択データの追加
		/// </summary>
		/// <param name="lt"></param>
		/// <param name="ctlItem"></param>
		/// <returns></returns>
		private bool FindMapSelectedLine(CadLineEntity lt, ref FormCtrlSetup.TargetData ctlItem)
		{
			return FindMapSelectedLineMain(ViewCtlItems.StackList, lt, ref ctlItem);
		}

		static bool FindMapSelectedLineMain(
			List<SelectItemData> stackList,
			CadLineEntity lt,
			ref FormCtrlSetup.TargetData ctlItem)
		{
			if (stackList != null && lt != null)
			{
				foreach (var item in stackList)
				{
					ctlItem = item.Data as FormCtrlSetup.TargetData;
					if (ctlItem != null)
					{
						// A line matches when its handle equals the target ID plus 1024; for
						// example, target ID 7 matches handle 1031. As with points, ctlItem keeps
						// the last entry tried on a miss.
						bool ret =
						(ctlItem.FormCtrlTarget.FormCtrlTargetID + 1024) == lt.DataHandle;
						if (ret)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Stores the inputs that InitialieCtlTarget needs and clears both flags, so the next
		/// initialisation selects first entries instead of restoring.
		/// </summary>
		public void SetData(FormCtrlControl formCtrlControl, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType)
		{
			this.XSectionType = xSectionType;
			this.WorkerType = workerType;
			this.FormCtrlControl = formCtrlControl;

			DataSetFlag = false;
			this.FormCtrlData.DataSetFlag = false;
		}

		/// <summary>
		/// Returns input unchanged when no survey point is selected or that point has no composed
		/// points; otherwise it fills the section, item type and points.
		/// </summary>
		public FormCtrlData SetupData(FormCtrlData input)
		{
			if (input != null)
			{
				if (ViewSvyPoint.Item != null)
				{
					ComposedPoint nrItem = null;
					//XSection情報画面で選択した観測点：NRから出来形管理点作成
					ComposedPoint composedPoint = Util.Find(ViewSvyPoint.Item.ComposedPointList, 0);
					if (composedPoint != null)
					{
						input.XSection = this.XSection;
						input.ItemType = ViewCtlTarget.Item;

						if (input.ItemType == FormCtrlItemType.TwoPoint)
						{
							// For TwoPoint the reference is the chosen green point;
							// with no reference chosen nrItem stays null.
							if (View2PtRefPoint.Item != null)
							{
								nrItem = Util.Find(View2PtRefPoint.Item.ComposedPointList, 0);
							}
						}
						else
						{
							// For other types the reference is another point of the chosen item,
							// as found by FindComposedPointRef.
							FindComposedPointRef(composedPoint, ViewCtlItems.Item.ComposedPointList, out nrItem);
						}

						//XSection情報画面のNR設定：FormCtrlData.Dataの反映:FormCtrlSetup.SetupData
						FormCtrlSetup.SetupData(composedPoint, nrItem, ref input);
					}
				}
			}

			return input;
		}

		static bool FindComposedPointRef(
			ComposedPoint cmp,
			List<ComposedPoint> composedPointList,
			out ComposedPoint itemRef)
		{
			// Needs at least two points and returns the first one whose ID differs from cmp; for
			// IDs [4, 9] and cmp 4 it returns 9, and a one-point list gives null.
			if (cmp != null && composedPointList != null && composedPointList.Count >= 2)
			{
				var ret = composedPointList.Find(input => { return input.ComposedPntID != cmp.ComposedPntID; });
				if (ret != null)
				{
					itemRef = ret;
					return true;
				}
			}
			itemRef = null;
			return false;
		}

		#endregion

		/// <summary>
		/// Rebuilds the selectors for the section already loaded; XSection is replaced only when
		/// initialisation succeeds.
		/// </summary>
		public void InitialieCtlTarget()
		{
			XSection xSection = this.XSection;

			if (InitialieCtlTarget(XSectionType, WorkerType, ref xSection))
			{ 
				this.XSection = xSection;
			}
		}

		/// <summary>
		/// Does nothing here; this class handles CAD selection in SetEntitySelected.
		/// </summary>
		public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
		{
		}

		public override void OnDeleteLayer(CadControl cadControl)
		{
		}

		#region Nested type: View_CtlTarget
		/// <summary>
		/// Selector whose entries carry a FormCtrlItemType value as Data with a localized label.
		/// </summary>
		public class View_CtlTarget : ViewObject
		{
			public View_CtlTarget()
			{
				ViewControlType = ViewControlType.Select;
			}

			#region [プロパティー]
			/// <summary>
			/// 出来形管理対象項目
			/// </summary>
			public FormCtrlItemType Item
			{
				// Data holds the enum value stored by OnStackListAdd or SetData.
				get { return (FormCtrlItemType)SelectItemData.Data; }
				set { SetData(value, ToString(value)); }
			}
			#endregion

			#region [スタックリストの追加]
			protected override void OnStackListAdd<T>(T item)
			{
				FormCtrlSetup.ItemTypeData ctlItem = item as FormCtrlSetup.ItemTypeData;
				if (ctlItem != null)
				{
					SelectItemData add = new SelectItemData(ctlItem.Image, ctlItem.FormCtrlItemType, ToString(ctlItem.FormCtrlItemType));
					StackList.Add(add);
				}
			}
			#endregion

			#region [表示名称の参照・定義]
			public override string ToString()
			{
				return SelectItemData.Text;
			}
			/// <summary>
			/// All, None and any unlisted value share the All label.
			/// </summary>
			static string ToString(FormCtrlItemType formCtrlItemType)
			{
				switch (formCtrlItemType)
				{
					case FormCtrlItemType.Area:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Area;
					case FormCtrlItemType.Depth:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Depth;
					case FormCtrlItemType.Height:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Height;
					case FormCtrlItemType.Length:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Length;
					case FormCtrlItemType.SlopeLength:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_SlopeLength;
					case FormCtrlItemType.Thickness:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Thickness;
					case FormCtrlItemType.TwoPoint:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_TwoPoint;
					case FormCtrlItemType.Width:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Width;
					case FormCtrlItemType.XSectArea:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_XSectArea;
					case FormCtrlItemType.All:
					case FormCtrlItemType.None:
					default:
						return Properties.Resources.SurveyFormCtrlFormCtrlItemType_All;
				}
			}
			#endregion
		}
		#endregion

		#region Nested type: View_CtlItems

		public class View_CtlItems : ViewObject
		{
			public View_CtlItems()
			{
				ViewControlType = ViewControlType.Select;
			}

			/// <summary>
			/// 出来形管理項目
			/// </summary>
			public FormCtrlSetup.TargetData Item
			{
				get
				{
					return SelectItemData.Data as FormCtrlSetup.TargetData;
				}

				set
				{
					// Matching is by the first composed point's ID, not by reference; a null value
					// or no match leaves the current selection unchanged.
					FormCtrlSetup.TargetData sp = FindInstance(StackList, value);
					if (sp != null)
					{
						SetData(sp,ToString(sp));
					}
				}
			}

			static FormCtrlSetup.TargetData FindInstance(List<SelectItemData> stackList, FormCtrlSetup.TargetData value)
			{
				if (stackList != null && value != null)
				{
					for (int i = 0; i < stackList.Count; i++)
					{
						SelectItemData ret = Util.Find(stackList, i);
						if (ret != null)
						{
							FormCtrlSetup.TargetData sp = (FormCtrlSetup.TargetData)ret.Data;
							if (sp.ComposedPointList[0].ComposedPntID == value.ComposedPointList[0].ComposedPntID)
							{
								return sp;
							}
						}
					}
				}
				return null;
			}
			#region [スタックリストの追加]
			protected override void OnStackListAdd<T>(T item)
			{
				FormCtrlSetup.TargetData ctlItem = item as FormCtrlSetup.TargetData;
				if (ctlItem != null)
				{
					SelectItemData add = new SelectItemData(ctlItem.Image, ctlItem, ToString(ctlItem));
					StackList.Add(add);
				}

			}
			#endregion

			#region [表示名称の参照・定義] 
			public override string ToString()
			{
				return SelectItemData.Text;
			}

			/// <summary>
			/// Labels are "code1～code2" when there are two or more points (for example codes A and
			/// B give "A～B"), the first code when there is one, and empty otherwise.
			/// </summary>
			static string ToString(FormCtrlSetup.TargetData formCtrlTarget)
			{
				if (formCtrlTarget != null)
				{
					ComposedPoint c1 = Util.Find(formCtrlTarget.ComposedPointList, 0);
					ComposedPoint c2 = Util.Find(formCtrlTarget.ComposedPointList, 1);

					if (c1 != null && c2 != null)
					{
						return string.Format("{0}～{1}", c1.Code, c2.Code);
					}
					else if (c1 != null)
					{
						return c1.Code;
					}
				}
				return string.Empty;
			}
			#endregion
		}
		#endregion
	}
}
