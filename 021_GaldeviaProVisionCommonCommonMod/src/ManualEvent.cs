/*
 * Wraps a ManualResetEvent: reading Value tests the signal without blocking, setting it signals or
 * resets, and Wait blocks up to the given milliseconds and reports whether it was signalled.
 */
using System.Threading;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class ManualEvent
    {
        private readonly ManualResetEvent m_event;

		public bool Value 
		{ 
			get 
			{
				return m_event.WaitOne(0, true);
			}
			set 
			{
            if (value) 
				{
                m_event.Set();
				} 
				else 
				{
					m_event.Reset();
				}
			}
		}

		public ManualEvent(bool initialState) 
		{
			m_event = new ManualResetEvent(initialState);
		}

		public bool Wait(int milliSeconds) 
		{
        return m_event.WaitOne(milliSeconds, true);
    }
}
}
