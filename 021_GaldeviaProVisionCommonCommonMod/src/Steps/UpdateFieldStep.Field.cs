namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    public partial class UpdateFieldStep
    {
        /// <summary>
        /// Change one field value in place; returns true when it was changed. The plain step
        /// changes nothing: the steps derived from it say how a value changes.
        /// </summary>
        protected virtual bool OnProcessField(ref string val)
        {
            return false;
        }
    }
}
