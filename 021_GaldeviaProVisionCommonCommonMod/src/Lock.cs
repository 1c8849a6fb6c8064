/*
 * Pairs a boolean flag with a Mutex so that one owner at a time can hold a step-execution lock,
 * with lock(this) serializing access to the flag. AcquireLock never waits: it returns true only
 * when the flag was clear and the mutex could be taken at once.
 */
using System.Threading;

namespace Galdevia.ProVision.Common.CommonModel
{
    public class Lock
    {
        private bool m_locked = false;

        private Mutex m_stepExecutionMutex = new Mutex(false);

        public bool IsLocked 
        {
            get 
            {
                lock (this) 
                {
                    return m_locked;
                }
            }
        }

        public bool AcquireLock() 
        {
            lock(this) 
            {
                if (m_locked==false) 
                {
                    bool ret;
                    if (m_stepExecutionMutex.WaitOne(0, true) == false) 
                    {
                        ret = m_locked;
                    } 
                    else 
                    {
                        m_locked = true;
                        ret = true;
                    }
                    return ret;
                }
            }
            return false;
        }

        public bool ReleaseLock() 
        {
            lock (this) 
            {
                if (m_locked) 
                {
                    // Mutex ownership is per thread and re-entrant, so this succeeds only on the
                    // thread that acquired it; that thread now holds the mutex twice and the two
                    // ReleaseMutex calls undo both. On any other thread it returns false and the
                    // lock stays held.
                    if (m_stepExecutionMutex.WaitOne(0, true)) 
                    {
                        m_stepExecutionMutex.ReleaseMutex();
                        m_stepExecutionMutex.ReleaseMutex();
                        m_locked = false;
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
    }
}
