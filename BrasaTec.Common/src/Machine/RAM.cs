/*
 * Reports total and available physical memory in bytes through the native GlobalMemoryStatusEx
 * call. Each getter refreshes first, so every reading is current; when the call reports failure,
 * both getters return 0.
 */
using System.Security;
using BrasaTec.Common.WindowsAPI;

namespace BrasaTec.Common.Machine
{
    internal class RAM
    {
        private NativeMethods.MEMORYSTATUSEX _memoryStatusEx;
        private bool _exception;

        public ulong GetTotalMemoryInB()
        {
            Refresh();
            return _exception ? 0 : _memoryStatusEx.ullTotalPhys;
        }

        public ulong GetFreeMemoryInB()
        {
            Refresh();
            return _exception ? 0 : _memoryStatusEx.ullAvailPhys;
        }

        [SecurityCritical]
        private void Refresh()
        {
            _memoryStatusEx = new NativeMethods.MEMORYSTATUSEX();
            // Init is called before the native call, which needs the structure prepared first.
            _memoryStatusEx.Init();

            _exception = !NativeMethods.GlobalMemoryStatusEx(ref _memoryStatusEx);
        }
    }
}
