/*
 * Caches a snapshot of running processes. Update refreshes the snapshot when the clock ticks
 * differ from the last refresh. IsRunning searches the cached snapshot by exact, case-sensitive
 * name, so Update must run before the first IsRunning call.
 */
using System;
using System.Diagnostics;

namespace TKCApp
{
	class ProcessHolder
	{
        private Process[] processes;
        private long lastUpdate;

        public void Update()
        {
            long now = DateTime.Now.Ticks;
            if (lastUpdate != now)
            {
                processes = Process.GetProcesses();
                lastUpdate = now;
            }
        }

        public bool IsRunning(string name)
        {
            for (int i = 0; i < processes.Length; ++i)
                if (processes[i].ProcessName == name) return true;
            return false;
        }
    }
}
