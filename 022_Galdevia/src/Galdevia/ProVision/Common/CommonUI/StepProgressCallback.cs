using System;

namespace Galdevia.ProVision.Common.CommonUI
{
    /// <summary>
    /// Represents a delegate for Step Progress
    /// </summary>
    internal delegate void StepProgressCallback(object sender, Galdevia.ProVision.Common.CommonModel.ProgressEventArgs e);
}
