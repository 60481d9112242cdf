/*
 * Collects the inverse-calculation input: an angle method (HA or dHA) and two or three survey
 * coordinates. It persists the chosen method through CogoAngleDistancePrmIO and the coordinates
 * through per-point stacks. DoWork reads the controls into the shared CogoAngleDistanceLogic,
 * validates them, saves the stacks and runs the BasicCalc2D calculation. The results are stored
 * back into that same logic object, which the result view later reads. SetEvent has to be called
 * to label the controls and follow selection changes, and UnSetEvent detaches the handler again.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>逆計算画面 角度選択の座標</summary>
    public class CogoAngleDistanceAngleView : BaseReferencePositionView
    {
        #region Private Properties

        private CogoAngleDistanceLogic Data { get; set; }

        #endregion Private Properties

        #region Constructors

        public CogoAngleDistanceAngleView(CogoAngleDistanceLogic data)
        {
            Data = data;
            // The constructor reads data.DataCenter straight away, so data must not be null.
            Initialize(data.DataCenter);
        }

        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();  // Nullで初期化しているので作成

            this.ViewTitle = AppResources.MainMenu_Cogo_AngDist;
            this.LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;
            // 角度計算方法
            this.ViewAngleWay = new View_AngleWay();
            this.ViewAngleWay.TextMain = AppResources.CogoAngDist_WayCalcAngle;
            this.ViewList.Add(this.ViewAngleWay);
            // 座標P1
            this.ViewCoordP1 = new ViewSurveyCoordinate(dataCenter);
            // Each coordinate uses its own stack path, so P1, P2 and P3 keep separate input
            // histories.
            this.ViewCoordP1.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP1");
            this.ViewList.Add(this.ViewCoordP1);
            // 座標P2
            this.ViewCoordP2 = new ViewSurveyCoordinate(dataCenter);
            this.ViewCoordP2.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP2");
            this.ViewList.Add(this.ViewCoordP2);
            // 座標P3
            this.ViewCoordP3 = new ViewSurveyCoordinate(dataCenter);
            // P3 gets its label only here, while the P1 and P2 labels depend on the method and are
            // set in angleWay_CreateControl.
            this.ViewCoordP3.TextMain = string.Format(AppResources.CogoAngDist_CoordPX, 3);
            this.ViewCoordP3.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP3");
            this.ViewList.Add(this.ViewCoordP3);
        }

        #endregion Constructors

        #region Properties

        /// <summary>角度計算方法</summary>
        public View_AngleWay ViewAngleWay { get; private set; }
        /// <summary>座標P1</summary>
        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }
        /// <summary>座標P2</summary>
        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }
        /// <summary>座標P3</summary>
        public ViewSurveyCoordinate ViewCoordP3 { get; private set; }

        #endregion Properties

        // 画面固有イベントの追加
        #region Set UnSet Method

        public void SetEvent()
        {
            if (ViewAngleWay != null)
            {
                // Building the labels before subscribing makes the P3 visibility and the captions
                // match the method restored in OnInitialzeView.
                angleWay_CreateControl();   // Select内容に基づいて作成
                this.ViewAngleWay.SelectedChanged += new EventHandler(angleWay_SelectedChanged);
            }
        }

        public void UnSetEvent()
        {
            if (ViewAngleWay != null)
            {
                // A new delegate instance can remove the earlier handler because delegate equality
                // compares the target and the method.
                this.ViewAngleWay.SelectedChanged -= new EventHandler(angleWay_SelectedChanged);
            }
        }

        #endregion Set UnSet Method

        #region Event Method

        /// <summary>角度計算方法 変更イベントハンドラー</summary>
        private void angleWay_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // Catching here shows an unexpected-error message instead of letting the exception
                // escape from the control's event.
                angleWay_CreateControl();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary> 角度計算方法に基づく個別画面の作成 </summary>
        private void angleWay_CreateControl()
        {
            // When no AngleWay is selected, Item returns (AngleWay)(-1), no case matches, and the
            // labels and visibility stay as they were.
            switch (ViewAngleWay.Item)
            {
                case AngleWay.HA:
                    this.ViewCoordP1.TextMain = string.Format(AppResources.CogoInterSection_Start_PX, 1);
                    this.ViewCoordP2.TextMain = string.Format(AppResources.CogoInterSection_End_PX, 2);
                    // In HA mode only P1 and P2 are needed, so P3 is hidden.
                    this.ViewCoordP3.Visible = false;
                    break;
                case AngleWay.dHA:
                    this.ViewCoordP1.TextMain = string.Format(AppResources.CogoInterSection_Vertex_Coord_X, 1);
                    this.ViewCoordP2.TextMain = string.Format(AppResources.CogoAngDist_CoordPX, 2);
                    this.ViewCoordP3.Visible = true;
                    break;
            }
        }

        #endregion Event Method

        #region ReadData WriteData

        public bool DoWork()
        {
            CogoAngleDistanceLogic data = this.Data;
            GetViewData(ref data);      // 逆計算画面上のデータ取得

            if (CheckInputData(data))
            {   // 入力値のチェック
                // The stacks are saved only after validation passes but before calculating, so the
                // inputs are kept even if the calculation fails.
                this.ViewCoordP1.WriteStack();
                this.ViewCoordP2.WriteStack();
                // P3 is written to its stack in HA mode as well, even though it is hidden.
                this.ViewCoordP3.WriteStack();
                
                // Only Status.General counts as success; any other status shows the
                // calculation-failed warning and returns false.
                if (CalcAngle(ref data) == BasicCalc2D.Status.General)  // 角度・距離計算
                {
                    return true;
                }
                else
                {
                    MesBox.ShowWarning(AppResources.CommonMessage_CalculationFailed);
                    return false;
                }
            }

            return false;
        }

        /// <summary>逆計算画面上のデータ取得</summary>
        private void GetViewData(ref CogoAngleDistanceLogic data)
        {
            CogoAngleDistancePrmIO prmIO = new CogoAngleDistancePrmIO();
            // The stored parameters are read first so that writing them back changes only AngleWay
            // and keeps the other stored values.
            prmIO.Read();

            if (data != null)
            {
                // The method is copied from the control into the logic object and the parameter
                // set in one chained assignment.
                prmIO.AngleWay = data.AngleWay = ViewAngleWay.Item;
                data.CoordP1.Copy(ViewCoordP1.Item);
                data.CoordP2.Copy(ViewCoordP2.Item);
                // In HA mode CoordP3 is left as it was, so it keeps its previous value.
                if (this.ViewAngleWay.Item == AngleWay.dHA)
                {
                    data.CoordP3.Copy(this.ViewCoordP3.Item);
                }

                prmIO.Write();
            }
        }

        /// <summary> 入力値のチェック </summary>
        private static bool CheckInputData(CogoAngleDistanceLogic data)
        {
            if (data != null)
            {
                // Validation stops at the first failing check, in this order: each point selected,
                // then each pair distinct.
                if(!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                {
                    return false;
                }
                if(!ReferencePotionTool.CheckSelectCoord(data.CoordP2))
                {
                    return false;
                }
                // P3 must be selected only for dHA.
                if(data.AngleWay == AngleWay.dHA && !ReferencePotionTool.CheckSelectCoord(data.CoordP3))
                {
                    return false;
                }

                // P1 and P2 must differ in every mode; dHA also requires P3 to differ from both,
                // so that all three points are pairwise distinct.
                if(!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2))
                {
                    return false;
                }
                if(data.AngleWay == AngleWay.dHA)
                {
                    if(!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP3))
                    {
                        return false;
                    }
                    if(!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP2, data.CoordP3))
                    {
                        return false;
                    }
                }
                
                return true;
            }
            return false;
        }

        /// <summary>角度計算</summary>
        private static BasicCalc2D.Status CalcAngle(ref CogoAngleDistanceLogic data)
        {
            // The status starts at General, so an AngleWay matching neither case returns success
            // without computing anything.
            BasicCalc2D.Status status = BasicCalc2D.Status.General;

            if (data != null)
            {
                switch (data.AngleWay)
                {
                    case AngleWay.HA:
                        {
                            // This instance is replaced by the out parameter of CalcRdmMain.
                            RdmResult angleDistResult = new RdmResult();
                            // 座標P1(sp1)と座標P2(sp2)から距離・角度を算出
                            status = BasicCalc2D.CalcRdmMain(data.CoordP1.Coordinate, data.CoordP2.Coordinate, out angleDistResult);
                            // The horizontal angle is passed through TurnHAngle before it is
                            // stored, so the result view displays and logs the adjusted value.
                            angleDistResult.rHa = BasicCalc2D.TurnHAngle(angleDistResult.rHa);
                            // 角度・距離計算結果
                            data.AngleDistResult_Ha = angleDistResult;
                        }
                        break;

                    case AngleWay.dHA:
                        {
                            Distance dstP1ToP2;
                            Distance dstP1ToP3;
                            Angle Angle;
                            // P1 is labelled as the vertex in dHA mode; the call returns the angle
                            // at P1 between P2 and P3, together with the distances from P1 to
                            // each.
                            status = BasicCalc2D.GetAngleDistFromCoord(data.CoordP1.Coordinate, data.CoordP2.Coordinate, data.CoordP3.Coordinate, out Angle, out dstP1ToP2, out dstP1ToP3);
                            // 角度・距離計算結果
                            data.AngleDistResult_dHa.dHa = Angle.Normalization();
                            data.AngleDistResult_dHa.HdP1ToP2 = dstP1ToP2;
                            data.AngleDistResult_dHa.HdP1ToP3 = dstP1ToP3;
                        }
                        break;
                }
            }

            return status;
        }

        public override void OnInitialzeView()
        {
            CogoAngleDistancePrmIO prmIO = new CogoAngleDistancePrmIO();
            prmIO.Read();

            if (Data != null)
            {
                // The method saved in the parameter file overrides the one held in the logic
                // object and is pushed into both it and the control.
                ViewAngleWay.Item = Data.AngleWay = prmIO.AngleWay;
                // Only non-empty coordinates are loaded, so empty ones leave the controls' current
                // items in place.
                if(!Data.CoordP1.IsEmpty())
                {
                    ViewCoordP1.Item = Data.CoordP1;
                }
                if(!Data.CoordP2.IsEmpty())
                {
                    ViewCoordP2.Item = Data.CoordP2;
                }
                if(!Data.CoordP3.IsEmpty())
                {
                    ViewCoordP3.Item = Data.CoordP3;
                }
            }
        }

        /// <summary>
        /// This performs the same read-and-persist step as DoWork but without validation or
        /// calculation.
        /// </summary>
        public override void OnGetViewData()
        {
            CogoAngleDistanceLogic data = this.Data;
            GetViewData(ref data);      // 逆計算画面上のデータ取得
        }

        #endregion ReadData WriteData

        /// <summary>角度計算方法</summary>
        public class View_AngleWay : ViewObject
        {
            public View_AngleWay()
            {
                // A Select control is offered with exactly two entries, HA and dHA, each labelled
                // by the private ToString.
                ViewControlType = ViewControlType.Select;

                StackList.Add(new SelectItemData(AngleWay.HA, ToString(AngleWay.HA)));
                StackList.Add(new SelectItemData(AngleWay.dHA, ToString(AngleWay.dHA)));
            }

            public AngleWay Item
            {
                get
                {
                    // The type check guards the cast; when the selected data is not an AngleWay,
                    // the getter returns -1 cast to AngleWay.
                    if(this.SelectItemData.Data.GetType() == typeof(AngleWay))
                    {
                        return (AngleWay)this.SelectItemData.Data;
                    }
                    return (AngleWay)(-1);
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
                    // The cast goes through object because a generic T cannot be converted
                    // directly to the enum.
                    AngleWay data = (AngleWay)(object)item;
                    SelectItemData selectData = new SelectItemData(item, ToString(data));
                    StackList.Add(selectData);
                }
            }

            public override string ToString()
            {
                // Returns the display text of the current selection.
                return this.SelectItemData.Text;
            }

            private static string ToString(AngleWay type)
            {
                switch (type)
                {
                    case AngleWay.HA:       return AppResources.CommonAngle_BS;
                    case AngleWay.dHA:      return AppResources.CommonAngle_dHA;
                    // Any other value gets an empty label.
                    default:                return string.Empty;
                }
            }
        }
    }
}
