/*
 * Lists the cross-section templates of the road held in JobLogic, under a header row that shows
 * that road's name. A template row gets the current-job icon only when the road is the data
 * center's current road and the template ID equals the current template's; every other row gets
 * the plain icon. View_XSectType wraps one XSectType as a list row and stores it as the row's
 * selection data.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class XSectTypeSelectView : BaseView
    {
        /// <summary>
        /// The parameterless constructor is private, so a view can be made only with its job logic
        /// and data center.
        /// </summary>
        private XSectTypeSelectView()
        {
        }

        public XSectTypeSelectView( JobLogic jobLogic, DataCenter dataCenter )
        {
            Initialize();
            JobLogic   = jobLogic;
            DataCenter = dataCenter;
        }

        private JobLogic   JobLogic   { get; set; }
        private DataCenter DataCenter { get; set; }

        private void Initialize()
        {
            ViewList      = new List<BaseViewObject>();
            ViewTitle     = Resources.XSectTypeSelectTitle;
            LayoutType    = LayoutType.Normal;
            ViewListTop   = new List<BaseViewObject>();
            ViewRoadName  = new ViewDetail();
            ViewRoadName.TextMain         = Resources.RoadManagerRoad_Name;
            // The header gives the data part three times the label's width.
            ViewRoadName.TextMainWeight   = 1f;
            ViewRoadName.TextDataWeight   = 3f;
            ViewListTop.Add( ViewRoadName );

            ViewXSectTypeList = new List<View_XSectType>();

        }

        public List<View_XSectType> ViewXSectTypeList { get; private set; }
        public ViewDetail           ViewRoadName     { get; private set; }
        
        public override void OnInitialzeView()
        {
            var dataCenter  = DataCenter;

            ViewRoadName.TextData = JobLogic.Horizontal.Name;

            var templatelist = XSectionControl.GetXSectTypeListByRoad( dataCenter, JobLogic.Horizontal.HorizontalID );
            if( null != templatelist )
            {
                foreach( var item in templatelist )
                {
                    var template = new View_XSectType( item );
                    // For example, with current road 5 and current template 2, only the row for
                    // template 2 of road 5 is marked; when another road is listed, no row is
                    // marked.
                    template.Image = ( dataCenter.Horizontal.HorizontalID == JobLogic.Horizontal.HorizontalID
                                       && item.TemplateID == dataCenter.XSectType.TemplateID )
                                   ? AppResources.GetImage( Resource.Drawable.Icon_Job_Current )
                                   : AppResources.GetImage( Resource.Drawable.Icon_Job );
                    ViewXSectTypeList.Add( template );
                }
            }
            ViewList.AddRange( ViewXSectTypeList );
        }

        public class View_XSectType : ViewDetail
        {
            public View_XSectType()
            {
                Initialize();
            }
            public View_XSectType( XSectType item )
                : base( item.Name, string.Empty )
            {
                Initialize();
                Item = item;
            }

            private void Initialize()
            {
                ViewControlType = ViewControlType.ListView;

            }
            
            public XSectType Item
            {
                get
                {
                    // Returns null when the row's data is not an XSectType.
                    return SelectItemData.Data as XSectType;
                }
                set
                {
                    // The template's name is stored as the selection label alongside the object.
                    SetData( value, value.Name );
                }
            }
        }
    }
}
