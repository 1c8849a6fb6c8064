/*
 * Holds the current and previous group, type and sub values for a dial plan analysis, with a reset
 * that zeroes everything and a shift that copies current values into previous.
 */
using Galdevia.ProVision.ReportHub.Data;

internal struct DialPlanAnalysisData
{
    public int currGroup;
    public int prevGroup;
    public string currType;
    public string prevType;
    public string currSub;
    public string prevSub;
    public void InitializationEventAttribute()
    {
        currGroup = 0;
        prevGroup = 0;
        currType = "";
        prevType = "";
        currSub = "";
        prevSub = "";
    }
    public void SetAsPrevValues()
    {
        prevType = currType;
        // A current group of -1 is carried over as -1 with an empty sub rather than keeping the
        // current sub.
        if (currGroup != -1)
        {
            prevGroup = currGroup;
            prevSub = currSub;
        }
        else
        {
            prevGroup = -1;
            prevSub = "";
        }
    }
}
