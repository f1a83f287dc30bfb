/*
 * Captures Trace output in memory. Each instance owns a StringWriter wrapped in a trace listener.
 * Enable and Disable add or remove that listener from the process-wide Trace.Listeners collection.
 * GetOutput returns everything written while the listener was attached, and the text keeps
 * building up across Enable and Disable cycles.
 */
using System.Diagnostics;
using System.IO;

namespace BrasaTec.Common.Debugging
{
    // Wrapper per il tipo Debug/Trace.

    // https://msdn.microsoft.com/en-us/library/system.diagnostics.debug_members.aspx
    // https://msdn.microsoft.com/en-us/library/system.diagnostics.trace_members.aspx

    public class DNDebug
    {
        private readonly StringWriter _writer;
        private readonly TextWriterTraceListener _output;
        private bool _enabled;

        public DNDebug()
        {
            _writer = new StringWriter();
            _output = new TextWriterTraceListener(_writer);
            Trace.AutoFlush = true;
        }

        public void Enable()
        {
            // The flag stops the same listener from being added twice, which would write every
            // trace line twice.
            if (_enabled) return;
            Trace.Listeners.Add(_output);
            _enabled = true;
        }

        public void Disable()
        {
            if (!_enabled) return;
            Trace.Listeners.Remove(_output);
            _enabled = false;
        }

        public string GetOutput()
        {
            return _writer.ToString();
        }
    }
}
