/*
 * Proxy for one .NET object that the host holds under an integer id. The constructor registers the
 * proxy in the global id map. SetTarget stores the wrapped object, SetJadeOid then pairs it with a
 * host oid in the global mapper, and DestroyObject undoes both before disposing the target.
 * Per-event handlers live in m_eventHandlers: the first RegisterForEvent creates one, and
 * UnRegisterForEvent or EndAllEvents tears it down. The Get* helpers read a Color, a Font or a
 * simple value from the target and return 0 or an error code.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace TorraVo
{
    public partial class CDotNetObject : Root
    {
        private Int32 m_id;

        /// <summary>
        /// The wrapped object. GetType stores a Type here rather than an instance.
        /// </summary>
        private object m_object;

        private CDotNetObject m_owner;

        private unsafe void* pProcessAgent;

        // EventHandlers with key: Event name, Value: EventHandler
        private readonly Dictionary<string, EventHandler> m_eventHandlers = new Dictionary<string, EventHandler>();

        /// <summary>
        /// m_id is set before the virtual AddToIdMap call, so an override already sees the id. A
        /// repeated id throws ArgumentException.
        /// </summary>
        public CDotNetObject(int id)
        {
            this.m_id = id;
            this.AddToIdMap();
        }

        public virtual void AddToIdMap()
        {
            Global.GetGlobals().g_Id2Proxy.Add(this.m_id, this);
        }

        unsafe public override int CallBack(int command, DskParam* pParam, DskParam* pReturn, string name, ShortDskObjectId* pOid)
        {
            return Global.CallBack(this.GetId(), command, pParam, pReturn, name, pOid);
        }

        /// <summary>
        /// 1 marks a plain object; CDotNetControl reports 0.
        /// </summary>
        public virtual int DotNetType()
        {
            return 1;
        }

        public virtual int GetId()
        {
            return this.m_id;
        }

        public virtual void RemoveFromIdMap()
        {
            Global.GetGlobals().g_Id2Proxy.Remove(this.m_id);
        }

        public void DeleteJomObject()
        {
        }

        public void DestroyObject()
        {
            // Both maps are cleared before Dispose runs, so a failing Dispose still leaves the
            // proxy unregistered. The exception is logged and reported, not rethrown.
            try
            {
                this.RemoveFromIdMap();
                Global.GetGlobals().g_ObjectMapper.Remove(this.m_object);
                IDisposable disposableTarget = this.m_object as IDisposable;
                if (disposableTarget != null)
                {
                    disposableTarget.Dispose();
                }
            }
            catch (Exception exception)
            {
                Global.Log(string.Format("Failed to dispose .NET object. {0}", exception.Message));
                this.ReportError(exception, 0x38f8, null, null);
            }
            // Runs even when the target's cleanup failed.
            IDisposable disposable = this as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        public int GetType(string AsmName, string TypName)
        {
            Type type;
            try
            {
                // Builds an assembly-qualified name: TypName System.Drawing.Font with AsmName
                // System.Drawing gives "System.Drawing.Font, System.Drawing".
                type = Type.GetType(TypName + ", " + AsmName);
                // The Type object itself becomes the target, not an instance of that type.
                this.m_object = type;
                if (type.Equals(null))
                {
                    return 0x38f1;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and passed to ReportError with 0x38f1; a return of 0
                // means success.
                Global.Log(string.Format("Failed to create .NET object. {0}", exception.Message));
                return this.ReportError(exception, 0x38f1, null, null);
            }
            return 0;
        }

        public EventHandler FindEvent(string key)
        {
            EventHandler eventHandler = null;

            // TryGetValue leaves the out value null on a miss, so an unknown name returns null.
            m_eventHandlers.TryGetValue(key, out eventHandler);

            return eventHandler;
        }

        public Int32 GetDotNetId()
        {
            return this.m_id;
        }

        public Object GetTarget()
        {
            return m_object;
        }

        /// <summary>
        /// This method and Invoke below cast the untyped pointers and forward them to the DskParam*
        /// overloads.
        /// </summary>
        unsafe public int ImplementedEvents(void* pParams, void* pReturn)
        {
            return this.ImplementedEvents((DskParam*) pParams, (DskParam*) pReturn);
        }

        unsafe public int Invoke(void* pParams, void* pReturn)
        {
            return this.Invoke((DskParam*) pParams, (DskParam*) pReturn);
        }

        public int RegisterForEvent(string eventName, string handlerName, [MarshalAs(UnmanagedType.U1)] bool enable)
        {
            EventHandler eventHandler = null;

            // Only the first call for an event name builds and attaches a handler. Later calls
            // change only enabled, so a different handlerName is ignored.
            if (!m_eventHandlers.TryGetValue(eventName, out eventHandler))
            {
                eventHandler = new EventHandler(this, eventName);
                eventHandler.jadeHandlerName = handlerName;
                // Initialize attaches the delegate before the Add below, so if it throws, nothing
                // is stored under this name.
                eventHandler.Initialize();

                m_eventHandlers.Add(eventName, eventHandler);
            }
            
            eventHandler.enabled = enable;

            return 0;
        }

        public int ReportError(int jadeError, string pItem)
        {
            return this.ReportError(null, jadeError, pItem, null);
        }

        public void SetTarget(object obj)
        {
            this.m_object = obj;
        }

        public void SetDotNetId(Int32 id)
        {
            this.m_id = id;
        }

        public void SetJadeOid(ManagedShortOid pRuntimeOid)
        {
            // Pairs the current target with the oid, so SetTarget must come first. A target that
            // is already mapped is re-paired with this oid.
            Global.GetGlobals().g_ObjectMapper.Add(this.m_object, pRuntimeOid);
        }

        // required for System.Drawing.Color
        unsafe public int GetColor(uint* color)
        {
            try
            {
                // Unboxing throws when the target is null or not a Color, and both cases return
                // 0x38f3. Red goes in the low byte, then green, then blue: R=0x12, G=0x34, B=0x56
                // gives 0x563412.
                Color clr = (Color) m_object;
                *color = (uint) (clr.R | clr.G * 0x100 | clr.B * 0x10000);
            }
            catch (SystemException exception)
            {
                return this.ReportError(exception, 0x38f3, null, null);
            }
            return 0;
        }

        // Required for System.Drawing.Font
        public int GetFont(ref string fontName, ref float pointSize, ref bool bold, ref bool italic, ref bool strikeout, ref bool underline)
        {
            try
            {
                // Any other target fails this cast with InvalidCastException before an output is
                // written, and the result is reported as 0x38f3.
                Font fnt = (Font) m_object;
                fontName = fnt.Name;
                pointSize = fnt.SizeInPoints;
                bold = fnt.Bold;
                italic = fnt.Italic;
                strikeout = fnt.Strikeout;
                underline = fnt.Underline;
            }
            catch (SystemException exception)
            {
                return this.ReportError(exception, 0x38f3, null, null);
            }
            return 0;
        }

        unsafe public int GetBoxed(DskParam* dp)
        {
            try
            {
                // A null target makes GetType throw NullReferenceException, which is reported
                // through the catch.
                Object obj = m_object;
                Type type = obj.GetType();

                // Accepted values are primitives, DateTime, String, Decimal, DateTimeOffset and
                // byte arrays. Any other type returns 0x38f3 directly, without calling
                // ReportError.
                if (!((type.IsPrimitive)
                    || (type == typeof(DateTime))
                    || (type == typeof(String))
                    || (type == typeof(Decimal))
                    || (type == typeof(DateTimeOffset))))
                {
                    if (type.IsArray)
                    {
                        if (type.GetElementType() == typeof(Byte))
                        {
                            // A byte[] goes through ArrayToDskParam. Arrays of any other element
                            // type fall through to the error return.
                            new Convert(null).ArrayToDskParam(obj, dp, true);
                            return 0;
                        }
                    }
                    return 0x38f3; // error value not supported
                }
                new Convert(null).ToDskParam(obj, dp, true);
            }
            catch (SystemException exception)
            {
                return this.ReportError(exception, 0x38f3, null, null);
            }
            return 0;
        }

        public int EndAllEvents()
        {
            // The keys are copied first because UnRegisterForEvent removes entries, and changing a
            // Dictionary while enumerating it throws InvalidOperationException.
            foreach (var key in new List<string>(m_eventHandlers.Keys))
            {
                UnRegisterForEvent(key);
            }

            return 0;
        }

        public int UnRegisterForEvent(string eventName)
        {
            EventHandler eventHandler = null;

            // An unknown name is ignored and still returns 0.
            if (m_eventHandlers.TryGetValue(eventName, out eventHandler))
            {
                // The handler is disabled before it is detached, then dropped from the map, so a
                // later RegisterForEvent builds a fresh one.
                eventHandler.enabled = false;

                eventHandler.RemoveDynamicEventHandler();

                m_eventHandlers.Remove(eventName);
            }

            return 0;
        }

        unsafe private int InvokeMethod(object obj, string memberName, Convert converter, DskParam* pParams, DskParam* pReturn)
        {
            // Dispatch uses the object's runtime type.
            Type targetType = obj.GetType();
            return this.InvokeMethod(targetType, obj, memberName, converter, pParams, pReturn);
        }
    }
}
