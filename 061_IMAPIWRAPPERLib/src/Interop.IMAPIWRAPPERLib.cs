using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace IMAPIWRAPPERLib
{
    // Event provider that connects listeners to the event connection point
    // of the source COM object.
    internal sealed partial class _IImapiWrapperIFEvents_EventProvider : _IImapiWrapperIFEvents_Event, IDisposable
	{
        // Private member variable to contain a reference to the
        // source object's IConnectionPointContainer interface.
        private IConnectionPointContainer m_ConnectionPointContainer;

        // Private member variable to hold an ArrayList of sink helpers.
        // An ArrayList is used instead of a fixed size array to provide
        // an unlimited sink support.
        private ArrayList m_aEventSinkHelpers;

        // Connection point for the event provider.
        private IConnectionPoint m_ConnectionPoint;

        // Initialization code that needs to be performed before listening
        // for incoming events. This method finds the connection point of
        // the source object and creates the sink helper list.
        private void Init()
        {
            IConnectionPoint cp = null;
            // The Guid byte-array constructor needs exactly 16 bytes, in Guid byte order, or it
            // throws.
            Guid IID = new Guid(new byte[] { 16, 21, 24, 225, 51, 102, 175, 71, 146, 148, 184, 51, 49, 8, 251, 67 });
            ; // IID for _IImapiWrapperIFEvents 
            (m_ConnectionPointContainer).FindConnectionPoint(ref IID, out cp);
            m_ConnectionPoint = (IConnectionPoint) cp;
            // A failed lookup throws before this line, so the sink list exists only once a
            // connection point was found.
            m_aEventSinkHelpers = new ArrayList();
        }

        // Constructor for this provider class. The constructor takes one parameter
        // srcCPC which is the source object's IConnectionPointContainer interface.
        public _IImapiWrapperIFEvents_EventProvider(Object srcCPC) 
        {
            // QI the source COM object for IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer) srcCPC;
        }
        public void Dispose() {
            // Dispose runs the same cleanup the finalizer would.
            Finalize();
            // Suppressing finalization afterwards keeps the garbage collector from running that
            // cleanup a second time.
            System.GC.SuppressFinalize(this);
        }
	}
}
