using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to increment a field of all records for an even value
    [StepAction(BaseStep.Actions.IncrementFields)]
    public class IncrementFieldsStep : UpdateFieldStep
    {
        protected override bool OnProcessField(ref string val)
        {
            int port = int.Parse(val);
            bool bIncrement = false;
            // Only even values change, so 4 becomes 5; odd values are left alone and return false.
            // A value that is not a number throws FormatException.
            if (port % 2 == 0)
            {
                port++;
                val = port.ToString();
                bIncrement = true;
            }
            return bIncrement;
        }
    }
}
