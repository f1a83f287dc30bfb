using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace TorraVo
{
    public partial class EventHandler
    {
        /// <summary>
        /// Called by the dynamic method hooked on the .NET event, with the event's arguments. On
        /// the proxy's creating thread the host is called back at once; from any other thread the
        /// host is asked for a thread jump, and this thread waits until the host has run
        /// ThreadJump on its own thread.
        /// </summary>
        unsafe public void CommonEventHandler(string eventName, int id, bool isControl, object[] args)
        {
            if (!this.enabled)
            {
                return;
            }
            EventData ed = new EventData
            {
                obj = m_eventSource,
                eventHandler = this,
                eventName = eventName,
                id = id,
                guiEvent = isControl,
                args = args
            };
            if (m_eventSource.GetCreatingThread() == CurrentThread.GetId())
            {
                DeliverEvent(ed);
                return;
            }

            ed.autoResetEvent = new AutoResetEvent(false);
            GCHandle handle = GCHandle.Alloc(ed);
            try
            {
                DskParam param = new DskParam();
                DskParam ret = new DskParam();
                new Convert(null).ToDskParam(GCHandle.ToIntPtr(handle), &param);
                // Waits only when the host took the request, which then always ends in Set.
                if (Global.CallBack(id, DskHost.ThreadJump, &param, &ret, eventName, null) == 0)
                {
                    ed.autoResetEvent.WaitOne();
                }
            }
            finally
            {
                handle.Free();
                ed.autoResetEvent.Close();
            }
        }

        /// <summary>
        /// Calls the host back under the handler's name with the event name and the event's
        /// arguments in host cells; objects go as host oids.
        /// </summary>
        unsafe public void DeliverEvent(EventData ed)
        {
            int count = ed.args.Length + 1;
            DskParam* cells = stackalloc DskParam[count];
            DskParam list = new DskParam { format = DskParam.ParamList, length = count, body = (IntPtr) cells };
            DskParam ret = new DskParam();
            try
            {
                Convert converter = new Convert(ed.obj.CreateJomInstance);
                converter.ToDskParam(ed.eventName, &cells[0]);
                for (int i = 1; i < count; i++)
                {
                    converter.ToDskParam(ed.args[i - 1], &cells[i]);
                }
                this.CallBack(DskHost.Event, &list, &ret, this.jadeHandlerName, null);
            }
            catch (Exception exception)
            {
                ed.obj.ReportError(exception, 0x38f3, this.jadeHandlerName, null);
            }
            finally
            {
                for (int i = 0; i < count; i++)
                {
                    Marshal.FreeHGlobal(cells[i].body);
                }
            }
        }
    }
}
