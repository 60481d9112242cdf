/*
 * Holds the GNSS stakeout display state: the bearing, the distance and coordinate-difference
 * texts, a set of compass handlers, and a zoom level that sets the scale labels and the offset of
 * the guide image. The zoom level is picked from HorizontalDistance by CalcGraphicOffset, but can
 * be stepped by hand with SetScaleLangePlus and SetScaleLangeMinus. Setting CompassService clears
 * the handlers, so SetCompassChanged must be called again after each new service is assigned.
 */
using Android.Hardware;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using static ObveDex.Mobile.App.MeasureDataTool;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 各出来形の画面のうち、GNSSの方石出しの表示部分
    /// FormGNSSBaseと連動
    /// </summary>
    public class BaseStakeoutDataObjectGNSS
    {
        /// <summary>
        /// The field initializer for CompassChangedList runs before this body, so the list already
        /// exists when CompassService is set to null below. With no service yet, that Clear call
        /// does nothing. Scale1 and Scale2 stay null until the first level change.
        /// </summary>
        public BaseStakeoutDataObjectGNSS()
        {
            StakeoutAngle = Angle.DataEmpty;
            HorizontalDistanceStr = string.Empty;
            HorizontalDistance = Distance.DataEmpty;
            IsNorth = false;
            DiffCoordNTitle = string.Empty;
            DiffCoordETitle = string.Empty;
            DiffCoordZTitle = string.Empty;
            DiffCoordNStr = string.Empty;
            DiffCoordEStr = string.Empty;
            DiffCoordZStr = string.Empty;
            ScaleLangeTemp = ScaleLange.Over;
            ScaleLangeCurrent = ScaleLange.Over;
            GraphicOffset = new Point(0, 0);
            CompassService = null;
        }

        /// <summary>
        /// Records every handler attached through SetCompassChanged, so the same delegate is not
        /// added to the service twice.
        /// </summary>
        private List<EventHandler> CompassChangedList = new List<EventHandler>();
        /// <summary>
        /// Does nothing while CompassService is null. The handler is not remembered in that case,
        /// so a service assigned later will not receive it.
        /// </summary>
        public void SetCompassChanged(EventHandler compassChanged)
        {
            if (CompassService != null && CompassChangedList != null)
            {
                if (compassChanged != null)
                {
                    // Find returns null when no stored delegate equals the new one, and only then
                    // is it attached. A repeated call with an equal handler is ignored.
                    if (CompassChangedList.Find(input =>
                    {
                        return input == compassChanged;
                    }) == null)
                    {
                        CompassService.CompassChanged += compassChanged;
                        CompassChangedList.Add(compassChanged);
                    }
                }
            }
        }

        public void Clear()
        {
            if (CompassService != null && CompassChangedList != null)
            {
                CompassChangedList.Clear();
                // Assigning null removes the whole delegate chain, including any handlers attached
                // to this service outside SetCompassChanged.
                CompassService.CompassChanged = null;
            }
        }

        private CompassService m_CompassService;
        public CompassService CompassService
        {
            get { return m_CompassService; }
            // Clear runs against the old service before the swap, so its handlers are dropped and
            // the new service starts with an empty list.
            set
            {
                this.Clear();
                m_CompassService = value;
            }
        }

        public MeasureViewItemsType MeasureViewItem { get; set; }
        public bool IsNorth { get; set; }
        public Angle StakeoutAngle { get; set; }
        public string HorizontalDistanceStr { get; set; }
        public Distance HorizontalDistance { get; set; }
        public string DiffCoordNTitle { get; set; }
        public string DiffCoordETitle { get; set; }
        public string DiffCoordZTitle { get; set; }
        public string DiffCoordNStr { get; set; }
        public string DiffCoordEStr { get; set; }
        public string DiffCoordZStr { get; set; }
        public Distance DiffCoordN { get; set; }
        public Distance DiffCoordE { get; set; }
        public string Scale1 { get; set; }
        public string Scale2 { get; set; }

        /// <summary>
        /// ScaleLangeTemp holds the last level computed from the distance. ScaleLangeCurrent holds
        /// the level in effect, which may differ after a manual step.
        /// </summary>
        private ScaleLange ScaleLangeTemp { get; set; }
        private ScaleLange ScaleLangeCurrent { get; set; }
        private enum ScaleLange
        {
            Level0,
            Level1,
            Level2,
            Level3,
            Over
        }

        /// <summary>
        /// L-を押した時
        /// </summary>
        public bool SetScaleLangeMinus()
        {
            // Works only within Level1 to Level3. At Level0 or Over it returns false and nothing
            // changes.
            if (ScaleLange.Level0 < ScaleLangeCurrent &&
                ScaleLangeCurrent <= ScaleLange.Level3)
            {
                ScaleLange temp = ScaleLangeCurrent - 1;
                ScaleLangeCurrent = temp;
                this.SetScaleLange(temp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// L+を押した時
        /// </summary>
        public bool SetScaleLangePlus()
        {
            // Works only within Level0 to Level2. At Level3 or Over it returns false, so manual
            // zoom cannot leave Over.
            if (ScaleLange.Level0 <= ScaleLangeCurrent &&
                ScaleLangeCurrent < ScaleLange.Level3)
            {
                ScaleLange temp = ScaleLangeCurrent + 1;
                ScaleLangeCurrent = temp;
                this.SetScaleLange(temp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// GNSS測量方式用
        /// ポイントに対する専用ガイドの画像のオフセット量
        /// </summary>
        public Point GraphicOffset { get; set; }

        /// <summary>
        /// Returns false and leaves offset untouched when the range for the current level is zero.
        /// Otherwise it rotates the N/E difference by the compass angle plus any TransCoord
        /// rotation, and scales it so that half of centerHeight equals the level's range.
        /// </summary>
        public bool CalcGraphicOffset(
            double rotateCompass,
            float centerHeight,
            ref Point offset)
        {
            var tempScale = CalcScaleLange(this);
            // The computed level is applied only when it differs from the last one computed. A
            // manual L+/L- choice therefore holds until the distance moves into another band.
            if (tempScale != ScaleLangeTemp)
            {
                SetScaleLange(tempScale);
                ScaleLangeTemp = tempScale;
            }
            double centerGraphicRange = 0;
            switch (ScaleLangeCurrent)
            {
                case ScaleLange.Level0:
                    // Each range equals that level's Scale2 label (10cm, 20cm, 1m, 5m). The
                    // guide's edge at half the height matches the outer label.
                    centerGraphicRange = 0.1;
                    break;
                case ScaleLange.Level1:
                    centerGraphicRange = 0.2;
                    break;
                case ScaleLange.Level2:
                    centerGraphicRange = 1;
                    break;
                case ScaleLange.Level3:
                    centerGraphicRange = 5;
                    break;
                case ScaleLange.Over:
                    // At Over the range is the distance itself, so the target lands at the edge of
                    // the graphic whatever its distance.
                    centerGraphicRange = (double)HorizontalDistance;
                    break;
                default:
                    break;
            }
            if (centerGraphicRange != 0)
            {
                // Degrees become radians here. For example, 90 becomes π/2.
                double radian = rotateCompass / 180d * Math.PI;
                var transCoord = TransCoord.GetInstance();
                if (!double.IsNaN(transCoord.Rotation))
                {
                    radian += transCoord.Rotation;
                    //rotationまた計算した値がマイナスでも+360を行い、正値に調整する
                    radian = Angle.Normalization(radian);
                }

                // N→Y, E→X
                var diffE = DiffCoordN * Math.Cos(radian) + DiffCoordE * Math.Sin(radian);
                // Example: radian 0, DiffCoordN 0.5 and DiffCoordE 0.25 give diffE 0.5 and diffN
                // 0.25. With centerHeight 400 at Level2 (range 1), that gives IndiH 100 and indiV
                // 50, so offset becomes (100, 50).
                var diffN = DiffCoordE * Math.Cos(radian) - DiffCoordN * Math.Sin(radian);

                var IndiH = (centerHeight / 2f) * diffE / centerGraphicRange;
                var indiV = (centerHeight / 2f) * diffN / centerGraphicRange;

                // The values are cast to int for the Point.
                offset = new Point((int)IndiH, (int)indiV);

                return true;
            }
            return false;
        }

        /// <summary>
        /// The bands are half-open: [0,0.1) gives Level0, [0.1,0.2) Level1, [0.2,1) Level2 and
        /// [1,5) Level3. Negative values, 5 and above, and a distance with no value all give Over.
        /// For example, 0.15 gives Level1.
        /// </summary>
        private static ScaleLange CalcScaleLange(BaseStakeoutDataObjectGNSS data)
        {
            Distance distance = data.HorizontalDistance;
            if (distance.HasValue)
            {
                if (0 <= distance && distance < 0.1)
                {
                    return ScaleLange.Level0;
                }
                else if (0.1 <= distance && distance < 0.2)
                {
                    return ScaleLange.Level1;
                }
                else if (0.2 <= distance && distance < 1)
                {
                    return ScaleLange.Level2;
                }
                else if (1 <= distance && distance < 5)
                {
                    return ScaleLange.Level3;
                }
                else
                {
                    return ScaleLange.Over;
                }
            }
            else
            {
                return ScaleLange.Over;
            }
        }

        /// <summary>
        /// Sets the level in effect and the two scale label strings shown with the guide. Over
        /// shows "---" for both.
        /// </summary>
        private void SetScaleLange(ScaleLange input)
        {
            ScaleLangeCurrent = input;
            switch (input)
            {
                case ScaleLange.Level0:
                    Scale1 = "5cm";
                    Scale2 = "10cm";
                    break;

                case ScaleLange.Level1:
                    Scale1 = "10cm";
                    Scale2 = "20cm";
                    break;

                case ScaleLange.Level2:
                    Scale1 = "50cm";
                    Scale2 = "1m";
                    break;

                case ScaleLange.Level3:
                    Scale1 = "2.5m";
                    Scale2 = "5m";
                    break;

                case ScaleLange.Over:
                    Scale1 = "---";
                    Scale2 = "---";
                    break;

                default:
                    break;
            }
        }
    }
}
