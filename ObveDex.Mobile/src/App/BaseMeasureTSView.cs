/*
 * Drives distance measurement on a TSControl for the total-station measure screens, turns the
 * instrument's events into TSRawData and writes formatted values to the measure pages. A
 * measurement begins at OnButtonMsrClick and MeasureStartDist. OnEdmDataReceived then fills
 * TSRawData and TSRawDataMeasured through SetupTSRawData and refreshes the pages with
 * CreateViewString followed by SetDataString. When an averaged run stops, it hands the measured
 * copy to OnMeasureCompleted. A pre-measure mode runs prism tracking between real measurements,
 * and the flags IsPreMeasureing, MeasureOK, m_MsrAbortFlag and IsNormalMeasureReceived, shared by
 * these handlers, decide whether a reading is shown, accepted or dropped. Instrument turns are
 * queued by TurnToCoord or TurnToAngle and carried out later by StakeoutTrunTo.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
	public abstract class BaseMeasureTSView : BaseMeasureView
	{
		/// <summary>
		/// Several names below are aliases that share the value of an earlier member (Record equals
		/// Offset, RESET equals PreMeasure), so a switch cannot list an alias and its original as
		/// separate cases.
		/// </summary>
		public enum OptionMenuItem
		{
			HA0Set,
			PreMeasure,
			Setting,
			Offset,
			Serial,
			DiplayItem,
			AngleUpdate,
			NONE,
			LocalStationSetUp = HA0Set,
			Record = Offset,
			Import = Serial,
			AppSett_Stakeout = Setting,
			MEASURE_ITEM_SET = DiplayItem,
			RESET = PreMeasure,
			RESET_ANGLE_2 = AngleUpdate,
		}

		/// <summary>
		/// Set when the user stops a running measurement or when a reading fails the target ID
		/// check; SetMeasureStoppedMain reports no completion while it is true.
		/// </summary>
		private bool m_MsrAbortFlag;

		private bool m_PreMeasureEnabled = true;

		private bool m_TrackingEnabled = true;

		/// <summary>
		/// Becomes true only after a GetAveDist event and is reset by every start event, so
		/// completion is reported only for a run that actually produced an averaged distance.
		/// </summary>
		private bool m_IsMsrDistEventTypeGetAveDist;

		/// <summary>
		/// Raw pre-measure flag; IsPreMeasureing reads it only together with TrackingMode.
		/// </summary>
		private bool m_isPreMeasureing;

		private Coordinate m_TurnToCoord;

		/// <summary>
		/// Chooses between the coordinate and the angle pair when TurnToMain runs the queued turn.
		/// </summary>
		private bool m_TurnToCoordFlag;

		private Angle m_TurnToAngleHA;

		private Angle m_TurnToAngleVA;

		/// <summary>
		/// Raised by StakeoutTrunTo after each turn attempt, whether it succeeded or not.
		/// </summary>
		public EventHandler OnTrunToFinsh;

		public abstract Dimention Dimention
		{
			get;
		}

		public ViewDistance HeightTarget
		{
			get;
			protected set;
		}

		public ViewDistance PrismConst
		{
			get;
			protected set;
		}

		public TSControl TSControl
		{
			get;
			set;
		}

		public TSRawData TSRawData
		{
			get;
			set;
		}

		/// <summary>
		/// Second record filled alongside TSRawData from the same readings; this is the copy passed
		/// to OnMeasureCompleted.
		/// </summary>
		public TSRawData TSRawDataMeasured
		{
			get;
			set;
		}

		public Station Station
		{
			get;
			set;
		}

		public TargetSetData TargetSetData
		{
			get;
			set;
		}

		public bool AngleUpdateEnabled
		{
			get;
			set;
		}

		private Temperature Temperature
		{
			get;
			set;
		}

		private Pressure Pressure
		{
			get;
			set;
		}

		/// <summary>
		/// Rebuilt on each read: the display-item entry always comes first, then an angle-update
		/// entry in data recorder mode, or otherwise a start-pre-measure entry only when
		/// pre-measure is enabled, no distance measurement is running and the target maps to Prism.
		/// </summary>
		public override List<SelectItemData> OptionMenuDatas
		{
			get
			{
				List<SelectItemData> list = new List<SelectItemData>();
				SelectItemData.AddMenuItem(Properties.Resources.MeasureMenuItem_DisplayItem, OptionMenuItem.DiplayItem, ref list);
				if (TSControl.IsDataRecorderMode)
				{
					if (TSControl != null)
					{
						if (TSControl.AngleUpdateEnabled)
						{
							SelectItemData.AddMenuItem(Properties.Resources.MeasureMenuItem_StopAngleUpdate, OptionMenuItem.AngleUpdate, ref list);
						}
						else
						{
							SelectItemData.AddMenuItem(Properties.Resources.MeasureMenuItem_StopAngleUpdate, OptionMenuItem.AngleUpdate, ref list);
						}
					}
				}
				else if (TSControl != null && PreMeasureEnabled && TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.OFF && TargetSetTool.TargetTypeToMeasureTarget(TargetSetData.TargetType) == MeasureTarget.Prism)
				{
					SelectItemData.AddMenuItem(Properties.Resources.MeasureMenuItem_StartPreMeasure, OptionMenuItem.PreMeasure, ref list);
				}
				
				return list;
			}
		}
		/// <summary>
		/// Reads true only when TrackingMode is PreMeasure and the flag is set; the setter stores
		/// only the flag, so setting true under another tracking mode still reads false.
		/// </summary>
		public bool IsPreMeasureing
		{
			get
			{
				return TrackingMode == TrackingType.PreMeasure && m_isPreMeasureing;
			}
			set
			{
				m_isPreMeasureing = value;
			}
		}

		private bool IsNormalMeasureReceived
		{
			get;
			set;
		}

		/// <summary>
		/// Same pattern as IsPreMeasureing: the stored value counts only while TrackingMode is
		/// PreMeasure.
		/// </summary>
		protected bool PreMeasureEnabled
		{
			get
			{
				return TrackingMode == TrackingType.PreMeasure && m_PreMeasureEnabled;
			}
			set
			{
				m_PreMeasureEnabled = value;
			}
		}

		protected bool TrackingEnabled
		{
			get
			{
				return false;
			}
			set
			{
				m_TrackingEnabled = value;
			}
		}

		public TrackingType TrackingMode
		{
			get;
			set;
		}

		/// <summary>
		/// Setting a coordinate marks the turn as coordinate-based and queues it; nothing moves
		/// until StakeoutTrunTo runs.
		/// </summary>
		public Coordinate TurnToCoord
		{
			get
			{
				return m_TurnToCoord;
			}
			set
			{
				m_TurnToCoord = value;
				m_TurnToCoordFlag = true;
				TurnToFlag = true;
			}
		}

		private bool TurnToFlag
		{
			get;
			set;
		}

		/// <summary>
		/// TargetSetData is assigned before Initialize because Initialize reads its height and
		/// prism constant.
		/// </summary>
		public BaseMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
			: base(dataCenter)
		{
			TSControl = tsControl;
			TargetSetData = targetSet;
			Initialize();
		}

		/// <summary>
		/// Temperature, pressure and the angle-update setting are read from storage once here, and
		/// every raw record later gets these stored values. The pre-measure flag starts out true.
		/// </summary>
		private void Initialize()
		{
			HeightTarget = new ViewDistance();
			HeightTarget.Image = AppResources.GetImage(Resource.Drawable.Measure_HeightTarget);
			HeightTarget.Item = TargetSetData.HeightTarget;
			PrismConst = new ViewDistance();
			PrismConst.Image = AppResources.GetImage(Resource.Drawable.Measure_PrismPrm);
			PrismConst.Item = TargetSetData.PrismConst;
			TSRawData = new TSRawData();
			TSRawDataMeasured = new TSRawData();
			Station = InitalStationSetup(DataCenter);
			m_isPreMeasureing = true;
			BaseMeasurePrmIO baseMeasurePrmIO = new BaseMeasurePrmIO();
			baseMeasurePrmIO.Read();
			AngleUpdateEnabled = baseMeasurePrmIO.AngleUpdateEnabled;
			BaseMeasure.ReadTempPressPrm(out Temperature temp, out Pressure press);
			Temperature = temp;
			Pressure = press;
		}

		/// <summary>
		/// If the current station has not been set up, it is given an instrument coordinate of
		/// 0,0,0 and a zero instrument height before use.
		/// </summary>
		private static Station InitalStationSetup(DataCenter dataCenter)
		{
			Station currentStation = dataCenter.CurrentStation;
			if (!currentStation.SetupDone)
			{
				currentStation.SetInstrumentCoordinate(new Coordinate(0.0, 0.0, 0.0));
				currentStation.SetInstrumentHeight((Distance)0.0);
			}
			return currentStation;
		}

		/// <summary>
		/// Fills a new TSRawData and Station through the overridable GetTSRawAndStation and passes
		/// them, with the horizontal distance, to each page of the raw, distance, slope or
		/// coordinate kind; other page kinds are not touched.
		/// </summary>
		protected virtual void CreateViewString(TSRawData tsRawData)
		{
			Station station = new Station(DataCenter.CurrentStation);
			TSRawData tSRawData = new TSRawData();
			GetTSRawAndStation(tsRawData, ref tSRawData, ref station);
			foreach (MeasureDataTool listDspDatum in base.ListDspData)
			{
				MeasureDataTool.MeasurePageIndexType measurePageIndex = listDspDatum.MeasurePageIndex;
				switch (measurePageIndex)
				{
					case MeasureDataTool.MeasurePageIndexType.PageRawData:
					case MeasureDataTool.MeasurePageIndexType.PageDistance:
					case MeasureDataTool.MeasurePageIndexType.PageSlope:
					case MeasureDataTool.MeasurePageIndexType.PageCoordinate:
						listDspDatum.SetMsrData(tSRawData, station, tSRawData.HorizontalDistance);
						break;
				}
			}
		}

		/// <summary>
		/// A null input record or a null Station leaves the matching output as it was passed in.
		/// </summary>
		protected virtual void GetTSRawAndStation(TSRawData tsRawData, ref TSRawData outTSRaw, ref Station outStation)
		{
			if (tsRawData != null)
			{
				outTSRaw.Copy(tsRawData);
			}
			if (Station != null)
			{
				outStation.Copy(Station);
			}
		}

		/// <summary>
		/// Plays the sound only for real measurements, so continuous pre-measure readings stay
		/// silent.
		/// </summary>
		protected virtual void SoundMeasure()
		{
			if (!IsPreMeasureing)
			{
				Sound.Play(Sound.CommonSound.Measure);
			}
		}

		/// <summary>
		/// mode decides whether the pages are redrawn now. The closing OnAngleChanged puts the live
		/// angles back into the cleared record and redraws, so the angle fields show current
		/// values.
		/// </summary>
		public override void ClearMsrData(bool mode)
		{
			MeasureOK = false;
			TSRawData.Empty();
			TSRawDataMeasured.Empty();
			for (int i = 0; i < base.ListDspData.Count; i++)
			{
				base.ListDspData[i].ListMsrDataEmpty();
				base.ListDspData[i].ListInfoEmpty();
			}
			if (mode)
			{
				SetDataString();
			}
			ChangeIconSD();
			OnAngleChanged();
		}

		/// <summary>
		/// Text turns DeepSkyBlue only for a pre-measure reading that carries a slope distance, and
		/// is black otherwise. Pages are added as needed: with 3 display entries and 1 page, a page
		/// is added at i=0 and at i=1, and none at i=2. Each page needs at least as many DataList
		/// rows as its ListMsrF1Data entries.
		/// </summary>
		protected override void SetDataString()
		{
			Color textColor = (PreMeasureEnabled && IsPreMeasureing && TSRawData.SlopeDistance != Distance.DataEmpty) ? Color.DeepSkyBlue : Color.Black;
			for (int i = 0; i < base.ListDspData.Count; i++)
			{
				if (base.ListDspData.Count > base.MeasurePageList.Count)
				{
					BaseMeasurePage baseMeasurePage = new BaseMeasurePage();
					base.MeasurePageList.Add(baseMeasurePage);
				}
				SetLabelVisible(base.MeasurePageList[i], base.ListDspData[i]);
				for (int j = 0; j < base.ListDspData[i].ListMsrF1Data.Count; j++)
				{
					base.MeasurePageList[i].DataList[j].TextData = base.ListDspData[i].ListMsrF1Data[j];
					base.MeasurePageList[i].DataList[j].TextInfo = base.ListDspData[i].ListInfo[j];
					base.MeasurePageList[i].DataList[j].TextColor = textColor;
				}
			}
		}

		/// <summary>
		/// Registers the title text for each display item type, with an empty title for None.
		/// </summary>
		protected override void OnInitMsrTitles()
		{
			MeasureTitleTool.ClearMsr();
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.HA, Properties.Resources.Items_HA);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.AZ, Properties.Resources.Items_AZ);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.HAAve, Properties.Resources.Items_Ave);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.VA, Properties.Resources.Items_VA);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.HL, Properties.Resources.Items_HL);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.HD, Properties.Resources.Items_HD);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.SD, Properties.Resources.Items_SD);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.VD, Properties.Resources.Items_VD);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.VP, Properties.Resources.Items_VP);
			MeasureTitleTool.AddMsr(MeasureDataTool.MeasureViewItemsType.None, string.Empty);
		}

		/// <summary>
		/// Reads stored item settings for slots 0 to 3 and adds the visible ones in this order:
		/// raw, distance, slope, and then coordinate, but coordinate only when station setup is
		/// done. The coordinate page is always set to X, Y, Z, whatever was stored.
		/// </summary>
		internal override void OnInitViewItems()
		{
			base.ListDspData.Clear();
			MeasureDataTool output = new MeasureDataTool(AnglePrmIO, CoordRes);
			OnReadViewItems(0, BaseMeasureItemPrmIO.ModeType.Normal, ref output);
			if (output.Visible)
			{
				output.SetDefaultTitleString();
				output.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageRawData;
				output.PageTitle = Properties.Resources.MsrPageTitle_Raw;
				base.ListDspData.Add(output);
			}
			MeasureDataTool output2 = new MeasureDataTool(AnglePrmIO, CoordRes);
			OnReadViewItems(1, BaseMeasureItemPrmIO.ModeType.Normal, ref output2);
			if (output2.Visible)
			{
				output2.SetDefaultTitleString();
				output2.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageDistance;
				output2.PageTitle = Properties.Resources.MsrPageTitle_Distance;
				base.ListDspData.Add(output2);
			}
			MeasureDataTool output3 = new MeasureDataTool(AnglePrmIO, CoordRes);
			OnReadViewItems(2, BaseMeasureItemPrmIO.ModeType.Normal, ref output3);
			if (output3.Visible)
			{
				output3.SetDefaultTitleString();
				output3.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageSlope;
				output3.PageTitle = Properties.Resources.MsrPageTitle_Slope;
				base.ListDspData.Add(output3);
			}
			if (DataCenter.CurrentStation.SetupDone)
			{
				MeasureDataTool output4 = new MeasureDataTool(AnglePrmIO, CoordRes);
				OnReadViewItems(3, BaseMeasureItemPrmIO.ModeType.Normal, ref output4);
				if (output4.Visible)
				{
					output4.MeasureViewItem[0] = MeasureDataTool.MeasureViewItemsType.X;
					output4.MeasureViewItem[1] = MeasureDataTool.MeasureViewItemsType.Y;
					output4.MeasureViewItem[2] = MeasureDataTool.MeasureViewItemsType.Z;
					output4.SetDefaultTitleString();
					output4.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageCoordinate;
					output4.PageTitle = Properties.Resources.MsrPageTitle_Coord;
					base.ListDspData.Add(output4);
				}
			}
		}

		/// <summary>
		/// A null stored setting leaves output unchanged; only the first three items and the
		/// visibility are copied.
		/// </summary>
		protected override void OnReadViewItems(int index, BaseMeasureItemPrmIO.ModeType typeVisible, ref MeasureDataTool output)
		{
			BaseMeasureItemPrmIO.MeasureItemPrm measureItemPrm = new MeasureItemPrmIO().ReadPrm(index, typeVisible);
			if (measureItemPrm != null)
			{
				output.MeasureViewItem[0] = measureItemPrm.ListItem[0];
				output.MeasureViewItem[1] = measureItemPrm.ListItem[1];
				output.MeasureViewItem[2] = measureItemPrm.ListItem[2];
				output.Visible = measureItemPrm.Visible;
			}
		}

		/// <summary>
		/// In Standard comm mode, a running measurement with average count 0 is finished first.
		/// With no completed measurement, both records take the current angles, and a pre-measure
		/// distance is cleared because it is not a real result. Target height and point name are
		/// then set on both records in every case.
		/// </summary>
		public override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				if (DebugPrmIO.CommWay == DebugWay.Standard)
				{
					SetDataWhenAverage0();
				}
				if (!MeasureOK)
				{
					if (IsPreMeasureing)
					{
						TSRawData.SetSlopeDistance(Distance.DataEmpty);
						TSRawDataMeasured.SetSlopeDistance(Distance.DataEmpty);
					}
					SetupTSRawDataAngle(TSRawData);
					SetupTSRawDataAngle(TSRawDataMeasured);
				}
				TSRawData.SetTargetHeight(TargetSetData.HeightTarget);
				TSRawData.PointName = PointName.Item;
				TSRawDataMeasured.SetTargetHeight(TargetSetData.HeightTarget);
				TSRawDataMeasured.PointName = PointName.Item;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// For a continuous measurement (average count 0), pressing OK takes the latest reading as
		/// the result and stops the instrument.
		/// </summary>
		protected void SetDataWhenAverage0()
		{
			if (TSControl != null && TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.ON && TSControl.AverageCount == 0 && !IsPreMeasureing)
			{
				MeasureOK = true;
				SetupTSRawData();
				ChangeIconSD();
				TSControl.MeasureStopDist();
				SetMeasureStopped();
			}
		}

		/// <summary>
		/// Angles are taken only when a TSControl exists, while temperature, pressure, prism
		/// constant, PPM and a UTC timestamp are always set; SetPPM runs after temperature and
		/// pressure are stored in the record.
		/// </summary>
		private void SetupTSRawDataAngle(TSRawData tsRawData)
		{
			if (TSControl != null)
			{
				tsRawData.SetAngle(TSControl.MeasureAngleData.HA, TSControl.MeasureAngleData.VA);
			}
			tsRawData.SetTemperature(Temperature);
			tsRawData.SetPressure(Pressure);
			tsRawData.SetPrismConst(TargetSetData.PrismConst);
			BaseMeasure.SetPPM(TSControl, ref tsRawData);
			tsRawData.SetTimeStamp(DateTime.UtcNow);
		}

		/// <summary>
		/// Works as a toggle after any pre-measure has ended. If distance measurement is running,
		/// it aborts it and clears the data, except in continuous mode (average count 0), where the
		/// last values stay. Otherwise it clears the data and starts a new run, returning false
		/// only if the start fails in data recorder mode. A NotSupportedException shows a fixed
		/// error message.
		/// </summary>
		public override bool OnButtonMsrClick(object sender, EventArgs e)
		{
			try
			{
				if (TSControl == null)
				{
					return false;
				}
				PreMeasureEnd();
				if (TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.ON)
				{
					m_MsrAbortFlag = true;
					TSControl.MeasureStopDist();
					if (TSControl.AverageCount != 0)
					{
						ClearMsrData(true);
					}
				}
				else
				{
					m_MsrAbortFlag = false;
					ClearMsrData(true);
					if (!MeasureStartDist(TargetSetData, TargetSetData.AverageCount) && TSControl.IsDataRecorderMode)
					{
						return false;
					}
				}
			}
			catch (NotSupportedException)
			{
				MesBox.ShowError("ライカ専用 : プリズム定数変更できません");
				return false;
			}
			catch (Exception ex2)
			{
				MesBox.ShowUnexpected(ex2);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Accurate maps to MSR_ACCURATE and every other accuracy to MSR_NORMAL. Direct reflection
		/// and reflectless prism targets map to TARGET_DR and all others to TARGET_PR. The prism
		/// constant is written to the instrument only when it differs.
		/// </summary>
		protected bool MeasureStartDist(TargetSetData targetSetData, int averageCount)
		{
			if (TSControl == null)
			{
				return false;
			}
			TSControl.MsrMode targetMsrMode;
			switch (targetSetData.Accuracy)
			{
				case MeasureAccuracy.Accurate:
					targetMsrMode = TSControl.MsrMode.MSR_ACCURATE;
					break;
				case MeasureAccuracy.coarse:
				case MeasureAccuracy.Normal:
					targetMsrMode = TSControl.MsrMode.MSR_NORMAL;
					break;
				default:
					targetMsrMode = TSControl.MsrMode.MSR_NORMAL;
					break;
			}
			TSControl.MsrTarget targetType;
			switch (TargetSetTool.TargetTypeToMeasureTarget(targetSetData.TargetType))
			{
				case MeasureTarget.DirectReflection:
				case MeasureTarget.ReflectlessPrism:
					targetType = TSControl.MsrTarget.TARGET_DR;
					break;
				default:
					targetType = TSControl.MsrTarget.TARGET_PR;
					break;
			}
			SetPrismTypeAndID(TargetSetData, TSControl);
			Distance distance = TargetSetData.PrismConst;
			if (TSControl != null && TSControl.PrismConst != distance)
			{
				TSControl.PrismConst = distance;
			}
			if (TrackingEnabled)
			{
				TSControl.AverageCount = 0;
				TSControl.TargetType = targetType;
				targetMsrMode = TSControl.MsrMode.MSR_NORMAL;
				return TSControl.MeasureStartDist(targetMsrMode, targetType, mode: false);
			}
			TSControl.AverageCount = averageCount;
			TSControl.TargetType = targetType;
			return TSControl.MeasureStartDist(targetMsrMode, targetType, mode: false);
		}

		/// <summary>
		/// Applies only to the T360LED, MT1000 and T360SL_LED target types. A prism ID of 0 becomes
		/// 1. Both T360 types set multiple and use IM_LIGHTHOUSE unless the EDM is DRPlus. For
		/// example, MT1000 with ID 0 sends IM_PRISM, id 1, multiple false.
		/// </summary>
		private void SetPrismTypeAndID(TargetSetData data, TSControl tsControl)
		{
			if (tsControl == null || (data.TargetType != TargetSetData.TargetTypeDefinition.T360LED && data.TargetType != TargetSetData.TargetTypeDefinition.MT1000 && data.TargetType != TargetSetData.TargetTypeDefinition.T360SL_LED))
			{
				return;
			}
			TSControl.TPrismType autoLock = TSControl.TPrismType.IM_PRISM;
			int id = 0;
			bool multiple = false;
			if (data.TargetType == TargetSetData.TargetTypeDefinition.T360LED)
			{
				id = data.PrismID;
				if (id == 0 && autoLock == TSControl.TPrismType.IM_SPLIT)
				{
					autoLock = TSControl.TPrismType.IM_PRISM;
				}
			}
			if (data.TargetType == TargetSetData.TargetTypeDefinition.T360LED || data.TargetType == TargetSetData.TargetTypeDefinition.MT1000 || data.TargetType == TargetSetData.TargetTypeDefinition.T360SL_LED)
			{
				id = data.PrismID;
				if (id == 0)
				{
					id = 1;
				}
			}
			if (data.TargetType == TargetSetData.TargetTypeDefinition.T360LED || data.TargetType == TargetSetData.TargetTypeDefinition.T360SL_LED)
			{
				multiple = true;
				if (tsControl.InstInformation.EDM != TSControl.EDMType.DRPlus)
				{
					autoLock = TSControl.TPrismType.IM_LIGHTHOUSE;
				}
			}
			tsControl.SetPrismTypeAndID(autoLock, id, multiple);
		}

		/// <summary>
		/// Start events reset MeasureOK and the averaged-distance flag, and a tracking start marks
		/// pre-measure when it is enabled. Each GetDistData that passes the ID check updates both
		/// records and the display; IsNormalMeasureReceived records whether it was a real reading,
		/// and in continuous mode a real reading enables OK. GetAveDist sets MeasureOK even before
		/// its ID check. StopMsr goes to SetMeasureStopped.
		/// </summary>
		public virtual void OnEdmDataReceived(object sender, MsrDistEventArgs e)
		{
			switch (e.EventType)
			{
				default:
					return;
				case MsrDistEventType.StartAccMsr:
				case MsrDistEventType.StartNormalMsr:
				case MsrDistEventType.StartTrackingMsr:
					MeasureOK = false;
					if (PreMeasureEnabled && e.EventType == MsrDistEventType.StartTrackingMsr)
					{
						IsPreMeasureing = true;
					}
					ChangeIconSD();
					m_IsMsrDistEventTypeGetAveDist = false;
					break;
				case MsrDistEventType.GetDistData:
					{
						if (!IsTargetIdLocked())
						{
							break;
						}
						SetupTSRawData();
						OnMeasureDataReceived(TSRawData);
						CreateViewString(TSRawData);
						SetDataString();
						SoundMeasure();
						IsNormalMeasureReceived = !IsPreMeasureing;
						if (TSControl != null && TSControl.AverageCount == 0 && !IsPreMeasureing)
						{
							ButtonOK.Enabled = true;
							MeasureOK = true;
						}
						break;
					}
				case MsrDistEventType.GetAveDist:
					MeasureOK = true;
					if (!IsTargetIdLocked())
					{
						break;
					}
					SetupTSRawData();
					ChangeIconSD();
					m_IsMsrDistEventTypeGetAveDist = true;
					break;
				case MsrDistEventType.StopMsr:
					SetMeasureStopped();
					break;
			}
		}

		/// <summary>
		/// Both records are filled from the same instrument distance reading, with the target
		/// height taken from HeightTarget.
		/// </summary>
		private void SetupTSRawData()
		{
			if (TSControl != null)
			{
				TSControl.TMeasureDistData tMeasureDistData = TSControl.MeasureDistData;
				TSRawData.SetData(tMeasureDistData.HA, tMeasureDistData.VA, tMeasureDistData.SD, HeightTarget.Item);
				SetupTSRawDataOther(TSRawData);
				TSRawDataMeasured.SetData(tMeasureDistData.HA, tMeasureDistData.VA, tMeasureDistData.SD, HeightTarget.Item);
				SetupTSRawDataOther(TSRawDataMeasured);
			}
		}

		/// <summary>
		/// The horizontal distances are computed by Station from the record itself, so they must
		/// come after the angles, distance and target data are set.
		/// </summary>
		private void SetupTSRawDataOther(TSRawData tsRawData)
		{
			tsRawData.SetTemperature(Temperature);
			tsRawData.SetPressure(Pressure);
			tsRawData.SetPrismConst(TargetSetData.PrismConst);
			BaseMeasure.SetPPM(TSControl, ref tsRawData);
			tsRawData.SetTimeStamp(DateTime.UtcNow);
			tsRawData.SetAccuracy(TargetSetData.Accuracy);
			tsRawData.SetTargetType(TargetSetTool.TargetTypeToMeasureTarget(TargetSetData.TargetType));
			tsRawData.PointName = PointName.Item;
			Distance targetHorizontalDistance = Station.GetTargetHorizontalDistance(tsRawData);
			Distance targetHorizontalDistanceEx = Station.GetTargetHorizontalDistanceEx(tsRawData);
			tsRawData.SetHorizontalDistance(targetHorizontalDistanceEx, targetHorizontalDistance);
		}

		/// <summary>
		/// A stop that follows a real reading takes the completion path and clears the flag; any
		/// other stop is treated as the end of pre-measure.
		/// </summary>
		private void SetMeasureStopped()
		{
			if (IsNormalMeasureReceived)
			{
				IsNormalMeasureReceived = false;
				SetMeasureStoppedMain();
			}
			else
			{
				PreMeasureEnd();
			}
		}

		/// <summary>
		/// Completion needs no abort, a non-zero average count and an averaged distance. For
		/// example, with average 3, a finished run triggers GetAveDist and then StopMsr reports
		/// TSRawDataMeasured, while pressing measure mid-run sets the abort flag and nothing is
		/// reported.
		/// </summary>
		private void SetMeasureStoppedMain()
		{
			if (!m_MsrAbortFlag && TSControl != null && TSControl.AverageCount != 0 && m_IsMsrDistEventTypeGetAveDist)
			{
				OnMeasureCompleted(TSRawDataMeasured);
			}
		}

		/// <summary>
		/// The lock check applies only to a prism target in IM_SIMPLE_ID_MEASURE with a non-zero
		/// PrismID while the instrument reports no ID lock. On failure during a real measurement,
		/// it stops, clears and warns; during pre-measure the reading is simply skipped. Each
		/// passing check clears the abort flag.
		/// </summary>
		private bool IsTargetIdLocked()
		{
			if (TSControl != null && TargetSetTool.TargetTypeToMeasureTarget(TargetSetData.TargetType) == MeasureTarget.Prism && TSControl.PrismType == TSControl.TPrismType.IM_SIMPLE_ID_MEASURE && TargetSetData.PrismID != 0 && !TSControl.IsTargetIdLocked)
			{
				m_MsrAbortFlag = true;
				if (!IsPreMeasureing)
				{
					TSControl.MeasureStopDist();
					ClearMsrData(true);
					MesBox.ShowWarning(Properties.Resources.CommonMessage_StopMeasureByIDerror);
				}
				return false;
			}
			m_MsrAbortFlag = false;
			return true;
		}

		/// <summary>
		/// Updates only the angles of TSRawData and redraws, leaving distances as they are; errors
		/// are shown rather than thrown.
		/// </summary>
		public virtual void OnAngleChanged()
		{
			try
			{
				if (TSControl != null)
				{
					TSRawData.SetAngle(TSControl.MeasureAngleData.HA, TSControl.MeasureAngleData.VA);
					CreateViewString(TSRawData);
					SetDataString();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Hook for derived views, called with TSRawData after each accepted reading or manual
		/// entry; it is empty here.
		/// </summary>
		protected virtual void OnMeasureDataReceived(TSRawData tsRawData)
		{
		}

		/// <summary>
		/// Hook called once with TSRawDataMeasured when an averaged run completes; it is empty
		/// here.
		/// </summary>
		protected virtual void OnMeasureCompleted(TSRawData tsRawData)
		{
		}

		/// <summary>
		/// Manual input is copied into both records and then stamped with environment, target and
		/// horizontal distance data. MeasureOK and the data hook fire only when a slope distance
		/// was given, while the display refreshes in all cases.
		/// </summary>
		public virtual void OnManualMeasureCompleted(TSRawData tsRawData)
		{
			try
			{
				TSRawData.Copy(tsRawData);
				SetupTSRawDataOther(TSRawData);
				TSRawDataMeasured.Copy(tsRawData);
				SetupTSRawDataOther(TSRawDataMeasured);
				if (tsRawData.SlopeDistance != Distance.DataEmpty)
				{
					MeasureOK = true;
					OnMeasureDataReceived(TSRawData);
				}
				CreateViewString(TSRawData);
				SetDataString();
				ChangeIconSD();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public virtual TSRawData CalcRawDataForDebug()
		{
			return CalcRawDataForDebugMain(Station, base.TargetCoodForDebug, HeightTarget.Item);
		}

		/// <summary>
		/// Computes debug raw data from the instrument position to the debug coordinate; if either
		/// lacks a 2D position or the station is null, it returns an emptied record.
		/// </summary>
		private static TSRawData CalcRawDataForDebugMain(Station station, Coordinate debugCoord, Distance heightTarget)
		{
			if (station != null && station.InstrumentCoordinate.IsExist2D() && debugCoord.IsExist2D())
			{
				return TSRawData.CalcTSRawData(station.InstrumentCoordinate, station.InstrumentHeight, debugCoord, heightTarget, bs: false);
			}
			TSRawData tSRawData = new TSRawData();
			tSRawData.Empty();
			return tSRawData;
		}

		/// <summary>
		/// Updates the displayed height and prism constant and copies the settings into
		/// TargetSetData; in data recorder mode they are also pushed to the instrument.
		/// </summary>
		public virtual void OnMsrSettingsChanged(TargetSetData data)
		{
			try
			{
				HeightTarget.Item = data.HeightTarget;
				PrismConst.Item = data.PrismConst;
				TargetSetData.Copy(data);
				if (TSControl.IsDataRecorderMode)
				{
					SetSynchronize(mode: true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Writes average count, prism constant and target type to TSControl and then asks it to
		/// synchronize, with SynchronizeQuestion answering its prompts.
		/// </summary>
		internal bool SetSynchronize(bool mode)
		{
			if (TSControl == null)
			{
				return false;
			}
			TargetSetData current = TargetSetData;
			TSControl.AverageCount = current.AverageCount;
			TSControl.PrismConst = current.PrismConst;
			TSControl.TargetType = TargetSetTool.TargetTypeToMsrTarget(current.TargetType);
			TSControl.DoYouSetValuesInTS = SynchronizeQuestion;
			return TSControl.SynchronizeSettings(initInstrument: false, mode);
		}

		/// <summary>
		/// Answers yes to every prompt, whatever the data.
		/// </summary>
		private bool SynchronizeQuestion(Communications.TSControlDR.DoYouSetData data)
		{
			return true;
		}

		/// <summary>
		/// Queues an angle turn and clears the coordinate flag so that TurnToMain uses these
		/// angles.
		/// </summary>
		public void TurnToAngle(Angle ha, Angle va)
		{
			m_TurnToAngleHA = ha;
			m_TurnToAngleVA = va;
			m_TurnToCoordFlag = false;
			TurnToFlag = true;
		}

		/// <summary>
		/// Runs only when connected with a turn queued, and clears the queue before trying, so a
		/// failed turn is not retried by itself. In data recorder mode it turns only for stakeout,
		/// pausing angle updates and restoring them afterwards; otherwise it needs motor drive.
		/// After a successful coordinate turn with autofocus available and enabled, focus is set to
		/// the slope distance from the instrument to the target.
		/// </summary>
		private void TurnTo()
		{
			if (TSControl == null || TSControl.ConnectionState != TSControl.TConnectionState.Connected || !TurnToFlag)
			{
				return;
			}
			bool flag = false;
			TurnToFlag = false;
			if (TSControl.IsDataRecorderMode)
			{
				if (TSControl.IsTurnToStakeout)
				{
					bool angleUpdateEnabled = TSControl.AngleUpdateEnabled;
					TSControl.AngleUpdateEnabled = false;
					flag = TurnToMain();
					TSControl.AngleUpdateEnabled = angleUpdateEnabled;
				}
			}
			else if (TSControl.InstInformation.MotorDrive)
			{
				flag = TurnToMain();
			}
			if (flag && m_TurnToCoordFlag && AppPackageTool.CheckPackageAutoFocus() && TSControl.AutoFocusEnable)
			{
				TSControl.FocusPositionControl = (double)Station.InstrumentCoordinate.CalcSlopeDistance(TurnToCoord);
			}
		}

		/// <summary>
		/// Refuses while locked on a prism and first gives the instrument the view's Station. A
		/// coordinate turn uses the target height read fresh through TargetSetReg, not the view's
		/// TargetSetData. A failed turn shows a warning.
		/// </summary>
		private bool TurnToMain()
		{
			if (TSControl == null || TSControl.ConnectionState != TSControl.TConnectionState.Connected || Station == null)
			{
				return false;
			}
			if (TSControl.IsLockedOnPrismTarget())
			{
				return false;
			}
			bool flag = false;
			if (TSControl.Station == null)
			{
				TSControl.Station = new Station(Station);
			}
			else
			{
				TSControl.Station.Copy(Station);
			}
			if (m_TurnToCoordFlag)
			{
				TargetSetData targetSetData = TargetSetReg.ReadCurrent();
				flag = TSControl.TurnTo(DataCenter.CurrentStation, TurnToCoord, targetSetData.HeightTarget);
			}
			else
			{
				flag = TSControl.TurnTo(m_TurnToAngleHA, m_TurnToAngleVA);
			}
			if (!flag)
			{
				MesBox.ShowWarning(Properties.Resources.CommonMessage_FailedRotate);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any exception from TurnTo is discarded, and the finish event is raised with a null
		/// sender in every case.
		/// </summary>
		public void StakeoutTrunTo()
		{
			try
			{
				TurnTo();
			}
			catch
			{
			}
			finally
			{
				if (OnTrunToFinsh != null)
				{
					OnTrunToFinsh(null, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Acts only while pre-measuring: it stops and clears only if distance measurement is
		/// running, and always resets both flags.
		/// </summary>
		public void PreMeasureEnd()
		{
			if (TSControl != null && IsPreMeasureing)
			{
				if (TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.ON)
				{
					TSControl.MeasureStopDist();
					ClearMsrData(true);
				}
				IsPreMeasureing = false;
				MeasureOK = false;
			}
		}

		/// <summary>
		/// Same steps as PreMeasureEnd, but awaits the instrument's stop before clearing.
		/// </summary>
		public async Task PreMeasureSyncEnd()
		{
			if (TSControl != null && IsPreMeasureing)
			{
				if (TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.ON)
				{
					await TSControl.MeasureStopSyncDist();
					ClearMsrData(true);
				}
				IsPreMeasureing = false;
				MeasureOK = false;
			}
		}

		/// <summary>
		/// While idle, starts tracking for prism targets and otherwise clears the pre-measure flag;
		/// while measuring with a direct reflection target, it ends pre-measure.
		/// </summary>
		public void PreMeasureSetup()
		{
			if (TSControl != null && PreMeasureEnabled)
			{
				if (TSControl.MeasureDistStatus.Measuring == TSControl.MeasuringType.OFF)
				{
					if (TargetSetTool.TargetTypeToMeasureTarget(TargetSetData.TargetType) == MeasureTarget.Prism)
					{
						PreMsrSetupMain();
					}
					else
					{
						IsPreMeasureing = false;
					}
				}
				else if (TargetSetTool.TargetTypeToMeasureTarget(TargetSetData.TargetType) == MeasureTarget.DirectReflection)
				{
					PreMeasureEnd();
				}
			}
		}

		/// <summary>
		/// The flag is set before tracking starts so that the StartTrackingMsr handler sees
		/// pre-measure, and it is reset if the start fails. Thread.Sleep blocks the calling thread
		/// for one second between the target change and the start.
		/// </summary>
		private void PreMsrSetupMain()
		{
			if (TSControl != null && TSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				ClearMsrData(mode: true);
				TSControl.TargetType = TSControl.MsrTarget.TARGET_PR;
				Thread.Sleep(1000);
				IsPreMeasureing = true;
				if (!TSControl.MeasureStartDistTrack(mode: false))
				{
					IsPreMeasureing = false;
				}
			}
		}

		/// <summary>
		/// Toggles the instrument's angle update when connected, then stores the instrument's
		/// resulting value in both the property and the saved settings.
		/// </summary>
		public void AngleUpdate()
		{
			if (TSControl != null && TSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				TSControl.AngleUpdateEnabled = !TSControl.AngleUpdateEnabled;
			}
			BaseMeasurePrmIO baseMeasurePrmIO = new BaseMeasurePrmIO();
			baseMeasurePrmIO.Read();
			baseMeasurePrmIO.AngleUpdateEnabled = (AngleUpdateEnabled = TSControl.AngleUpdateEnabled);
			baseMeasurePrmIO.Write();
		}

		/// <summary>
		/// Target height is shown only for 3D; a null record returns false and changes nothing.
		/// </summary>
		protected bool UpdateMeasureData(Dimention dimention, TSRawData tsRawData)
		{
			if (tsRawData != null)
			{
				HeightTarget.Visible = dimention == Dimention.Dimention_3D;
				return true;
			}
			return false;
		}

		/// <summary>
		/// In Debug comm mode, both angles must be present; otherwise an error is shown and false
		/// is returned.
		/// </summary>
		public bool CheckAngleDataWhenDebug()
		{
			if (DebugPrmIO.CommWay == DebugWay.Debug && (TSRawData.HorizontalAngle == Angle.DataEmpty || TSRawData.VerticalAngle == Angle.DataEmpty))
			{
				MesBox.ShowError(Properties.Resources.CommonMessage_InputAngleData);
				return false;
			}
			return true;
		}
	}
}
