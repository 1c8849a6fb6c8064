/*
 * Provides the shared base for network diagram pages. It holds string constants for stencil master
 * names, labels and products, and a pair of index-aligned product name tables. Its helpers drop a
 * connector master and glue its ends to two shapes. OnDraw draws the page's items before its
 * panels, and GetShortName maps a full product name to its display form through the aligned
 * tables, falling back to the input.
 */
using Galdevia.ProVision.Visio;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
    abstract partial class BaseAVTDiagramPage<T> : BaseDiagramPage<T>
    {
        #region Constants
        public const string PAGE_NAME = "Network_";
        public const string SUB_NET_PAGE_NAME = "Sub_Network_";

        //Masters
        public const string MASTER_DOTTED_LINK = "DottedLinked";
        public const string MASTER_LINK = "Linked";
        public const string MASTER_ASM = "SM_Box";
        public const string MASTER_CM = "CM_Box";
        public const string MASTER_SMGR = "SysMgr_Box";
        public const string MASTER_LHNR = "LHNR_Box";
        public const string MASTER_ENTITY = "Entity_Box";
        public const string MASTER_MISSING_ENTITY = "Missing_Entity_Box";
        public const string MASTER_MISSING_LHNR = "Missing_LHNR_Box";

        // Labels
        public const string LABEL_IP = "IP:";
        public const string LABEL_RELEASE = "Release:";
        public const string LABEL_PORTS = "Ports:";
        public const string LABEL_PLATFORM = "Platform: ";
        public const string LABEL_CONFIGURATION = "Configuration: ";
        public const string LABEL_MGMT_IP_ADD = "Mgmt IP Address: ";
        public const string LABEL_SM100_IP_ADD = "SM 100 IP Address: ";
        public const string LABEL_SEID = "Seid: ";

        // Products
        public const string PRODUCT_ASM = "ASM";
        public const string PRODUCT_ASM1 = "Session Manager";
        public const string PRODUCT_CM = "Communication Manager";
        public const string PRODUCT_SMGR = "System Manager";
        #endregion

        #region Members
        /// <summary>
        /// Same drawer that is handed to the base constructor, kept here under its AVTDiagramDrawer
        /// type; it is protected, so subclasses can use it.
        /// </summary>
        protected AVTDiagramDrawer m_diagramDrawer;
        #endregion

        /// <summary>
        /// Indexed in step with PRODUCT_SHORT_NAMES: entry i here maps to entry i there, so both
        /// arrays must keep 25 entries in the same order, and inserting into one alone shifts every
        /// later mapping. The two CMM variants at indexes 21 and 22 map to the same short name.
        /// </summary>
        public string[] PRODUCT_NAMES = new string[] {
            "System Manager",
            "Session Manager",
            "Communication Manager",
            "Galdevia Experience Portal - AEP",
            "Galdevia Aura Session Border Controller Enterprise (SBCE/Sipera)",
            "Application Enablement Services - AES",
            "Galdevia Aura Messaging - AAM",
            "Galdevia StandAlone WebLM",
            "one-X Client Enablement Services - CES",
            "System Platform Dom0",
            "System Platform CDOM",
            "Cobar - Virtual Media Services",
            "Intelligent Customer Routing (Standalone)",
            "Intelligent Customer Routing",
            "Tarts Traffic Generator Tool",
            "Multimedia Communication Platform (Linux component of AAC - Galdevia Aura Conferencing)",
            "CMS (Call Management System)",
            "Galdevia Aura Conferencing",
            "Galdevia Notification Solution - ANS",
            "SIP Enablement Services - SES",
            "MM Message Store Server",
            "Communication Manager with Messaging (CMM)",
            "Communication Manager Messaging Standalone (CMM)",
            "Galdevia Aura Web Gateway (AAWG)",
            "Services VM / SAL Gateway"
        };

        public string[] PRODUCT_SHORT_NAMES = new string[] {
            "SMGR",
            "ASM",
            "CM",
            "AEP",
            "SBCE",
            "AES",
            "AAM",
            "WebLM",
            "one-X - CES",
            "VSP-Dom0",
            "VSP-CDOM",
            "Cobar",
            "ICR(Standalone)",
            "ICR",
            "TARTS",
            "AAC-MCP",
            "CMS",
            "AAC",
            "ANS",
            "SES",
            "MM MSS",
            "CMM",
            "CMM",
            "AAWG",
            "SAL GW"
        };

        #region Constructors

        public BaseAVTDiagramPage(AVTDiagramDrawer diagramDrawer) : base(diagramDrawer)
        {
            m_diagramDrawer = diagramDrawer;
        }

        #endregion

        #region Draw Methods
        #endregion

        #region Protected Methods

        /// <summary>
        /// Uses the solid MASTER_LINK connector; the default colour is visBlack, value 0.
        /// </summary>
        protected void DrawFlow(Shape from, Shape to, int LineColor = (int)LineColour.visBlack)
        {
            DrawFlow(from, to, MASTER_LINK, LineColor);
        }

        /// <summary>
        /// Drops the connector master at the origin, then glues its begin and end cells to the
        /// shapes, which moves it into place. Shapes on one row are joined side to side and shapes
        /// in one column top to bottom. Any other pair is joined from the top of from to the bottom
        /// of to.
        /// </summary>
        protected void DrawFlow(Shape from, Shape to, string flowType, int LineColor)
        {
            Master flowMaster = GetMaster(flowType);
            Shape flow = mPage.Drop(flowMaster, 0, 0);
            Cell beginCell = flow.BeginX;
            Cell endCell = flow.EndX;
            if (from.Y == to.Y)
            {
                // Whatever the argument order, the begin end attaches to the right side of the
                // shape with the smaller X and the end to the left side of the other: with from at
                // X=5 and to at X=2, begin is glued to to and end to from. Equal X here falls to
                // the else branch.
                if (from.X < to.X)
                {
                    flow.LineColor = LineColor;
                    beginCell.GlueToRight(from);
                    endCell.GlueToLeft(to);
                }
                else
                {
                    flow.LineColor = LineColor;
                    beginCell.GlueToRight(to);
                    endCell.GlueToLeft(from);
                }
            }
            else if (from.X == to.X)
            {

                // The begin end goes to the top of the shape with the smaller Y and the end to the
                // bottom of the other.
                if (from.Y < to.Y)
                {
                    flow.LineColor = LineColor;
                    beginCell.GlueToTop(from);
                    endCell.GlueToBottom(to);
                }
                else
                {
                    flow.LineColor = LineColor;
                    beginCell.GlueToTop(to);
                    endCell.GlueToBottom(from);
                }
            }
            else
            {
                // Diagonal pairs ignore relative position and always run from the top of from to
                // the bottom of to.
                flow.LineColor = LineColor;
                beginCell.GlueToTop(from);
                endCell.GlueToBottom(to);
            }
            // Keeps the connector behind the boxes it joins.
            flow.SendToBack();
        }
        /// <summary>
        /// To draw horizonal flow of linked arrow (->)
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="flowType"></param>
        /// <param name="LineColor"></param>
        protected void DrawHorizontalFlow(Shape from, Shape to, string flowType, int LineColor)
        {
            Master flowMaster = GetMaster(flowType);
            Shape flow = mPage.Drop(flowMaster, 0, 0);
            Cell beginCell = flow.BeginX;
            Cell endCell = flow.EndX;          
            // Same left-to-right rule as DrawFlow's same-row case, but applied whatever the Y
            // values, so shapes on different rows still get side-to-side glue.
            if (from.X < to.X)
            {
                flow.LineColor = LineColor;
                beginCell.GlueToRight(from);
                endCell.GlueToLeft(to);
            }
            else
            {
                flow.LineColor = LineColor;
                beginCell.GlueToRight(to);
                endCell.GlueToLeft(from);    
            }
                     
            flow.SendToBack();
        }
        #endregion

        #region BaseCommonDiagramPage Override Methods

        /// <summary>
        /// Page items come before panels because the DrawPanels in BaseCommonDiagramPage frames the
        /// page's bounding box as it stands; panels drawn first would not surround the items.
        /// </summary>
        protected override void OnDraw()
        {          
            DrawPageItems();
            DrawPanels();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Values are cast to int and passed to a flow's LineColor.
        /// </summary>
        public enum LineColour
        {
            visBlack = 0,
            visWhite = 1,
            visRed = 2,
            visGreen = 3,
            visBlue = 4,
            visYellow = 5,
            visMagenta = 6,
            visCyan = 7,
            visDarkRed = 8,
            visDarkGreen = 9,
            visDarkBlue = 10,
            visDarkYellow = 11,
            visPurple = 12
        }

        /// <summary>
        /// Gets short name for display
        /// </summary>
        /// <param name="productName">Full Name</param>
        /// <returns></returns>
        protected string GetShortName(string productName)
        {
            // Exact, case-sensitive match against PRODUCT_NAMES; the first hit returns the short
            // name at the same index. An unknown name comes back unchanged, so "System Manager"
            // becomes "SMGR" while "CMS" stays "CMS". A null productName throws
            // NullReferenceException on Equals.
            for (int i = 0; i < PRODUCT_NAMES.Length; i++)
            {
                if(productName.Equals(PRODUCT_NAMES[i]))
                {
                    return PRODUCT_SHORT_NAMES[i];
                }
            }
            // product not found
            return productName;
        }
  
        #endregion
    }
}
