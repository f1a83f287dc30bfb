/*
 * Hooks a .NET event on a proxy's target to a handler that is generated at runtime.
 * RegisterForEvent creates one EventHandler per event name. Initialize builds a DynamicMethod
 * whose signature matches the event's delegate. That method packs every event argument into an
 * object array and calls CommonEventHandler with the event name, the source's id and whether the
 * source is exactly a CDotNetControl. The generated delegate is bound to this handler, attached to
 * the target and kept in m_delegate, so RemoveDynamicEventHandler can detach that same instance.
 * ThreadJump delivers an EventData passed through a GCHandle and then signals its AutoResetEvent.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Threading;


namespace TorraVo
{
    /// <summary>
    /// Carries one event occurrence to ThreadJump through a GCHandle; ThreadJump sets
    /// autoResetEvent once DeliverEvent has returned.
    /// </summary>
    public class EventData
    {
        public CDotNetObject       obj;
        public EventHandler        eventHandler;
        public string              eventName;
        public Int32               id;
        public bool                guiEvent;
        public object[]            args;
        public AutoResetEvent      autoResetEvent;
    }

    public partial class EventHandler : Root
    {
        /// <summary>
        /// RegisterForEvent sets this and UnRegisterForEvent clears it. The generated IL does not
        /// test it itself.
        /// </summary>
        private bool   m_enabled;

        private string m_eventName;
        
        private string m_jadeEventMethodName;

        /// <summary>
        /// The exact delegate attached in CreateDynamicEventHandler; detaching needs this same
        /// instance.
        /// </summary>
        private Delegate m_delegate;

        public CDotNetObject m_eventSource;
        
        public string m_eventType;

        public bool enabled {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_enabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_enabled = value;
            }
        }

        public string jadeHandlerName
        {
            get { return m_jadeEventMethodName;}
            set { m_jadeEventMethodName = value;}
        }

        public EventHandler(CDotNetObject eventSource, string eventName)
        {
            m_eventSource = eventSource;
            m_eventName = eventName;
        }

        /// <summary>
        /// Forwards to the event source, so a control source goes through CallBackGui and any other
        /// source goes through Global.CallBack.
        /// </summary>
        unsafe public override int CallBack(int command, DskParam* pParam, DskParam* pRetn, string name, ShortDskObjectId* pOid)
        {
            return m_eventSource.CallBack(command, pParam, pRetn, name, pOid);
        }

        public void CreateDynamicEventHandler()
        {
            Type targetType = this.m_eventSource.GetTarget().GetType();
            // GetEvent matches a public event by its exact name and returns null for an unknown
            // name.
            EventInfo eventInfo = targetType.GetEvent(m_eventName);

            Type invoker = eventInfo.EventHandlerType;
            MethodInfo evmi = invoker.GetMethod("Invoke");

            if (evmi == null)
            {
                System.Diagnostics.Debug.Print("Not a delegate.");
            }

            Type evrgType = evmi.ReturnType;
            Debug.Print("Return type {0}", evrgType);
            foreach (ParameterInfo pi in evmi.GetParameters())
            {
                Debug.Print("param {0}", pi.ParameterType);
            }

            // This signature locates CommonEventHandler(string, int, bool, object[]). The IL below
            // must push its arguments in this order after the handler instance.
            Type[] object_delegate_param_types = new Type[4];
            object_delegate_param_types[0] = typeof(string);
            object_delegate_param_types[1] = typeof(int);
            object_delegate_param_types[2] = typeof(bool);
            object_delegate_param_types[3] = typeof(object[]);

            // Inside this namespace EventHandler names this class, not System.EventHandler, so
            // typeof(EventHandler) is the proxy handler type.
            MethodInfo wmi = typeof(EventHandler).GetMethod("CommonEventHandler", object_delegate_param_types);
            Type[] object_print_param_types = new Type[1];
            object_print_param_types[0] = typeof(string);
            MethodInfo w2mi = typeof(Debug).GetMethod("Print", object_print_param_types);
            
            Type[] print_param_types = new Type[2];
            print_param_types[0] = typeof(string);
            print_param_types[1] = typeof(object[]);
            MethodInfo w3mi = typeof(Debug).GetMethod("Print", print_param_types);

            ParameterInfo[] wgp = wmi.GetParameters();
            Debug.Print("Return type {0}", wmi.ReturnType);
            for (int i = 0; i < wgp.Length; i++)
            {
                Debug.Print("param {0}", wgp[i].ParameterType);
            }

            // Slot 0 is this handler and slots 1..n are the event delegate's parameters; for
            // System.EventHandler this gives [EventHandler, object, EventArgs].
            Type[] delegate_param_types = GetDelegateParameterTypes(invoker);

            // Create the event handler.
            DynamicMethod dm = new DynamicMethod("JadeDynamicMethodToCallCommonEventHandler", null, delegate_param_types, typeof(EventHandler));

            // Load hard-coded event name and target id on stack, then call the common handler.
            ILGenerator il = dm.GetILGenerator();            

            il.DeclareLocal(typeof(object[]));                  // obj. array of args
            il.Emit(OpCodes.Ldc_I4, delegate_param_types.Length - 1); // Array length is number of args
            il.Emit(OpCodes.Newarr, typeof(object));            // Create object array.
            il.Emit(OpCodes.Stloc_0);                           // pop array and store in first local var.

            // Worked case for (object sender, EventArgs e): the two-element array gets arg 1 at
            // index 0 and arg 2 at index 1. Slot 0, the handler, is left out.
            for (int i = 1; i < delegate_param_types.Length; i++)
            {
                // Convert.ToByte throws OverflowException above 255, so an event with more than
                // 255 parameters cannot be hooked.
                byte   j = System.Convert.ToByte(i);          // Ldarg_S takes an 8-bit argument index.

                il.Emit(OpCodes.Ldloc_0);                   // Push array onto stack.
                il.Emit(OpCodes.Ldc_I4, i-1);               // Push element index onto stack.
                il.Emit(OpCodes.Ldarg_S, j);                // Push parameter.
                // A by-ref parameter is a pointer: the value it points at is loaded in its place.
                Type argType = delegate_param_types[i];
                // The array receives a copy of the value pointed at, so writes to the array do not
                // flow back into the by-ref argument.
                if (argType.IsByRef)
                {
                    argType = argType.GetElementType();
                    il.Emit(OpCodes.Ldobj, argType);
                }
                // Stelem_Ref needs an object reference, so ints, bools, structs and enums are
                // boxed first. Reference types go in unchanged.
                if (argType.IsValueType)                    // Box value type.
                {
                    il.Emit(OpCodes.Box, argType);
                }
                il.Emit(OpCodes.Stelem_Ref);                // Set array element.
            }

            // Just before the call the stack holds the handler, the event name, the id, the
            // isControl flag and the array, which matches an instance call to CommonEventHandler
            // on arg 0.
            il.Emit(OpCodes.Ldarg_0);                       // push this handler
            il.Emit(OpCodes.Ldstr, m_eventName);            // push event name

            // This tests the exact type, so a subclass of CDotNetControl pushes false. Both
            // branches push the same id.
            if (m_eventSource.GetType() == typeof(CDotNetControl))
            {
                il.Emit(OpCodes.Ldc_I4, m_eventSource.GetDotNetId()); // push target id
                il.Emit(OpCodes.Ldc_I4_1);                  // push isControl bool
            }
            else
            {
                il.Emit(OpCodes.Ldc_I4, m_eventSource.GetDotNetId()); // push target id
                il.Emit(OpCodes.Ldc_I4_0);                  // push isControl bool
            }

            // The Debug.Print call just below consumes this string, so it never reaches
            // CommonEventHandler.
            il.Emit(OpCodes.Ldstr, "Call common method");   // push log message

            il.EmitCall(OpCodes.Call, w2mi, null);          // function print log message
            il.Emit(OpCodes.Ldloc_0);                       // push array
            il.EmitCall(OpCodes.Call, wmi, null);           // function call
            il.Emit(OpCodes.Ret);                           // return
            // Binding this as the first argument closes the delegate over the handler, so its
            // remaining parameters match the event type invoker exactly.
            m_delegate = dm.CreateDelegate(invoker, this);

            Debug.Print("IsPublic {0}", dm.IsPublic);
            Debug.Print("IsStatic {0}", dm.IsStatic);
            Debug.Print("Name {0}", dm.Name);
            ParameterInfo[] parameters = dm.GetParameters();
            Debug.Print("dyna mth Return type {0}", dm.ReturnType);
            for (int p = 0; p < parameters.Length; p++)
            {
                Debug.Print("dyna mth param {0}", parameters[p].ParameterType);
            }

            // AddEventHandler goes through the add accessor on the proxy's current target, so
            // SetTarget must have run before registration.
            eventInfo.AddEventHandler(m_eventSource.GetTarget(), m_delegate);
        }

        public void Initialize()
        {
            CreateDynamicEventHandler();
        }

        // Useful to create a delegate without specifying the delegate return type.
        public Type[] GetDelegateParameterTypes(Type d)
        {
            // Delegate types declared in C# derive directly from MulticastDelegate. This check
            // only logs, and execution continues either way.
            if (d.BaseType != typeof(MulticastDelegate))
                Debug.Print("Not a delegate.");

            MethodInfo mi = d.GetMethod("Invoke");

            if (mi == null)
                Debug.Print("Not a delegate.");

            // The result has pi.Length + 1 entries: the handler that the delegate is closed over,
            // then Invoke's parameters in order.
            ParameterInfo[] pi = mi.GetParameters();
            var parameters = new Type[pi.Length + 1];

            parameters[0] = typeof(EventHandler);

            // By-ref parameters pass through unchanged.
            for (int i = 0; i < pi.Length; i++)
            {
                parameters[i + 1] = pi[i].ParameterType;
            }
            return parameters;
        }

        /// <summary>
        /// Returns Invoke's declared return type, for example void for System.EventHandler.
        /// </summary>
        public Type GetDelegateReturnType(Type d)
        {
            if (d.BaseType != typeof(MulticastDelegate))
                Debug.Print("Not a delegate.");

            MethodInfo mi = d.GetMethod("Invoke");

            if (mi == null)
                Debug.Print("Not a delegate.");

            return mi.ReturnType;
        }

        public void RemoveDynamicEventHandler()
        {
            // Resolves the event by name on the current target before removing m_delegate, so the
            // target must still be the object the delegate was added to.
            Type targetType = this.m_eventSource.GetTarget().GetType();
            EventInfo eventInfo = targetType.GetEvent(m_eventName);
            eventInfo.RemoveEventHandler(m_eventSource.GetTarget(), m_delegate);
        }

        unsafe public int ThreadJump(DskHandle* pHandle, void* pParam)
        {
            // pParam is a GCHandle converted to a pointer, and its Target must be an EventData or
            // the cast throws InvalidCastException.
            EventData ed = (EventData) GCHandle.FromIntPtr(new IntPtr(pParam)).Target;

            DeliverEvent(ed);

            // Runs only after DeliverEvent returns, so a thread waiting on this event resumes once
            // delivery is done.
            ed.autoResetEvent.Set();
            return 0;
        }
    }
}
