using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.AVT.Data.AVTDiagramPages
{
  /// <summary>
  /// Acronyms table diagram page.
  /// </summary>
  class AcronymsTablePage : BaseAVTDiagramPage<AcronymsTablePage>
  {
    #region Definitions

    /// <summary>
    /// Acronyms table page name.
    /// </summary>
    protected override string PageName
    {
      get
      {
        return "AcronymsTable";
      }
    }

    #endregion Definitions
    

    
    #region CoreWan_DiagramPage implementation

    /// <summary>
    /// Initializes a new instance of the <see cref="AcronymsTablePage"/> class.
    /// </summary>
    /// <param name="diagramDrawer">
    /// The diagram Drawer that is instantiating this object.
    /// </param>
    protected AcronymsTablePage(AVTDiagramDrawer diagramDrawer)
      : base(diagramDrawer)
    {
    }


    /// <summary>
    /// Draws all pages items.
    /// </summary>
    protected override void DrawPageItems()
    {
      DrawSip();

    }

    #endregion CoreWan_DiagramPage implementation


    #region Service Prov Draw 

    /// <summary>
    /// Draws the acronyms table.
    /// </summary>
    protected void DrawSip()
    {
      double yLastY = 0;
      double

      xStart = 0 ;

      Shape Acrbox = mPage.Drop(GetMaster("AcronymsTbl_Box"), xStart, yLastY);

      string acr = string.Empty;
      string ful = string.Empty;

      for (int i = 0; i < PRODUCT_SHORT_NAMES.Length; i++)
      {
        acr += string.Format("{0}\n", PRODUCT_SHORT_NAMES[i]);
      }

      for (int i = 0; i < PRODUCT_NAMES.Length; i++)
      {
        ful += string.Format("{0}\n", PRODUCT_NAMES[i]);
      }

      // Sub-shapes 2 and 3 are the acronym and full-name text areas of the master, and they depend
      // on how that master is built.
      var _shapes = Acrbox.Shapes;

      _shapes[2].Text = acr;
      _shapes[3].Text = ful;

    }    
    #endregion
  }
}
