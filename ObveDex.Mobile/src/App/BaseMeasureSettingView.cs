/*
 * Builds a measurement-settings screen as an ordered list of editable view objects: average count,
 * prism constant, target type, target height, accuracy and record type. The constructor stores the
 * target settings data and TS control, then Initalize creates every view and adds it to ViewList.
 * Choosing a new target type raises SelectedChanged, which calls SetPrismConst. SetPrismConst
 * enables the prism-constant field only for a prism and loads the stored constant for that type
 * from TargetSetReg. The nested select views list enum values with resource-string labels and
 * expose the current choice through a typed Item property.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 観測設定画面のベースビュークラス
	/// </summary>
	public abstract class BaseMeasureSettingView : BaseView
	{
		//======================================================================================
		/// <summary>
		/// 平均回数
		/// </summary>
		public ViewInt ViewAverageCount { get; private set; }
		/// <summary>
		/// 反射プリズムの補正量
		/// </summary>
		public ViewDistance ViewPrismConst { get; private set; }
		/// <summary>
		/// 測定対象
		/// </summary>
		public View_TargetType ViewTargetType { get; private set; }
		/// <summary>
		/// ターゲットの高さ
		/// </summary>
		public ViewDistance ViewHeightTarget { get; private set; }
		/// <summary>
		/// 測定精度
		/// </summary>
		public View_Accuracy ViewAccuracy { get; private set; }
		/// <summary>
		/// レコードタイプ
		/// </summary>
		public View_RecordType ViewRecordType { get; private set; }

		//--------------------------------------------------------------------------------------
		/// <summary>
		/// 可視状態
		/// </summary>
		public bool VisibleRecordType { get; set; }
		/// <summary>
		/// TAR設定データ
		/// </summary>
		public TargetSetData TargetSetData { get; private set; }
		/// <summary>
		/// TS通信クラス
		/// </summary>
		protected TSControl TSControl { get; set; }
		//======================================================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="targetSetData">TAR設定データ</param>
		/// <param name="tsControl">TS通信クラス</param>
		public BaseMeasureSettingView(TargetSetData targetSetData, TSControl tsControl)
		{
			TargetSetData = targetSetData;
			TSControl = tsControl;
			// Every view property is created here, so none of them is null once the constructor
			// returns.
			Initalize();
		}
		//--------------------------------------------------------------------------------------
		/// <summary>
		/// 初期化
		/// </summary>
		private void Initalize()
		{
			// ViewList is replaced with a fresh list, and the order of the Add calls below sets
			// the order of items in it.
			ViewList = new List<BaseViewObject>();
			ViewTitle = Properties.Resources.TSMeasure_MeasureSetting;
			LayoutType = LayoutType.Setting;
			//--------------------------------------
			// 平均回数
			ViewAverageCount = new ViewInt();
			ViewAverageCount.TextMain = Properties.Resources.TargetSet_AverageCount;
			// Min and Max bound the average count to 0 through 99.
			ViewAverageCount.Min = 0;
			ViewAverageCount.Max = 99;
			ViewAverageCount.StackPath = StackTool.GetStackPath(null, @"Measure\AverageCount");
			ViewList.Add(ViewAverageCount);
			//--------------------------------------
			// 反射プリズムの補正量
			ViewPrismConst = new ViewDistance();
			ViewPrismConst.TextMain = Properties.Resources.TargetSet_PrismConst;
			ViewPrismConst.IsDspMilli = true;
			ViewPrismConst.Round = 1;
			// (0.0 -999) evaluates to -999.0, so the accepted range runs from -999 to 999 in
			// Distance units.
			ViewPrismConst.Min = (Distance)(0.0 -999);
			ViewPrismConst.Max = (Distance)999.0;
			ViewPrismConst.StackPath = StackTool.GetStackPath(null, @"Measure\PrismConst");
			ViewList.Add(ViewPrismConst);
			//--------------------------------------
			// 測定対象
			ViewTargetType = new View_TargetType();
			// View_TargetType's constructor has already set Prism before this subscription is
			// made, so that default does not reach the handler. The prism constant is only loaded
			// when the selection changes or SetPrismConst is called directly.
			ViewTargetType.SelectedChanged += TargetType_SelectedChanged;
			ViewList.Add(ViewTargetType);
			//--------------------------------------
			// ターゲットの高さ
			ViewHeightTarget = new ViewDistance();
			ViewHeightTarget.TextMain = Properties.Resources.TargetSet_HT;
			// 0.0 - 9.99 evaluates to -9.99, giving a target-height range of -9.99 to 99.99.
			ViewHeightTarget.Min = (Distance)(0.0 - 9.99);
			ViewHeightTarget.Max = (Distance)99.99;
			ViewHeightTarget.StackPath = StackTool.GetStackPath(null, @"Measure\TargetHeight");
			ViewList.Add(ViewHeightTarget); 
			//--------------------------------------
			// 測定精度
			ViewAccuracy = new View_Accuracy();
			ViewList.Add(ViewAccuracy);
			//--------------------------------------
			// レコードタイプ
			ViewRecordType = new View_RecordType();
			ViewList.Add(ViewRecordType);
		}
		//--------------------------------------------------------------------------------------
		/// <summary>
		/// 測定対象変更
		/// </summary>
		private void TargetType_SelectedChanged(object sender, EventArgs e)
		{
			// Any exception from the lookup is shown through MesBox.ShowUnexpected, so it does not
			// propagate out of the event handler.
			try
			{
				SetPrismConst(ViewTargetType.Item);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// 反射プリズムの補正量を設定
		/// </summary>
		protected void SetPrismConst(TargetSetData.TargetTypeDefinition type)
		{
			// Only Prism enables the field; DirectReflection, Target360 and every other type
			// disable it.
			ViewPrismConst.Enabled = (type == TargetSetData.TargetTypeDefinition.Prism);
			// The stored value is loaded whether or not the field is enabled. For example,
			// selecting DirectReflection greys the field out but still shows that type's constant
			// for the current index.
			ViewPrismConst.Item = TargetSetReg.GetPrismConstByTargetType(type, TargetSetReg.GetCurrentIndex());
		}

		//======================================================================================
		//測定対象
		public class View_TargetType : ViewObject
		{
			public View_TargetType()
			{
				// Only Prism, DirectReflection and Target360 are offered as choices. The label
				// switch below also covers T360LED, T360SL_LED and MT1000, so assigning one of
				// those to Item still produces a label.
				StackList.Add(new SelectItemData(TargetSetData.TargetTypeDefinition.Prism, ToString(TargetSetData.TargetTypeDefinition.Prism)));
				StackList.Add(new SelectItemData(TargetSetData.TargetTypeDefinition.DirectReflection, ToString(TargetSetData.TargetTypeDefinition.DirectReflection)));
				StackList.Add(new SelectItemData(TargetSetData.TargetTypeDefinition.Target360, ToString(TargetSetData.TargetTypeDefinition.Target360)));
				
				TextMain = Properties.Resources.TargetSet_Target;
				// Defaults the selection to Prism.
				Item = TargetSetData.TargetTypeDefinition.Prism;
				ViewControlType = ViewControlType.Select;
			}

			//アイテム
			public TargetSetData.TargetTypeDefinition Item
			{
				// Item casts the data of the current SelectItemData back to the enum. The setter
				// passes both the value and its label to SetData.
				get { return (TargetSetData.TargetTypeDefinition)SelectItemData.Data; }
				set { SetData(value, ToString(value)); }
			}

			//表示文字列
			public override string ToString()
			{
				// Returns the label of the current selection, not the type name.
				return SelectItemData.Text;
			}
			//文字列化
			private static string ToString(TargetSetData.TargetTypeDefinition type)
			{
				switch (type)
				{
					case TargetSetData.TargetTypeDefinition.Prism: return Properties.Resources.TargetSet_TargetTypePrism;
					case TargetSetData.TargetTypeDefinition.DirectReflection: return Properties.Resources.TargetSet_TargetTypeDirectReflection;
					case TargetSetData.TargetTypeDefinition.Target360: return Properties.Resources.TargetSet_TargetTypePrism360;
					case TargetSetData.TargetTypeDefinition.T360LED: return Properties.Resources.TargetSet_TargetTypeT360LED;
					case TargetSetData.TargetTypeDefinition.T360SL_LED: return Properties.Resources.TargetSet_TargetTypeT360SL_LED;
					case TargetSetData.TargetTypeDefinition.MT1000: return Properties.Resources.TargetSet_TargetTypeMT1000;
				}
				// Values outside the switch get an empty label.
				return string.Empty;
			}
		}

		//測定精度
		public class View_Accuracy : ViewObject
		{
			public View_Accuracy()
			{
				// Only Normal and Accurate are offered. Coarse is still given a label below, so it
				// can be displayed if Item is set to it.
				StackList.Add(new SelectItemData(MeasureAccuracy.Normal, ToString(MeasureAccuracy.Normal)));
				StackList.Add(new SelectItemData(MeasureAccuracy.Accurate, ToString(MeasureAccuracy.Accurate)));

				TextMain = Properties.Resources.TargetSet_Accuracy;
				// Defaults the selection to Normal.
				Item = MeasureAccuracy.Normal;
				ViewControlType = ViewControlType.Select;
			}

			//アイテム
			public MeasureAccuracy Item
			{
				// Casts the stored selection data back to MeasureAccuracy.
				get { return (MeasureAccuracy)SelectItemData.Data; }
				set { SetData(value, ToString(value)); }
			}

			//表示文字列
			public override string ToString()
			{
				// Returns the label of the current selection, not the type name.
				return SelectItemData.Text;
			}
			//文字列化
			private static string ToString(MeasureAccuracy input)
			{
				switch (input)
				{
					case MeasureAccuracy.Accurate: return Properties.Resources.TargetSet_AccuracyAccurate;
					case MeasureAccuracy.Normal: return Properties.Resources.TargetSet_AccuracyNormal;
					case MeasureAccuracy.coarse: return Properties.Resources.TargetSet_AccuracyCoarse;			
				}
				// Values outside the switch get an empty label.
				return string.Empty;
			}
		}

		//レコードタイプ
		public class View_RecordType : ViewObject
		{
			public View_RecordType()
			{
				// The full list of choices is offered at construction; AddStack can later rebuild
				// it.
				StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Manual, ToString(TargetSetData.TargetRecordType.Manual)));
				StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Check, ToString(TargetSetData.TargetRecordType.Check)));
				StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Record, ToString(TargetSetData.TargetRecordType.Record)));

				TextMain = Properties.Resources.TargetSet_RecordType;
				// Defaults the selection to Manual.
				Item = TargetSetData.TargetRecordType.Manual;
				ViewControlType = ViewControlType.Select;
			}

			//アイテム
			public TargetSetData.TargetRecordType Item
			{
				// Casts the stored selection data back to TargetRecordType.
				get { return (TargetSetData.TargetRecordType)SelectItemData.Data; }
				set { SetData(value, ToString(value)); }
			}

			//リストの設定
			public void AddStack(bool mode)
			{
				// The list is cleared first so repeated calls do not duplicate entries. Manual and
				// Record are always present, and Check is inserted between them only when mode is
				// true. For example, AddStack(false) leaves just Manual and Record.
				StackList.Clear();
				StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Manual, ToString(TargetSetData.TargetRecordType.Manual)));
				if (mode)
				{
					StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Check, ToString(TargetSetData.TargetRecordType.Check)));
				}
				StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Record, ToString(TargetSetData.TargetRecordType.Record)));
			}
			
			//表示文字列
			public override string ToString()
			{
				// Returns the label of the current selection, not the type name.
				return SelectItemData.Text;
			}
			//文字列化
			private static string ToString(TargetSetData.TargetRecordType input)
			{
				switch (input)
				{
					case TargetSetData.TargetRecordType.Manual: return Properties.Resources.TargetSet_RecordTypeManual;
					case TargetSetData.TargetRecordType.Check: return Properties.Resources.TargetSet_RecordTypeCheck;
					case TargetSetData.TargetRecordType.Record: return Properties.Resources.TargetSet_RecordTypeRecord;
				}
				// Values outside the switch get an empty label.
				return string.Empty;
			}
		}
	}
}
