namespace Galdevia.ProVision.NMT.Data {
    using System;
    
    
    public partial class NMTDataSet : global::System.Data.DataSet {
    }
}

#pragma warning restore 1591
