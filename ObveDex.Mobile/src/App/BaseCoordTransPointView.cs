/*
 * Lists the known points of a coordinate transformation, runs the transformation over them and
 * saves the result. DoCalc fits a Helmert transformation on the shared TransCoord instance from
 * the checked points. For 3D data it also works out a single height shift. It writes a horizontal
 * residual (SDDiff) onto each checked point, and for 3D a height residual (HDiff) plus the shift
 * (HOffset) on the first checked point. SetItems turns those values into list rows, and rows that
 * break the limits read from TransCoordPrmIO are tinted. Delete and HConvert change the point
 * list, then recalculate and call ReinitializeListView, and DoWork checks the limits, recalculates
 * and stores the data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class BaseCoordTransPointView : BaseCoordSelectMapView
    {
        public BaseCoordTransPointView(DataCenter data) : base(data)
        {
            // Initialize runs before the other properties are set, so an override can rely on the
            // lists existing but not on TransCoordData.
            this.Initialize();
            this.TransCoordData = data.TransCoordData;
            this.ViewTitle = Properties.Resources.UtilityTransCoord_Title;
            this.LayoutType = LayoutType.Normal;
        }


        protected virtual void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();
            this.ViewListTop = new List<BaseViewObject>();
            this.ViewListTopBackColor = Color.Empty;
            this.ImageIconTool = new ImageIconTool();
        }

        protected TransCoordData TransCoordData { get; set; }

        /// <summary>
        /// Index of the item whose popup menu is open, as passed to SetIndex. PopupMenu reads it to
        /// decide whether the height option is offered.
        /// </summary>
        protected int SelectIndex { get; set; }

        protected ImageIconTool ImageIconTool { get; set; }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var listMenu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonItem_Detail, BaseCoordTransPointView.PopupMenuItem.Detail, ref listMenu);
                SelectItemData.AddMenuItem(Properties.Resources.CommonTitle_ReMeasure, BaseCoordTransPointView.PopupMenuItem.Remeasure, ref listMenu);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, BaseCoordTransPointView.PopupMenuItem.Delete, ref listMenu);
                // The height option appears only in 3D mode and from index 2 up. If the index
                // follows ViewList, SetItems puts the header at 0 and the first point at 1. The
                // first point is already the height reference.
                if (this.TransCoordData.Is3DCalc && 1 < this.SelectIndex)
                {
                    SelectItemData.AddMenuItem("高さの基準にする", BaseCoordTransPointView.PopupMenuItem.HeightConvert, ref listMenu);
                }
                return listMenu;
            }
        }


        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                return new List<SelectItemData>();
            }
        }


        public enum PopupMenuItem
        {
            Detail,
            Remeasure,
            Delete,
            HeightConvert,
            /// <summary>
            /// An alias with the same value as HeightConvert, so the two compare equal.
            /// </summary>
            HConvert = HeightConvert,
        }

        public void SetIndex(int index)
        {
            this.SelectIndex = index;
        }

        /// <summary>
        /// Returns true only when the user confirms, a point with the same CoordID is removed and
        /// ReinitializeListView succeeds. The result of DoCalc does not change the return value.
        /// </summary>
        public async Task<bool> Delete(ViewObject data)
        {
            if (data is not null && this.TransCoordData is not null)
            {
                var transCoordDataHolder = this.TransCoordData;

                if (data.SelectItemData.Data is TransCoord.KnownCoord coord)
                {
                    if (await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, coord.Kwn.PointName)))
                    {
                        if (BaseCoordTransPointView.DeleteMain(data, ref transCoordDataHolder))
                        {
                            this.DoCalc();
                            return this.ReinitializeListView();
                        }
                    }
                }
            }
            return false;
        }

        private static bool DeleteMain(ViewObject item, ref TransCoordData data)
        {
            if (data is not null && (data.CoordList is not null) && item is not null)
            {
                var traget = item.SelectItemData.Data as TransCoord.KnownCoord;
                if (traget is not null)
                {
                    // FindIndex returns -1 when no CoordID matches, and the range check then turns
                    // that into false. Only the first match is removed.
                    var index = data.CoordList.FindIndex((TransCoord.KnownCoord input) => { return (input.Kwn.CoordID == traget.Kwn.CoordID); });
                    if (0 <= index && index < data.CoordList.Count)
                    {
                        data.CoordList.RemoveAt(index);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the chosen point to the front of CoordList. DoCalc treats the first checked point
        /// as the height reference, so that point gets HOffset and its missing Z is set to 0. The
        /// order of the other points is kept.
        /// </summary>
        public bool HConvert(ViewObject data)
        {
            if (data is not null && this.TransCoordData is not null)
            {
                var traget = data.SelectItemData.Data as TransCoord.KnownCoord;
                if (traget is not null)
                {
                    var index = this.TransCoordData.CoordList.FindIndex((TransCoord.KnownCoord input) => { return (input.Kwn.CoordID == traget.Kwn.CoordID); });
                    if (0 <= index && index < this.TransCoordData.CoordList.Count)
                    {
                        this.TransCoordData.CoordList.RemoveAt(index);
                        this.TransCoordData.CoordList.Insert(0, traget);
                        this.DoCalc();
                        return this.ReinitializeListView();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The base version only returns true. Its result becomes the return value of Delete and
        /// HConvert, so an override that rebuilds the list decides whether they report success.
        /// </summary>
        public virtual bool ReinitializeListView()
        {
            return true;
        }

        public bool IsCalc
        {
            get
            {
                if (this.TransCoordData is not null)
                {
                    // Needs at least three points that are both checked and used for XYH
                    // conversion. For example, five points with two such points give false.
                    return this.TransCoordData.CoordList.Count((TransCoord.KnownCoord x) => x.Checked && x.Use == TransCoord.ConverType.XYHConvert) >= 3;
                }
                return false;
            }
        }

        public bool DoCalc()
        {
            // Clearing first resets every residual to NaN, so an early return leaves no old values
            // for SetItems to show.
            ClearInfo();
            if (!IsCalc)
            {
                // Too few usable points also clears IsSettingDone, so the stored setting is marked
                // as not done.
                this.TransCoordData.IsSettingDone = false;
                return false;
            }
            if (this.TransCoordData is null)
            {
                return false;
            }
            var calc = TransCoord.GetInstance();
            var data = this.TransCoordData.CoordList;
            if (!calc.CheckParameter(1, data))
            {
                MesBox.ShowWarning(Properties.Resources.UtilityTransCoord_ErrorMes);
                return false;
            }
            if (this.TransCoordData.Is3DCalc)
            {
                var firstPoint = data.Where(x => x.Checked).FirstOrDefault();
                if (firstPoint is not null)
                {
                    // A reference point with no height gets Z = 0 and keeps N and E. This changes
                    // the stored known coordinate.
                    if (firstPoint.Kwn.Coordinate.Z == Distance.DataEmpty)
                    {
                        var retCoord = new Coordinate(firstPoint.Kwn.Coordinate.N, firstPoint.Kwn.Coordinate.E, 0);
                        firstPoint.Kwn.Coordinate = retCoord;
                    }
                }
            }
            // Passes 1 for a 3D solution and 0 for a 2D one. If setup or the Helmert fit fails, no
            // residuals are written.
            int solutionType = this.TransCoordData.Is3DCalc ? 1 : 0;
            if (calc.SetTransSetting(1, solutionType, data) && calc.CalcParameterHelmert())
            {
                foreach (var item in data)
                {
                    if (item.Checked)
                    {
                        // Each checked observed point is transformed; v[0] and v[1] are the
                        // transformed N and E and are compared with the known N and E.
                        double[] v = calc.CalcCoordHelmert(item.Obs.Coordinate.N, item.Obs.Coordinate.E, item.Obs.Coordinate.Z);
                        item.SDDiff = CalcSDdiff(item.Kwn.Coordinate.N, v[0], item.Kwn.Coordinate.E, v[1]);
                    }
                }
            }
            else
            {
                return false;
            }
            if (this.TransCoordData.Is3DCalc)
            {
                var checkedList = data.Where(x => x.Checked).ToList();
                if (checkedList.Count() != 0)
                {
                    double offset = double.NaN;
                    // The height shift is stored, rounded, only on the first checked point. Every
                    // checked point's HDiff is then known Z minus (observed Z plus shift). For
                    // example, 10.000 − (9.950 + 0.040) = 0.010.
                    if (calc.CalcParamterOneShift())
                    {
                        checkedList[0].HOffset = (double)RoundCalc.Round((Distance)calc.OffsetZ);
                        offset = checkedList[0].HOffset;
                    }
                    else
                    {
                        return false;
                    }
                    foreach (var item in checkedList)
                    {
                        item.HDiff = CalcHdiff(item.Kwn.Coordinate.Z, item.Obs.Coordinate.Z, offset);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rounds each axis difference, then rounds the length of the pair. For example,
        /// differences of 0.003 and 0.004 give 0.005 before the final rounding.
        /// </summary>
        private double CalcSDdiff(double ox, double ix, double oy, double iy)
        {
            var xd = RoundCalc.Round((Distance)ox - (Distance)ix);
            var yd = RoundCalc.Round((Distance)oy - (Distance)iy);
            return (double)RoundCalc.Round((Distance)Math.Sqrt(Math.Pow(xd, 2) + Math.Pow(yd, 2)));
        }

        private double CalcHdiff(double oh, double ih, double offset)
        {
            return (double)RoundCalc.Round((Distance)(oh - (ih + offset)));
        }

        private void ClearInfo()
        {
            if (this.TransCoordData is null)
            {
                return;
            }
            foreach (var item in this.TransCoordData.CoordList)
            {
                item.SDDiff = double.NaN;
                item.HDiff = double.NaN;
                item.HOffset = double.NaN;
            }
        }

        /// <summary>
        /// If the user declines to save data that breaks the limits, nothing is calculated. Only a
        /// successful DoCalc marks the setting done, writes it to the database and logs the created
        /// transformation.
        /// </summary>
        public async Task<bool> DoWork()
        {
            if (!await this.CheckValue())
            {
                return false;
            }
            bool ret = this.DoCalc();
            if (ret)
            {
                this.TransCoordData.IsSettingDone = true;
                this.TransCoordData.InsetToDB(this.DataCenter, true);
                LogRecord logRecord = new LogRecord(this.DataCenter.LogWriter, this.DataCenter.CurrentStation);
                TransCoord trans = TransCoord.GetInstance();
                if (logRecord is not null && trans is not null)
                {
                    logRecord.LogGnssTransCtdCreate(trans, this.TransCoordData.Is3DCalc);
                }
            }
            return ret;
        }

        /// <summary>
        /// Does the same residual work as DoCalc on the given data, with some differences. It skips
        /// ClearInfo, the point count check, CheckParameter and the missing-Z fill. A failed
        /// Helmert step does not stop the height step.
        /// </summary>
        protected bool CalcDiff(ref TransCoordData data)
        {
            if (data is null)
            {
                return false;
            }
            var calc = TransCoord.GetInstance();
            var transList = data.CoordList;
            int solutionType = data.Is3DCalc ? 1 : 0;
            if (calc.SetTransSetting(1, solutionType, transList) && calc.CalcParameterHelmert())
            {
                foreach (var item in transList)
                {
                    if (item.Checked)
                    {
                        double[] v = calc.CalcCoordHelmert(item.Obs.Coordinate.N, item.Obs.Coordinate.E, item.Obs.Coordinate.Z);
                        item.SDDiff = CalcSDdiff(item.Kwn.Coordinate.N, v[0], item.Kwn.Coordinate.E, v[1]);
                    }
                }
            }
            if (data.Is3DCalc)
            {
                var checkedList = transList.Where(x => x.Checked).ToList();
                if (checkedList.Count() != 0)
                {
                    double offset = double.NaN;
                    if (calc.CalcParamterOneShift())
                    {
                        checkedList[0].HOffset = (double)RoundCalc.Round((Distance)calc.OffsetZ);
                        offset = checkedList[0].HOffset;
                    }
                    else
                    {
                        return false;
                    }
                    foreach (var item in checkedList)
                    {
                        item.HDiff = CalcHdiff(item.Kwn.Coordinate.Z, item.Obs.Coordinate.Z, offset);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds ViewList with a grey header at index 0 and one row per point. With
        /// isControlJob, only checked points are listed, with a point-type icon and no limit tint.
        /// Otherwise every point shows a check on/off icon.
        /// </summary>
        protected bool SetItems(TransCoordData data, bool isControlJob = false)
        {
            if (data is null || (this.ViewList is null) || (this.ViewListTop is null))
            {
                return false;
            }
            this.ViewList.Clear();
            this.ViewListTop.Clear();
            var groupName = new ViewDetail();
            groupName.TextMain = Properties.Resources.UtilityTransCoord_KnownPointList;
            groupName.BackColor = Color.LightGray;
            groupName.ViewControlSize = ViewControlSize.Small;
            this.ViewList.Add(groupName);
            var checkedList = data.CoordList;
            var is3D = data.Is3DCalc;
            var checkPrm = new TransCoordPrmIO();
            // The limits are read once here and reused for every row's tint.
            checkPrm.Read();
            foreach (var item in checkedList)
            {
                if (!isControlJob || item.Checked)
                {
                    ViewObject viewObject = new ViewObject();
                    viewObject.ViewControlType = ViewControlType.ListView;
                    viewObject.ImageItemMenu = this.ImageIconTool.ImageIconMore;
                    viewObject.SelectItemData = new SelectItemData(item, item.Kwn.PointName);
                    viewObject.TextMain = item.Kwn.PointName;
                    if (!isControlJob)
                    {
                        viewObject.Image = item.Checked ? this.ImageIconTool.ImageIconCheckOn : this.ImageIconTool.ImageIconCheckOff;
                    }
                    else
                    {
                        viewObject.Image = this.ImageIconTool.GetIconByPiontType(1);
                    }
                    string text = BaseCoordTransPointView.GetStringCoordinate(item.Kwn.Coordinate, new CoordinateResources(), is3D) + System.Environment.NewLine;
                    // The separator before the height line is a line break only when a SD line was
                    // written.
                    var con = string.Empty;
                    if (item.Use == TransCoord.ConverType.XYHConvert)
                    {
                        // An unchecked point or a NaN residual shows the empty-value text instead
                        // of a number.
                        var sddiff = (double.IsNaN(item.SDDiff) || !item.Checked) ?
                            Properties.Resources.UtilityTransCoord_Empty : AppResources.ToString((Distance)item.SDDiff);
                        text += String.Format(Properties.Resources.UtilityTransCoord_SDDiff + ":{0}", sddiff);
                        con = System.Environment.NewLine;
                    }
                    if (is3D)
                    {
                        // A point that carries HOffset, which is only the first checked point
                        // after a 3D calculation, shows the shift instead of its HDiff.
                        if (!double.IsNaN(item.HOffset))
                        {
                            var offset = AppResources.ToString((Distance)item.HOffset);
                            text += con + String.Format(Properties.Resources.UtilityTransCoord_HOffset + ":{0}", offset);
                        }
                        else
                        {
                            var hdiff = (double.IsNaN(item.HDiff) || !item.Checked) ?
                                Properties.Resources.UtilityTransCoord_Empty : AppResources.ToString((Distance)item.HDiff);
                            text += con + String.Format(Properties.Resources.UtilityTransCoord_HDiff + ":{0}", hdiff);
                        }
                    }
                    viewObject.TextSub = text;
                    if (!isControlJob)
                    {
                        this.SetViewColor(item, is3D, checkPrm, ref viewObject);
                    }
                    this.ViewList.Add(viewObject);
                }
            }
            return true;
        }

        /// <summary>
        /// With CoordListOrder 0, the axes read first, second, third. With any other order, 3D puts
        /// the third axis first, while 2D output is the same as order 0.
        /// </summary>
        static string GetStringCoordinate(Coordinate coord, CoordinateResources prm, bool is3D)
        {
            var firstStr = AppResources.ToString(prm.GetCoordinateFirst(coord));
            var secondStr = AppResources.ToString(prm.GetCoordinateSecond(coord));
            var thirdStr = AppResources.ToString(prm.GetCoordinateThird(coord));
            if (prm.Prm.CoordListOrder == 0)
            {
                if (is3D)
                {
                    return string.Format("{0}:{1} {2}:{3} {4}:{5}", prm.GetLabelFirstAxis(), firstStr, prm.GetLabelSecondAxis(), secondStr, prm.GetLabelThird(), thirdStr);
                }
                return string.Format("{0}:{1} {2}:{3}", prm.GetLabelFirstAxis(), firstStr, prm.GetLabelSecondAxis(), secondStr);
            }
            else
            {
                if (is3D)
                {
                    return string.Format("{0}:{1} {2}:{3} {4}:{5}", prm.GetLabelThird(), thirdStr, prm.GetLabelFirstAxis(), firstStr, prm.GetLabelSecondAxis(), secondStr);
                }
                return string.Format("{0}:{1} {2}:{3}", prm.GetLabelFirstAxis(), firstStr, prm.GetLabelSecondAxis(), secondStr);
            }
        }

        void SetViewColor(TransCoord.KnownCoord coord, bool is3D, TransCoordPrmIO prm, ref ViewObject obj)
        {
            if ((coord is null) || (obj is null) || (prm is null))
            {
                return;
            }
            if (CheckValue(coord, is3D, prm))
            {
                obj.BackColor = Color.LightPink;
            }
        }

        /// <summary>
        /// Asks once, at the first point over a limit, and returns the user's answer. It returns
        /// true when no point breaks a limit.
        /// </summary>
        async Task<bool> CheckValue()
        {
            var data = this.TransCoordData.CoordList;
            var is3D = this.TransCoordData.Is3DCalc;
            var checkPrm = new TransCoordPrmIO();
            checkPrm.Read();
            foreach (var item in data)
            {
                if (this.CheckValue(item, is3D, checkPrm))
                {
                    return await MesBox.ShowQuestionAsync("制限値を超えるデータがあります。登録しますか？");
                }
            }
            return true;
        }

        /// <summary>
        /// Residuals are multiplied by 1000 before comparison with the limits. For example, 0.012
        /// becomes 12 and breaks a limit of 10. Unchecked points never break a limit.
        /// </summary>
        protected bool CheckValue(TransCoord.KnownCoord coord, bool is3D, TransCoordPrmIO prm)
        {
            if ((coord is null) || (prm is null))
            {
                return false;
            }
            if (!coord.Checked)
            {
                return false;
            }
            if (is3D)
            {
                // In 3D, both residuals must exist. A limit that is zero or below turns off its
                // own test, and with both turned off nothing is flagged.
                if (double.IsNaN(coord.SDDiff) || double.IsNaN(coord.HDiff))
                {
                    return false;
                }
                var sdDiff = Math.Abs(coord.SDDiff * 1000);
                var hdDiff = Math.Abs(coord.HDiff * 1000);
                if (prm.SDDiff > 0 && prm.HDiff > 0)
                {
                    if (sdDiff > prm.SDDiff || hdDiff > prm.HDiff)
                    {
                        return true;
                    }
                }
                else if (prm.HDiff > 0)
                {
                    if (hdDiff > prm.HDiff)
                    {
                        return true;
                    }
                }
                else if (prm.SDDiff > 0)
                {
                    if (sdDiff > prm.SDDiff)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // In 2D, only the SD residual is tested, and a limit of exactly zero turns the
                // test off.
                if (double.IsNaN(coord.SDDiff) || (prm.SDDiff == 0))
                {
                    return false;
                }
                var sdDiff = Math.Abs(coord.SDDiff * 1000);
                if (sdDiff > prm.SDDiff)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
