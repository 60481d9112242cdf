/*
 * Builds the input screen for adding, editing or inserting one composed point of a road
 * cross-section, chosen by a side, an input method and up to four numbers: width, slope in
 * percent, relative height and slope ratio. The constructor builds the rows, and OnInitialzeView
 * then fills them from the last saved inputs, which the nested IO class keeps in registry storage;
 * for edit or insert it replaces them with values computed from the existing point. Selection
 * handlers show only the fields the chosen method uses and keep the signs of relative height and
 * slope ratio matched. OnDoWork validates the inputs, turns them into a width and height offset,
 * saves the inputs, and hands the result to XSectionEditTool. Whether that is an add, insert or
 * edit follows from the base class ID and Index.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class RoadPlanXSectionInputPrmView : BaseRoadCenterLineInputView
	{
		public enum InputPos
		{
			Right = 0,//右側
			Left = 1,//左側
		}

		/// <summary>
		/// GetSlopeType and GetInputTypeT map the first five values one-to-one onto SlopeType.
		/// ComposedPioint is not offered in the selection list, changes no field visibility, and
		/// yields no offsets in CalcComposedPntPrmMain.
		/// </summary>
		public enum InputTypeT
		{
			W_VP,
			H_GD,
			W_H,
			W_GD,
			W,
			ComposedPioint,
		}

		/// <summary>
		/// Chosen by GetTypeEdit from ID and Index, both when building the label and when applying
		/// the result, so the two always agree.
		/// </summary>
		public enum TypeEdit
		{
			Add,
			Edit,
			Insert,
		}

		public ViewXSectionInpotPosition ViewXSectionInputPosition { get; private set; }
		public ViewXSectionInputTypeT ViewInputTypeT { get; private set; }
		public ViewDistance ViewWidth { get; private set; }
		public ViewDistance ViewSlope { get; private set; }
		public ViewDistance ViewdHeight { get; private set; }
		public ViewDistance ViewSlopeRatio { get; private set; }

		public XSection XSection { get; set; }

		/// <summary>
		/// Set only in OnInitialzeView for an Edit, from the point being edited, and passed to
		/// EditComposedPoint. For Add and Insert it stays a new, empty ComposedPoint.
		/// </summary>
		private ComposedPoint m_CmpEditBackup = new ComposedPoint();

		/// <summary>
		/// Persists the last accepted inputs under keyName, so the next screen opens with them.
		/// Write is called only after OnDoWork has accepted the values.
		/// </summary>
		class XSectionDataPrmIO
		{
			#region Parameter

			private const string keyName = @"App\XSectionData";

			/// <summary>
			/// Serves three roles: the constructor's starting values, the fallback passed to every
			/// Read call, and the default passed alongside each value in Write.
			/// </summary>
			private class DefaultValue
			{
				public static readonly InputPos InputPos = InputPos.Right;
				public static readonly InputTypeT InputTypeT = InputTypeT.W_H;
				public static readonly Distance Width = 5;
				public static readonly Distance DiffHeight = 0;
				public static readonly Distance Slope = 0;
				public static readonly Distance SlopeRate = 0;
			}
			#endregion Parameter

			#region Property
			/// <summary>
			/// 横断点追加位置
			/// </summary>
			public InputPos InputPos { get; set; }
			/// <summary>
			/// 横断生成方法
			/// </summary>
			public InputTypeT InputTypeT { get; set; }
			/// <summary>
			/// 横断点追加幅
			/// </summary>
			public Distance Width { get; set; }
			/// <summary>
			/// 高低差センター高－横断点高
			/// </summary>
			public Distance DiffHeight { get; set; }
			/// <summary>
			/// 勾配
			/// </summary>
			public Distance Slope { get; set; }
			/// <summary>
			/// 勾配比
			/// </summary>
			public Distance SlopeRate { get; set; }
			#endregion Property

			#region Function
			/// <summary>
			/// Sets only defaults and does not touch storage, so OnDoWork can build one with an
			/// object initializer and write it without reading first.
			/// </summary>
			public XSectionDataPrmIO()
			{
				this.InputPos = DefaultValue.InputPos;
				this.InputTypeT = DefaultValue.InputTypeT;
				this.Width = DefaultValue.Width;
				this.DiffHeight = DefaultValue.DiffHeight;
				this.Slope = DefaultValue.Slope;
				this.SlopeRate = DefaultValue.SlopeRate;
			}

			/// <summary>
			/// Every value is read with its own default as the fallback argument. The value names
			/// must match the ones Write uses.
			/// </summary>
			public void Read()
			{
				this.InputPos = RegistryMgr.GetValue<InputPos>(keyName, "InputPos", DefaultValue.InputPos);
				this.InputTypeT = RegistryMgr.GetValue<InputTypeT>(keyName, "InputTypeT", DefaultValue.InputTypeT);
				this.Width = RegistryMgr.GetValue<Distance>(keyName, "Width", DefaultValue.Width);
				this.DiffHeight = RegistryMgr.GetValue<Distance>(keyName, "DiffHeight", DefaultValue.DiffHeight);
				this.Slope = RegistryMgr.GetValue<Distance>(keyName, "Slope", DefaultValue.Slope);
				this.SlopeRate = RegistryMgr.GetValue<Distance>(keyName, "SlopeRate", DefaultValue.SlopeRate);
			}
			/// <summary>
			/// Uses the same key and value names as Read. Renaming one side alone would make Read
			/// return defaults.
			/// </summary>
			public void Write()
			{
				RegistryMgr.SetValue(keyName, "InputPos", this.InputPos, DefaultValue.InputPos);
				RegistryMgr.SetValue(keyName, "InputTypeT", this.InputTypeT, DefaultValue.InputTypeT);
				RegistryMgr.SetValue(keyName, "Width", this.Width, DefaultValue.Width);
				RegistryMgr.SetValue(keyName, "DiffHeight", this.DiffHeight, DefaultValue.DiffHeight);
				RegistryMgr.SetValue(keyName, "Slope", this.Slope, DefaultValue.Slope);
				RegistryMgr.SetValue(keyName, "SlopeRate", this.SlopeRate, DefaultValue.SlopeRate);
			}
			#endregion Function
		}

		/// <summary>
		/// Don't use this.
		/// </summary>
		private RoadPlanXSectionInputPrmView() { }

		/// <summary>
		/// Initialize must run before OnInitialzeView, because that method writes into the views
		/// created here.
		/// </summary>
		public RoadPlanXSectionInputPrmView( DataCenter dataCenter ) : base( dataCenter )
		{
			this.Initialize();
		}

		#region Views

		/// <summary>
		/// ViewListTop has exactly two rows. Row 0 receives the section name in OnInitialzeView,
		/// and row 1 receives the point label in xSectionInputPosition_SelectedChanged; both places
		/// use these fixed indexes. Each numeric field gets its own range and its own StackPath,
		/// which OnDoWork records through WriteStack.
		/// </summary>
		private void Initialize()
		{
			ViewList = new List<BaseViewObject>();
			this.ViewTitle = Properties.Resources.RoadPlanXSection_TitleInput;

			ViewListTop = new List<BaseViewObject>();
			var vd1 = new ViewDetail();
			vd1.TextMain = Properties.Resources.CommonRoad_XSectionName;
			vd1.TextMainWeight = 2;
			vd1.TextDataWeight = 3;
			ViewListTop.Add( vd1 );

			var vd2 = new ViewDetail();
			vd2.TextMain = string.Empty;
			vd2.TextMainWeight = 2;
			vd2.TextDataWeight = 3;
			ViewListTop.Add( vd2 );

			this.ViewXSectionInputPosition = new ViewXSectionInpotPosition();
			this.ViewXSectionInputPosition.TextMain = Properties.Resources.RoadPlanXSection_InputPosition;
			this.ViewXSectionInputPosition.SelectedChanged += this.xSectionInputPosition_SelectedChanged;
			ViewList.Add( this.ViewXSectionInputPosition );

			this.ViewInputTypeT = new ViewXSectionInputTypeT();
			this.ViewInputTypeT.TextMain = Properties.Resources.CommonDetail_InputMethod;
			this.ViewInputTypeT.SelectedChanged += this.typeSlectedChanged;
			ViewList.Add( this.ViewInputTypeT );

			this.ViewWidth = new ViewDistance();
			this.ViewWidth.TextMain = Properties.Resources.CommonRoad_HD_XSectionItem;
			// Width range is 0 to 100, so a negative width cannot be entered. Direction comes from
			// the side selection instead.
			this.ViewWidth.Min = 0;
			this.ViewWidth.Max = 100;
			this.ViewWidth.StackPath = StackTool.GetStackPath( null, @"RoadPlanXSection\Width" );
			ViewList.Add( this.ViewWidth );

			this.ViewSlope = new ViewDistance();
			this.ViewSlope.TextMain = Properties.Resources.CommonRoad_Slope;
			// Slope is a percentage from -100 to 100; CalcComposedPntPrmMain divides it by 100.
			this.ViewSlope.Min = -100;
			this.ViewSlope.Max = 100;
			this.ViewSlope.UnitString = "%";
			this.ViewSlope.StackPath = StackTool.GetStackPath( null, @"RoadPlanXSection\Slope" );
			ViewList.Add( this.ViewSlope );

			this.ViewdHeight = new ViewDistance();
			this.ViewdHeight.TextMain = Properties.Resources.CommonRoad_RelativeHeight;
			this.ViewdHeight.Min = -999.99;
			this.ViewdHeight.Max = 999.99;
			this.ViewdHeight.SelectedChanged += this.diffHeight_SelectedChanged;
			this.ViewdHeight.StackPath = StackTool.GetStackPath( null, @"RoadPlanXSection\Height" );
			ViewList.Add( this.ViewdHeight );

			this.ViewSlopeRatio = new ViewDistance();
			this.ViewSlopeRatio.TextMain = Properties.Resources.CommonRoad_SlopeRatio;
			// Slope ratio ranges from -10 to 10 and has no unit. Its sign is tied to the sign of
			// relative height by the two handlers below.
			this.ViewSlopeRatio.Min = -10;
			this.ViewSlopeRatio.Max = 10;
			this.ViewSlopeRatio.IsAddUnit = false;
			this.ViewSlopeRatio.SelectedChanged += this.slopeRatio_SelectedChanged;
			this.ViewSlopeRatio.StackPath = StackTool.GetStackPath( null, @"RoadPlanXSection\SlopeRatio" );
			ViewList.Add( this.ViewSlopeRatio );
		}

		/// <summary>
		/// Rebuilds the label in top row 1 whenever the side changes. Only the Add label actually
		/// uses the side; Edit and Insert labels depend on Index alone. Any exception is shown in a
		/// message box rather than escaping the event.
		/// </summary>
		private void xSectionInputPosition_SelectedChanged( object sender, EventArgs e )
		{
			try
			{
				bool isRight = ( this.ViewXSectionInputPosition.Item == RoadPlanXSectionInputPrmView.InputPos.Right );
				// Point number 1 is also the number OnDoWork passes when applying the change.
				int no = 1;
				var editType = GetTypeEdit( ID, Index );
				var pntName = GetComposedPointName( this.XSection, editType, Index, isRight, no );
				this.ViewListTop[ 1 ].TextData = pntName;
			}
			catch( Exception ex )
			{
				MesBox.ShowUnexpected( ex );
			}
		}

		/// <summary>
		/// 構成点編集タイプを取得します。
		/// </summary>
		/// <param name="id">設定点ID</param>
		/// <param name="index">挿入位置インデックス</param>
		/// <returns></returns>
		private static TypeEdit GetTypeEdit( int id, int index )
		{
			// A non-negative id wins over index. For example, id 0 with index 5 gives Edit, id -1
			// with index 3 gives Insert, and id -1 with index -1 gives Add.
			if( 0 <= id ) return TypeEdit.Edit;
			if( 0 <= index ) return TypeEdit.Insert;
			return TypeEdit.Add;
		}

		/// <summary>
		/// 構成点名を取得します。
		/// </summary>
		/// <param name="xSection">横断</param>
		/// <param name="editType">追加・編集・挿入</param>
		/// <param name="index">挿入位置インデックス</param>
		/// <param name="isRight">true = 右側、false = 左側</param>
		/// <param name="no">構成点番号</param>
		/// <returns></returns>
		private static string GetComposedPointName( XSection xSection, TypeEdit editType, int index, bool isRight, int no )
		{
			switch( editType )
			{
				case TypeEdit.Edit:
					// Edit first converts Index with GetIndexEdit before naming the point.
					// OnInitialzeView uses the same conversion for the backup copy.
					int editIndex = XSectionEditTool.GetIndexEdit( xSection, index );
					var editName = XSectionEditTool.GetPntName( xSection, editIndex, no );
					return string.Format( Properties.Resources.RoadManagerXSection_XEditGroupBoxEdit, editName );
				case TypeEdit.Insert:
					// Insert names the points at index and index + 1 and puts both into the insert
					// label.
					var pntName1 = XSectionEditTool.GetPntName( xSection, index, no );
					var pntName2 = XSectionEditTool.GetPntName( xSection, index + 1, no );
					return string.Format( Properties.Resources.RoadManagerXSection_XEditGroupBoxInsert, pntName1, pntName2 );
				case TypeEdit.Add:
				default:
					// Add names the point by side, because no index exists yet.
					var pntName = XSectionEditTool.GetPntName( xSection, isRight, no );
					return string.Format( Properties.Resources.RoadManagerXSection_XEditGroupBoxAdd, pntName );
			}
		}

		/// <summary>
		/// Shows exactly the inputs CalcComposedPntPrmMain reads for each method. W_VP shows width
		/// and slope, H_GD shows height and ratio, W_H shows width and height, W_GD shows width and
		/// ratio, and W shows width only. Hidden fields keep their values, and OnDoWork still saves
		/// them.
		/// </summary>
		private void typeSlectedChanged( object sender, EventArgs e )
		{
			switch( this.ViewInputTypeT.Item )
			{
				case InputTypeT.W_VP:
					this.ViewWidth.Visible = true;
					this.ViewdHeight.Visible = false;
					this.ViewSlope.Visible = true;
					this.ViewSlopeRatio.Visible = false;
					break;
				case InputTypeT.H_GD:
					this.ViewWidth.Visible = false;
					this.ViewdHeight.Visible = true;
					this.ViewSlope.Visible = false;
					this.ViewSlopeRatio.Visible = true;
					break;
				case InputTypeT.W_H:
					this.ViewWidth.Visible = true;
					this.ViewdHeight.Visible = true;
					this.ViewSlope.Visible = false;
					this.ViewSlopeRatio.Visible = false;
					break;
				case InputTypeT.W_GD:
					this.ViewWidth.Visible = true;
					this.ViewdHeight.Visible = false;
					this.ViewSlope.Visible = false;
					this.ViewSlopeRatio.Visible = true;
					break;
				case InputTypeT.W:
					this.ViewWidth.Visible = true;
					this.ViewdHeight.Visible = false;
					this.ViewSlope.Visible = false;
					this.ViewSlopeRatio.Visible = false;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// In H_GD and W_H, the slope ratio takes the sign of the relative height and keeps its own
		/// magnitude. For example, height -2 with ratio 1.5 makes the ratio -1.5; a height of 0
		/// counts as non-negative and makes the ratio positive.
		/// </summary>
		private void diffHeight_SelectedChanged( object sender, EventArgs e )
		{
			switch( this.ViewInputTypeT.Item )
			{
				case InputTypeT.H_GD:
				case InputTypeT.W_H:
					{
						var ratVal = ( (double)this.ViewdHeight.Item >= 0d ) ? Math.Abs( (double)this.ViewSlopeRatio.Item ) : -1d * Math.Abs( (double)this.ViewSlopeRatio.Item );
						// Assigns only when the value differs. In H_GD, where both sign handlers
						// apply, a re-entry into slopeRatio_SelectedChanged then finds the signs
						// already matched and assigns nothing.
						if( this.ViewSlopeRatio.Item != (Distance)ratVal )
						{
							this.ViewSlopeRatio.Item = ratVal;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Mirror of diffHeight_SelectedChanged for H_GD and W_GD: the relative height takes the
		/// ratio's sign. For example, ratio -1 with height 3 makes the height -3. In W_GD the
		/// height is hidden but still adjusted.
		/// </summary>
		private void slopeRatio_SelectedChanged( object sender, EventArgs e )
		{
			switch( this.ViewInputTypeT.Item )
			{
				case InputTypeT.H_GD:
				case InputTypeT.W_GD:
					{
						var difHgtVal = ( (double)this.ViewSlopeRatio.Item >= 0d ) ? Math.Abs( (double)this.ViewdHeight.Item ) : -1d * Math.Abs( (double)this.ViewdHeight.Item );
						if( this.ViewdHeight.Item != (Distance)difHgtVal )
						{
							this.ViewdHeight.Item = difHgtVal;
						}
					}
					break;
				default:
					break;
			}
		}
		#endregion Views
		
		#region Override
		/// <summary>
		/// XSection must be set before this runs, because its Name is read first. Saved inputs are
		/// applied first. For Edit or Insert, the side is then taken from the existing point and
		/// locked, and only Edit also replaces the method and values. If GetXSectionPrm fails, the
		/// saved inputs stay and the side remains selectable.
		/// </summary>
		public override void OnInitialzeView()
		{
			var id = this.ID;
			var index = this.Index;

			this.ViewListTop[ 0 ].TextData = this.XSection.Name;

			var dataIO = new XSectionDataPrmIO();
			dataIO.Read();

			this.ViewXSectionInputPosition.Item = dataIO.InputPos;
			this.ViewXSectionInputPosition.Enabled = true;
			this.ViewInputTypeT.Item = dataIO.InputTypeT;
			this.ViewWidth.Item = dataIO.Width;
			this.ViewSlope.Item = dataIO.Slope;
			this.ViewSlopeRatio.Item = dataIO.SlopeRate;
			this.ViewdHeight.Item = dataIO.DiffHeight;
			
			var typeEdit = GetTypeEdit( id, index );
			if( typeEdit == TypeEdit.Edit || typeEdit == TypeEdit.Insert )
			{
				// These are starting values only. GetXSectionPrm overwrites them when it succeeds,
				// and the views are touched only in that case.
				var inputPosition = InputPos.Right;
				var inputTypeT = InputTypeT.H_GD;
				var width = Distance.DataEmpty;
				var slope = Distance.DataEmpty;
				var slopeRatio = Distance.DataEmpty;
				var dHeight = Distance.DataEmpty;
				if( GetXSectionPrm( this.XSection, index, ref inputPosition, ref inputTypeT, ref width, ref slope, ref slopeRatio, ref dHeight ) )
				{
					int idx = XSectionEditTool.GetIndexEdit( this.XSection, index );

					this.ViewXSectionInputPosition.Item = inputPosition;
					this.ViewXSectionInputPosition.Enabled = false;
					
					if( typeEdit == TypeEdit.Edit )
					{
						// The copy is taken before the views change, so EditComposedPoint receives
						// the point as it was when the screen opened.
						this.m_CmpEditBackup = XSectionEditTool.CopyComposedPoint( this.XSection, idx );

						this.ViewInputTypeT.Item = inputTypeT;
						this.ViewWidth.Item = width;
						this.ViewSlope.Item = slope;
						this.ViewSlopeRatio.Item = slopeRatio;
						this.ViewdHeight.Item = dHeight;
					}
				}
			}
		}

		/// <summary>
		/// 構成点追加用の情報を取得します。
		/// </summary>
		/// <param name="xSection"></param>
		/// <param name="index"></param>
		/// <param name="inputPosition"></param>
		/// <param name="inputTypeT"></param>
		/// <param name="width"></param>
		/// <param name="slope"></param>
		/// <param name="slopeRatio"></param>
		/// <param name="dHeight"></param>
		/// <returns></returns>
		private static bool GetXSectionPrm( XSection xSection, int index, ref InputPos inputPosition, ref InputTypeT inputTypeT, ref Distance width, ref Distance slope, ref Distance slopeRatio, ref Distance dHeight )
		{
			// Clears all four distances before the call, so any value CalcXSectionPrm does not set
			// reads as DataEmpty. On failure, inputPosition and inputTypeT keep the caller's
			// values.
			width = dHeight = slope = slopeRatio = Distance.DataEmpty;

			var slopeType = SlopeType.Width2D;
			var bRight = true;
			bool ret = XSectionEditTool.CalcXSectionPrm( xSection, index, ref bRight, ref width, ref dHeight, ref slope, ref slopeRatio, ref slopeType );

			if( ret )
			{
				inputTypeT = GetInputTypeT( slopeType );
				// A true bRight means the existing point lies on the right side. This locks the
				// side selection in OnInitialzeView.
				inputPosition = bRight ? InputPos.Right : InputPos.Left;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 相対高低と勾配比の符号を変えるのを禁止する、禁止しないを判別する場合に
		/// 生成方法[タイプT=slopeType]を変換します。
		/// </summary>
		/// <param name="slopeType">タイプT = 生成方法</param>
		/// <returns></returns>
		private static InputTypeT GetInputTypeT( SlopeType slopeType )
		{
			//SlopeTypeは画面上区別の出来ない排他な下記の区分だけ使って、生成される。
			switch( slopeType )
			{
				case SlopeType.PercentWidth:
					//(詳細設定)幅x勾配、(道路計画横断作成)幅x勾配%
					return InputTypeT.W_VP;

				case SlopeType.RateHeight:
					//(詳細設定)勾配比x高さ、(道路計画横断作成)勾比x標高差
					return InputTypeT.H_GD;

				case SlopeType.WidthHeight:
					//(詳細設定)幅x高さ、(道路計画横断作成)幅x相対高低
					return InputTypeT.W_H;

				case SlopeType.WidthRate:
					//(詳細設定)幅x勾配比、、(道路計画横断作成)幅x勾配比
					return InputTypeT.W_GD;

				case SlopeType.Width2D:
					//(詳細設定)自由幅、、(道路計画横断作成)幅(奥行き、高さ不明)
					return InputTypeT.W;
				// Any other SlopeType reaches the final return and is shown as W.
				default:
					break;
			}
			//ここには来ない。
			return InputTypeT.W;
		}

		/// <summary>
		/// Order matters. Validation shows its own warning; the conversion warns if either offset
		/// stays empty; field histories and saved inputs are written only after both pass, so
		/// rejected input is never remembered. The boolean from XSectionEditTool is the result of
		/// the screen.
		/// </summary>
		public async override System.Threading.Tasks.Task<bool> OnDoWork()
		{
			if( !CheckInputDataMain( this.ViewInputTypeT.Item, this.ViewWidth.Item, this.ViewSlope.Item, this.ViewSlopeRatio.Item, this.ViewdHeight.Item ) )
			{
				return false;
			}
			if( !CalcComposedPntPrmMain( this.ViewInputTypeT.Item, this.ViewWidth.Item, this.ViewSlope.Item, this.ViewSlopeRatio.Item, this.ViewdHeight.Item,
				out Distance dW, out Distance dH ) )
			{
				MesBox.ShowWarning( Properties.Resources.CommonMessage_CheckInputData );
				return await System.Threading.Tasks.Task.FromResult( false );
			}

			this.ViewWidth.WriteStack();
			this.ViewdHeight.WriteStack();
			this.ViewSlope.WriteStack();
			this.ViewSlopeRatio.WriteStack();

			var dataIO = new XSectionDataPrmIO()
			{
				InputPos = ViewXSectionInputPosition.Item,
				InputTypeT = ViewInputTypeT.Item,
				Width = ViewWidth.Item,
				DiffHeight = ViewdHeight.Item,
				Slope = ViewSlope.Item,
				SlopeRate = ViewSlopeRatio.Item,
			};
			dataIO.Write();

			// Converts the method back to the SlopeType stored with the point, the reverse of
			// GetInputTypeT.
			var slopeType = GetSlopeType( ViewInputTypeT.Item );
			var xSession = XSection;
			bool isRight = ( ViewXSectionInputPosition.Item == InputPos.Right );
			int no = 1;
			// Edit and Insert pass Index as given, and Edit also passes the backup taken at open.
			// Add places the point by side.
			switch( GetTypeEdit( ID, Index ) )
			{
				case TypeEdit.Edit:
					return XSectionEditTool.EditComposedPoint( ref xSession, Index, dW, dH, slopeType, this.m_CmpEditBackup, no );
				case TypeEdit.Insert:
					return XSectionEditTool.InsertComposedPoint( ref xSession, Index, dW, dH, slopeType, no );
				case TypeEdit.Add:
				default:
					return XSectionEditTool.AddComposedPoint( ref xSession, dW, dH, slopeType, isRight, no );
			}
		}

		#region Static Mothod
		/// <summary>
		/// 入力条件不足をチェックします。
		/// </summary>
		/// <param name="inputTypeT"></param>
		/// <param name="width"></param>
		/// <param name="slope"></param>
		/// <param name="slopeRatio"></param>
		/// <param name="dHeight"></param>
		/// <returns></returns>
		internal static bool CheckInputDataMain( InputTypeT inputTypeT, Distance width, Distance slope, Distance slopeRatio, Distance dHeight )
		{
			// CheckInputData is shown when a required value is empty, and NotCalc when a value
			// would give no usable point. W_H allows one of width or height to be 0; with width 0
			// and height 2 the point is a vertical step. ComposedPioint passes without checks.
			switch( inputTypeT )
			{
				case InputTypeT.W_VP:
					if( ( slope == Distance.DataEmpty || width == Distance.DataEmpty || width == 0d ) )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_CheckInputData );
						return false;
					}
					else if( width == 0d && slope == 0d )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_NotCalc );
						return false;
					}
					break;

				case InputTypeT.H_GD:
					if( slopeRatio == Distance.DataEmpty )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_CheckInputData );
						return false;
					}
					else if( dHeight == 0d )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_NotCalc );
						return false;
					}
					break;

				case InputTypeT.W_H:
					if( width == 0d && dHeight == 0d )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_NotCalc );
						return false;
					}
					break;

				case InputTypeT.W_GD:
					if( slopeRatio == Distance.DataEmpty )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_CheckInputData );
						return false;
					}
					else if( width == 0d )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_NotCalc );
						return false;
					}
					break;

				case InputTypeT.W:
					if( width == 0d )
					{
						MesBox.ShowWarning( Properties.Resources.CommonMessage_NotCalc );
						return false;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// 入力された計算要素から、各構成点の成分を計算します。
		/// </summary>
		/// <param name="inputTypeT"></param>
		/// <param name="width"></param>
		/// <param name="slope"></param>
		/// <param name="slopeRatio"></param>
		/// <param name="dHeight"></param>
		/// <param name="dW"></param>
		/// <param name="dH"></param>
		/// <returns></returns>
		internal static bool CalcComposedPntPrmMain( InputTypeT inputTypeT, Distance width, Distance slope, Distance slopeRatio, Distance dHeight
			, out Distance dW, out Distance dH )
		{
			// Both offsets start as DataEmpty, so a method with no case, or an empty input flowing
			// into dW or dH, makes the method return false.
			dW = Distance.DataEmpty;
			dH = Distance.DataEmpty;
			switch( inputTypeT )
			{
				case InputTypeT.W_VP:
					dW = width;
					// Width 4 with slope -2 gives dH = 4 × -2 / 100 = -0.08.
					dH = dW * slope / 100d;
					break;
				case InputTypeT.H_GD:
					dH = dHeight;
					// Height -1.5 with ratio -2 gives dW = |3| = 3 and dH = -1.5. The width is
					// always non-negative.
					dW = Math.Abs( (double)( dH * slopeRatio ) );
					break;
				case InputTypeT.W_H:
					dW = width;
					dH = dHeight;
					break;
				case InputTypeT.W_GD:
					dW = width;
					// Width 3 with ratio 1.5 gives dH = 2. A ratio of 0 gives a flat point instead
					// of a division.
					dH = slopeRatio == 0d ? 0d : dW / slopeRatio;
					break;
				case InputTypeT.W:
					dW = width;
					dH = 0d;
					break;
			}
			return ( dW != Distance.DataEmpty && dH != Distance.DataEmpty ) ? true : false;
		}

		/// <summary>
		/// 生成方法[タイプT=SlopeRateT = slopeType]を変換します。
		/// </summary>
		/// <param name="inputTypeT">生成方法</param>
		/// <returns>タイプT = 勾配定義パラメータを設定されるパラメータのタイプT</returns>
		private static SlopeType GetSlopeType( InputTypeT inputTypeT )
		{
			//SlopeTypeは画面上区別の出来ない排他な下記の区分だけ使って、生成される。
			switch( inputTypeT )
			{
				case InputTypeT.W_VP:
					//(詳細設定)幅x勾配、(道路計画横断作成)幅x勾配%
					return SlopeType.PercentWidth;

				case InputTypeT.H_GD:
					//(詳細設定)勾配比x高さ、(道路計画横断作成)勾比x標高差
					return SlopeType.RateHeight;

				case InputTypeT.W_H:
					//(詳細設定)幅x高さ、(道路計画横断作成)幅x相対高低
					return SlopeType.WidthHeight;

				case InputTypeT.W_GD:
					//(詳細設定)幅x勾配比、、(道路計画横断作成)幅x勾配比
					return SlopeType.WidthRate;

				case InputTypeT.W:
					//(詳細設定)自由幅、、(道路計画横断作成)幅(奥行き、高さ不明)
					return SlopeType.Width2D;
				// ComposedPioint and any other value reach the final return of SlopeType.Center.
				default:
					break;
			}
			//ここには来ない。
			return SlopeType.Center;
		}
		#endregion
		#endregion Override

		#region Window
		#region Window_General

		/// <summary>
		/// Left empty; OnDoWork reads the values directly from the views.
		/// </summary>
		public override void OnGetViewData()
		{
		}
		#endregion Window_General

		#endregion Window

		#region View Classes
		/// <summary>
		/// Select control offering Right, then Left. The Item getter casts the selected data back
		/// to InputPos, so every value given to SetData must be an InputPos.
		/// </summary>
		public class ViewXSectionInpotPosition : ViewObject
		{
			public ViewXSectionInpotPosition()
			{
				StackList.Add( GetSelectItemData( InputPos.Right ) );
				StackList.Add( GetSelectItemData( InputPos.Left ) );
				ViewControlType = ViewControlType.Select;
			}

			private static SelectItemData GetSelectItemData( InputPos type )
			{
				return new SelectItemData( type, ToString( type ) );
			}

			public InputPos Item
			{
				get { return (InputPos)SelectItemData.Data; }
				set { SetData( value, ToString( value ) ); }
			}

			public override string ToString()
			{
				return SelectItemData.Text;
			}

			/// <summary>
			/// Left maps to the left label; Right and any other value map to the right label.
			/// </summary>
			public static string ToString( InputPos type )
			{
				switch( type )
				{
					case InputPos.Left:
						return Properties.Resources.RoadPlanXSection_InputPositionLeft;
					case InputPos.Right:
					default:
						return Properties.Resources.RoadPlanXSection_InputPositionRight;
				}
			}
		}

		/// <summary>
		/// Offers five methods in the order W_GD, W_H, W_VP, W, H_GD; ComposedPioint is not
		/// offered. The Item getter casts the selected data back to InputTypeT.
		/// </summary>
		public class ViewXSectionInputTypeT : ViewObject
		{
			public ViewXSectionInputTypeT()
			{
				StackList.Add( GetSelectItemData( InputTypeT.W_GD ) );
				StackList.Add( GetSelectItemData( InputTypeT.W_H ) );
				StackList.Add( GetSelectItemData( InputTypeT.W_VP ) );
				StackList.Add( GetSelectItemData( InputTypeT.W ) );
				StackList.Add( GetSelectItemData( InputTypeT.H_GD ) );
				ViewControlType = ViewControlType.Select;
			}

			private static SelectItemData GetSelectItemData( InputTypeT type )
			{
				return new SelectItemData( type, ToString( type ) );
			}

			public InputTypeT Item
			{
				get { return (InputTypeT)SelectItemData.Data; }
				set { SetData( value, ToString( value ) ); }
			}

			public override string ToString()
			{
				return SelectItemData.Text;
			}

			/// <summary>
			/// Labels join the field names of each method. For example, W_GD gives the width label,
			/// a hyphen, then the slope ratio label. W_VP and any unlisted value share the
			/// width-slope label.
			/// </summary>
			public static string ToString( InputTypeT type )
			{
				switch( type )
				{
					case InputTypeT.H_GD:
						return AddString( Properties.Resources.CommonRoad_RelativeHeight, Properties.Resources.CommonRoad_SlopeRatio );
					case InputTypeT.W_H:
						return AddString( Properties.Resources.CommonRoad_HD_XSectionItem, Properties.Resources.CommonRoad_RelativeHeight );
					case InputTypeT.W_GD:
						return AddString( Properties.Resources.CommonRoad_HD_XSectionItem, Properties.Resources.CommonRoad_SlopeRatio );
					case InputTypeT.W:
						return Properties.Resources.CommonRoad_HD_XSectionItem;
					case InputTypeT.W_VP:
					default:
						return AddString( Properties.Resources.CommonRoad_HD_XSectionItem, Properties.Resources.CommonRoad_Slope );
				}
			}

			/// <summary>
			/// Joins two labels with a hyphen, for example "A" and "B" become "A-B".
			/// </summary>
			protected static string AddString( string inputA, string inputB )
			{
				return string.Format( "{0}-{1}", inputA, inputB );
			}
		}
		#endregion View Classes
	}
}
