namespace Galdevia.ProVision.Common.CommonModel
{
  /// <summary>
  /// DisplayEventHandler
	/// </summary>
  public delegate void DisplayEventHandler(object sender, DisplayEventArgs e);

  /// <summary>
  /// ProgressEventHandler
  /// </summary>
  public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

  /// <summary>
  /// ReportEventHandler
  /// </summary>
  public delegate void ReportEventHandler(object sender, ReportEventArgs e);

  /// <summary>
  /// UserInputEventHandler
  /// </summary>
  public delegate void UserInputEventHandler(object sender, UserInputEventArgs e);

}
