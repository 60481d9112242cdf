/*
 * Builds the unit settings tab, offering a choice of distance, angle, temperature and pressure
 * units, and moves those choices to and from the shared ConstantData settings. The constructor
 * creates four select controls, each filled with unit enum values paired with resource labels, and
 * adds them to ViewList in that order. OnInitialzeView copies the current ConstantData units into
 * the controls' selections. DoWork copies the selections back by casting each selected Data to its
 * unit enum. ConstantData is the state both methods share: a selection only reaches it when DoWork
 * runs.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Derives from BaseView, which supplies ViewList, ViewTitle, LayoutType and the
    /// OnInitialzeView method overridden here.
    /// </summary>
    public class InitSettUnitView : BaseView
    {
        #region ----- コンストラクタ -----

        #region --- InitSettUnitView
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InitSettUnitView()
        {
            Initialize();
        }
        #endregion

        #region --- Initialize
        /// <summary>
        /// 初期設定処理
        /// </summary>
        private void Initialize()
        {
            // ViewList is replaced with a new list in Initialize, so it holds exactly the four
            // controls added below.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;
            
            // 距離
            ViewDistance = new ViewObject();
            // Each control is a Select with one SelectItemData per unit, where the enum value is
            // the item's data and the resource string is its label. Distance offers Meter, UFeet
            // and IFeet in that order.
            ViewDistance.ViewControlType = ViewControlType.Select;
            ViewDistance.StackList.Add(new SelectItemData(DistanceUnit.Meter, Resources.UtilityInitSettUnit_DistanceMeter));
            ViewDistance.StackList.Add(new SelectItemData(DistanceUnit.UFeet, Resources.UtilityInitSettUnit_DistanceUFeet));
            ViewDistance.StackList.Add(new SelectItemData(DistanceUnit.IFeet, Resources.UtilityInitSettUnit_DistanceIFeet));
            ViewDistance.TextMain = Resources.UtilityInitSettUnit_Distance;
            ViewDistance.IsGoneIcon = true;
            ViewList.Add(ViewDistance);

            // 角度
            ViewAngle = new ViewObject();
            ViewAngle.ViewControlType = ViewControlType.Select;
            ViewAngle.StackList.Add(new SelectItemData(AngleUnit.DMS, Resources.UtilityInitSettUnit_AngleDMS));
            ViewAngle.StackList.Add(new SelectItemData(AngleUnit.Gon, Resources.UtilityInitSettUnit_AngleGon));
            ViewAngle.StackList.Add(new SelectItemData(AngleUnit.Mil, Resources.UtilityInitSettUnit_AngleMil));
            ViewAngle.TextMain = Resources.UtilityInitSettUnit_Angle;
            ViewAngle.IsGoneIcon = true;
            ViewList.Add(ViewAngle);

            // 温度
            ViewTemperature = new ViewObject();
            ViewTemperature.ViewControlType = ViewControlType.Select;
            ViewTemperature.StackList.Add(new SelectItemData(TemperatureUnit.Celsius, Resources.UtilityInitSettUnit_TemperatureCelsius));
            ViewTemperature.StackList.Add(new SelectItemData(TemperatureUnit.Fahrenheit, Resources.UtilityInitSettUnit_TemperatureFahrenheit));
            ViewTemperature.TextMain = Resources.UtilityInitSettUnit_Temperature;
            ViewTemperature.IsGoneIcon = true;
            ViewList.Add(ViewTemperature);

            // 気圧
            ViewPressure = new ViewObject();
            ViewPressure.ViewControlType = ViewControlType.Select;
            ViewPressure.StackList.Add(new SelectItemData(PressureUnit.HechtPascal, Resources.UtilityInitSettUnit_PressureHechtPascal));
            ViewPressure.StackList.Add(new SelectItemData(PressureUnit.InchHg, Resources.UtilityInitSettUnit_PressureInchHg));
            ViewPressure.StackList.Add(new SelectItemData(PressureUnit.MillimeterHg, Resources.UtilityInitSettUnit_PressureMillimeterHg));
            ViewPressure.TextMain = Resources.UtilityInitSettUnit_Pressure;
            ViewPressure.IsGoneIcon = true;
            ViewList.Add(ViewPressure);
        }
        #endregion

        #endregion

        #region ----- プロパティ -----

        #region --- ViewDistance
        /// <summary>
        /// 距離
        /// </summary>
        public ViewObject ViewDistance
        {
            // Set once in Initialize and never replaced, so OnInitialzeView and DoWork always work
            // on the same control instances that ViewList holds.
            get;
            private set;
        }
        #endregion

        #region --- ViewAngle
        /// <summary>
        /// 角度
        /// </summary>
        public ViewObject ViewAngle
        {
            get;
            private set;
        }
        #endregion

        #region --- ViewTemperature
        /// <summary>
        /// 温度
        /// </summary>
        public ViewObject ViewTemperature
        {
            get;
            private set;
        }
        #endregion

        #region --- ViewPressure
        /// <summary>
        /// 気圧
        /// </summary>
        public ViewObject ViewPressure
        {
            get;
            private set;
        }
        #endregion

        #region --- TabName
        /// <summary>
        /// Static, so the tab label can be read without constructing the view; it comes from the
        /// resource string UtilityInitSettTab_Unit.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Unit; }
        }

        #endregion

        #endregion

        #region ----- メソッド -----

        #region --- OnInitialzeView
        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // 距離
            ViewDistance.SelectItemData.Data = ConstantData.DistanceUnit;

            // 角度
            ViewAngle.SelectItemData.Data = ConstantData.AngleUnit;

            // 温度
            ViewTemperature.SelectItemData.Data = ConstantData.TemperatureUnit;

            // 気圧
            ViewPressure.SelectItemData.Data = ConstantData.PressureUnit;
        }
        #endregion

        #region --- DoWork
        /// <summary>
        /// Expects each SelectItemData.Data to hold a value of the unit enum its control was built
        /// with, as OnInitialzeView sets it, and the casts depend on that. The four writes are
        /// separate, so each ConstantData unit changes only through its own control.
        /// </summary>
        public void DoWork()
        {
            ConstantData.DistanceUnit = (DistanceUnit)ViewDistance.SelectItemData.Data;
            ConstantData.AngleUnit = (AngleUnit)ViewAngle.SelectItemData.Data;
            ConstantData.TemperatureUnit = (TemperatureUnit)ViewTemperature.SelectItemData.Data;
            ConstantData.PressureUnit = (PressureUnit)ViewPressure.SelectItemData.Data;
        }
        #endregion

        #endregion
    }
}
