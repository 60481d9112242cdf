/*
 * Edits the radio connection settings for a total station: model, channel and ID. OnInitialzeView
 * loads the saved channel and ID into their rows. DoWork saves the model into the instrument
 * parameters and the channel and ID into the Bluetooth parameters, with the radio mode switched
 * on. CreateTSContorol builds the control object, whose station ID depends on the chosen model.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    // 11-05 Add Start
    #region UtilityCommPrmSSeriesTSView

    public class UtilityCommPrmTSRadiohView : BaseReferencePositionView
    {
        #region Constructor

        /// <summary>
        /// コンストラクター
        /// </summary>
        public UtilityCommPrmTSRadiohView() : base()
        {
            // The constructor creates every row, so ViewType, ViewChannel and ViewID are never
            // null afterwards.
            Initialize();
        }

        #endregion Constructor

        #region Private Method

        private void Initialize()
        {
            //タイトル行
            ViewList = new List<BaseViewObject>();
            ViewTitle = App.Properties.Resources.Communications_Title;
            LayoutType = LayoutType.Normal;

            ViewType = new View_type();
            ViewType.TextMain = App.Properties.Resources.Communications_Device;
            // Rows appear in the order they are added: model, channel, ID.
            ViewList.Add(ViewType);

            // The channel and ID rows are built the same way; only the second ViewInt argument
            // differs, 30 here and 255 for the ID.
            ViewChannel = new ViewInt(1, 30, 1);
            ViewChannel.TextMain = App.Properties.Resources.CommunicationsRadioPrm_Channel;
            ViewList.Add(ViewChannel);

            ViewID = new ViewInt(1, 255, 1);
            ViewID.TextMain = App.Properties.Resources.CommunicationsRadioPrm_ID;
            ViewList.Add(ViewID);
        }

        #endregion Private Method

        #region Public Property

        /// <summary>
        /// 機種
        /// </summary>
        public View_type ViewType
        {
            get;
            private set;
        }

        /// <summary>
        /// チャネル
        /// </summary>
        public ViewInt ViewChannel
        {
            get;
            private set;
        }

        /// <summary>
        /// ID
        /// </summary>
        public ViewInt ViewID
        {
            get;
            private set;
        }

        #endregion Public Property

        #region Public Method

        public void DoWork()
        {
            //トータルステーション機種
            var instrumentPrmIO = new InstrumentPrmIO();
            // Reading first means the object being written holds the stored values for every field
            // except Protocol.
            instrumentPrmIO.Read();
            instrumentPrmIO.Protocol = ViewType.Item;
            instrumentPrmIO.Write();

            //BT
            var bTInfoPrmIO = new BTInfoPrmIO();
            // This object is not read first, so any field not assigned below keeps the new
            // object's initial value when written. Plain Bluetooth is turned off and the radio
            // mode is turned on.
            bTInfoPrmIO.IsEnableBT = false;
            bTInfoPrmIO.IsEnableRadioBT = true;

            //チャネル
            bTInfoPrmIO.RadioChannel = ViewChannel.Item;

            //ID
            bTInfoPrmIO.RadioAddress = ViewID.Item;

            bTInfoPrmIO.Write();
        }

        /// <summary>
        /// Only BrimetoSSeries gets TRSSERIES_ETC. Every other protocol, including Brimeto, falls
        /// back to TR_ETC.
        /// </summary>
        public TSControl CreateTSContorol()
        {
            // For either model, the same station ID is given both to the constructor and to
            // SetTotalStationID.
            TSControl baseTSContorol = null;
            var tsProtocol = ViewType.Item;

            if (tsProtocol == TSControl.TSProtocolType.BrimetoSSeries)
            {
                baseTSContorol = new TSControl(TSControl.TotalStationID.TRSSERIES_ETC);
                baseTSContorol.SetTotalStationID(TSControl.TotalStationID.TRSSERIES_ETC);
            }
            else
            {
                baseTSContorol = new TSControl(TSControl.TotalStationID.TR_ETC);
                baseTSContorol.SetTotalStationID(TSControl.TotalStationID.TR_ETC);
            }

            return baseTSContorol;
        }

        #endregion Public Method

        #region Override Method

        /// <summary>
        /// Only the channel and ID are restored. The model row keeps the value View_type set when
        /// it was created.
        /// </summary>
        public override void OnInitialzeView()
        {
            var bTInfoPrmIO = new BTInfoPrmIO();
            bTInfoPrmIO.Read();
            ViewChannel.Item = bTInfoPrmIO.RadioChannel;
            ViewID.Item = bTInfoPrmIO.RadioAddress;
        }
        /// <summary>
        /// Nothing is done when view data is requested.
        /// </summary>
        public override void OnGetViewData()
        {
        }

        #endregion Override Method

        #region ViewObject

        /// <summary>
        /// Select row whose value is a TSProtocolType kept in SelectItemData.Data, with display
        /// text taken from the resources.
        /// </summary>
        public class View_type : ViewObject
        {
            public View_type()
                : base()
            {
                // Only Brimeto is added to the choices, so it is both the default and the only
                // selectable model. BrimetoSSeries can only be set through Item from code.
                TSControl.TSProtocolType type = TSControl.TSProtocolType.Brimeto;
                StackList.Add(new SelectItemData(type, ToString(type)));
                Item = type;
                ViewControlType = ViewControlType.Select;
            }

            public TSControl.TSProtocolType Item
            {
                get
                {
                    // The getter casts whatever SelectItemData currently holds back to the
                    // protocol type.
                    return (TSControl.TSProtocolType)SelectItemData.Data;
                }
                set
                {
                    // The value is stored together with its display text so the two stay matched.
                    SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// Returns the display text of the current choice, not the enum name.
            /// </summary>
            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// 型を文字列へ変換する
            /// </summary>
            /// <param name="protocol">型</param>
            /// <returns>変換した文字列</returns>
            private static string ToString(TSControl.TSProtocolType protocol)
            {
                // Maps each model to its resource label; any other value gets an empty string.
                switch (protocol)
                {
                    case TSControl.TSProtocolType.Brimeto:
                        return App.Properties.Resources.CommunicationsBland_Focus35;
                    case TSControl.TSProtocolType.BrimetoSSeries:
                        return App.Properties.Resources.CommunicationsBland_SSeries;
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion ViewObject
    }
    #endregion UtilityCommPrmSSeriesTSView
    // 11-05 Add End
}
