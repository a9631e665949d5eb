/*
 * Keeps threads in a registry by name. AddThread and StartThread both register through
 * Dictionary.Add, which throws on a duplicate name, and GetThread throws KeyNotFoundException for
 * an unknown name.
 */
using System.Collections.Generic;
using System.Threading;

namespace TKCApp
{
	public class ThreadHolder
	{
        Dictionary<string, Thread> threadDict = new Dictionary<string, Thread>();

        public void AddThread(string _name, Thread _thread)
        {
            threadDict.Add(_name, _thread);
        }

        public Thread GetThread(string _name)
        {
            return threadDict[_name];
        }

        public void StartThread(string _name, Thread _thread)
		{
            threadDict.Add(_name, _thread);
            // The apartment state must be set before Start, because it cannot be changed once the
            // thread is running.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }
    }
}
