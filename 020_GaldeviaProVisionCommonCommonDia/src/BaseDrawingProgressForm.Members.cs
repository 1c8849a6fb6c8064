using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.Common.CommonDiagramUI
{
  /// <summary>
  /// What a tool's progress form supplies: the dataset it loads, the drawer that draws it and the
  /// results form shown when loading or drawing reports problems.
  /// </summary>
  public abstract partial class BaseDrawingProgressForm
  {
    protected abstract BaseDiagramDataset Dataset { get; }

    protected abstract BaseDiagramDrawer DiagramDrawer { get; }

    protected abstract BaseConfigResultsForm NewConfigResultsForm();
  }
}
