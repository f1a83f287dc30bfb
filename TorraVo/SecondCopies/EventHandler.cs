using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;

namespace TorraVo
{
	public partial class EventHandler : Root
	{
		bool m_enabled;
	
		public bool enabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_enabled; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_enabled = value; }
		}
	
		string m_eventName;
		
		string m_jadeEventMethodName;
		public string jadeHandlerName
		{
			get { return m_jadeEventMethodName; }
			set { m_jadeEventMethodName = value; }
		}
	
		Delegate m_delegate;
	
		public CDotNetObject m_eventSource;
		public string m_eventType;
	
		public EventHandler(CDotNetObject eventSource, string eventName) 
		{
			m_eventSource = eventSource;
			m_eventName = eventName;
		}
	
		/// <summary>
		/// Forwards the callback to the event source, so the host sees it under the source's
		/// identity; KeepAlive holds this handler until the call has returned.
		/// </summary>
		public override unsafe int CallBack(int command, DskParam* pParam, DskParam* pRetn,
			string name, ShortDskObjectId* pOid)
		{
			int rc = m_eventSource.CallBack(command, pParam, pRetn, name, pOid);
			GC.KeepAlive(this);
			return rc;
		}
	
		#region Handle a winforms event
		/// <summary>
		/// Builds a method whose parameters match the event's delegate and packs every event
		/// argument into an object[] for CommonEventHandler. The event name must exist on the
		/// target's type, or eventInfo is null and the next line throws.
		/// </summary>
		public void CreateDynamicEventHandler()
		{
			//Get the EventInfo object from the Type object.
			EventInfo eventInfo =
				m_eventSource.GetTarget().GetType().GetEvent(m_eventName);

			Type eventHandlerType =
				eventInfo.EventHandlerType;

			MethodInfo methInfoDelegate =
					eventHandlerType.GetMethod("Invoke");

			// This only logs; a null Invoke still throws at the next line.
			if (methInfoDelegate == null)
				Debug.Print("Not a delegate.");

			Debug.Print("Return type {0}", new object[] {methInfoDelegate.ReturnType});

			foreach (ParameterInfo paraminfo in methInfoDelegate.GetParameters())
				Debug.Print("param {0}", new object[] {paraminfo.ParameterType});

			// Exact type match only, so a subclass of CDotNetControl counts as a non-control.
			bool isControl = m_eventSource.GetType() == typeof(CDotNetControl);

			// Must match the CommonEventHandler overload (name, id, isControl, args) exactly, or
			// GetMethod returns null and the emitted call fails.
			Type[] argTypes = new Type[] {typeof(string), typeof(int), typeof(bool), typeof(object[]) };

			MethodInfo methInfoChangeEvent =
				typeof(EventHandler).GetMethod("CommonEventHandler", argTypes);

			//set up a reflection print message to check signatures
			Type[] argTypesPrint = new Type[] {typeof(String)};
			MethodInfo methInfoPrint =
			typeof(Debug).GetMethod("Print", argTypesPrint);
			
			ParameterInfo[] param = methInfoChangeEvent.GetParameters();

			Debug.Print("Return type {0}", new object[] {	methInfoChangeEvent.ReturnType});

			for (int i = 0; i < param.Length; i++) 
				Debug.Print("param {0}", new object[] {	param[i].ParameterType	});

			//Dynamically build a methodinfo object from the delegate
			Type[] arParams = 
				GetDelegateParameterTypes (eventHandlerType);

			// Parameter 0 is the EventHandler instance that CreateDelegate binds below, so
			// arParams has one more entry than the event delegate. Owner typeof(EventHandler) lets
			// the IL call members of this class.
			DynamicMethod dynamicMethod = 
				new DynamicMethod ("JadeDynamicMethodToCallCommonEventHandler", typeof (void), arParams, typeof (EventHandler));

			ILGenerator ilGenerator = 
				dynamicMethod.GetILGenerator();

			// Local 0 holds the argument array; Ldloc_0 and Stloc_0 below rely on it being the
			// only local.
			ilGenerator.DeclareLocal(typeof(object[]));
			
			// At this point we have (arParams.Length-1) event handler arguments 

			// Create an object array of size (arParams.Length-1)
			ilGenerator.Emit (OpCodes.Ldc_I4, arParams.Length-1);	
			ilGenerator.Emit (OpCodes.Newarr, typeof (object));	
			ilGenerator.Emit (OpCodes.Stloc_0);

			// Store the arguments that were passed to our dynamic event handler (all of them)
			for (int i = 1; i < arParams.Length; i++) 
			{
				// Ldarg_S takes a byte index, so this throws for events with more than 255
				// parameters.
				byte offsetInEvnPara = Convert.ToByte (i);

				ilGenerator.Emit (OpCodes.Ldloc_0);		// the array
				ilGenerator.Emit (OpCodes.Ldc_I4, i-1);		// index into array
				// Argument i lands at slot i-1. For (object sender, EventArgs e), arParams.Length
				// is 3, the array has 2 slots, and args 1 and 2 go to indexes 0 and 1.
				ilGenerator.Emit (OpCodes.Ldarg_S, offsetInEvnPara);	// push original argument
				
				// a ByRef parameter is a pointer: load the value it points at
				Type argType = arParams[i];
				if (argType.IsByRef)
				{
					argType = argType.GetElementType ();
					ilGenerator.Emit (OpCodes.Ldobj, argType);
				}

				// box if necessary
				if (argType.IsValueType)
					ilGenerator.Emit (OpCodes.Box, argType);	

				// Stelem_Ref needs a reference, so value types are boxed first.
				ilGenerator.Emit (OpCodes.Stelem_Ref);	// store in array
				
			}
			
			// Push onto the stack all arguments that we are going to 
			// pass to our common method, CommonEventHandler
			ilGenerator.Emit (OpCodes.Ldarg_0);	// our event handler, i.e. 'this'
			// The name and id are baked into the IL as constants, so later changes to m_eventName
			// or the id do not affect an already-wired handler.
			ilGenerator.Emit (OpCodes.Ldstr, m_eventName);

			if (isControl) 
				ilGenerator.Emit (OpCodes.Ldc_I4, this.m_eventSource.GetDotNetId());
			else
				ilGenerator.Emit (OpCodes.Ldc_I4, this.m_eventSource.GetDotNetId());

			if (isControl) 
				ilGenerator.Emit (OpCodes.Ldc_I4_1);
			else
				ilGenerator.Emit (OpCodes.Ldc_I4_0);

			// This Debug.Print call consumes its own string before the array is pushed, so the
			// stack holds only the four CommonEventHandler arguments when that call is made.
			ilGenerator.Emit (OpCodes.Ldstr, "Call common method");
			ilGenerator.EmitCall (OpCodes.Call, methInfoPrint, null);

			ilGenerator.Emit (OpCodes.Ldloc_0);	// our event handler arguments in object[] 
			ilGenerator.EmitCall(OpCodes.Call, methInfoChangeEvent, null);
			ilGenerator.Emit(OpCodes.Ret);

			//Create a delegate from the methodinfo object
			m_delegate =
				dynamicMethod.CreateDelegate(eventHandlerType, this);

			Debug.Print("IsPublic {0}", new object[] {dynamicMethod.IsPublic});
			Debug.Print("IsStatic {0}", new object[] { dynamicMethod.IsStatic });
			Debug.Print("Name {0}", new object[] {dynamicMethod.Name});

			ParameterInfo[] parameters = dynamicMethod.GetParameters();

			Debug.Print("dyna mth Return type {0}", new object[] {dynamicMethod.ReturnType});

			for (int i = 0; i < parameters.Length; i++) 
				Debug.Print("dyna mth param {0}", new object[] {parameters[i].ParameterType});

			//Wire our dynamic event handler to the winforms event, assuming the dynamic method matches the delegate
			eventInfo.AddEventHandler(m_eventSource.GetTarget(), m_delegate);

			GC.KeepAlive(this);

		}
		#endregion
	
		public void Initialize()
		{
			CreateDynamicEventHandler();
		}
		
		#region Helper functions for dynamic events
		/// <summary>
		/// Returns the delegate's parameter types with EventHandler prepended at index 0, for a
		/// closed-over instance. For EventHandler(object, EventArgs) the result is {EventHandler,
		/// object, EventArgs}.
		/// </summary>
		public Type[] GetDelegateParameterTypes(Type d)
		{
			// Only logs; d is still used below.
			if (d.BaseType != typeof(MulticastDelegate))
				Debug.Print("Not a delegate.");

			MethodInfo methInfoDelegate =
					d.GetMethod("Invoke");

			if (methInfoDelegate == null)
				Debug.Print("Not a delegate.");

			ParameterInfo[] paramInfo =
				methInfoDelegate.GetParameters();

			//Copy the parameter types to a Type array and return it to
			//the caller.
			Type[] paramsType = new Type[paramInfo.Length+1];
			paramsType[0] = typeof(EventHandler);
			
			int i=0;
			for (;i<paramInfo.Length;i++) 
			{    
				if (paramInfo[i].ParameterType.IsByRef)
				{
					Type paramByRef = paramInfo[i].ParameterType;
					int j = i + 1;
					paramsType[j] = paramByRef;
				}
				else
				{
					Type paramByVal = paramInfo[i].ParameterType;
					int j = i + 1;
					paramsType[j] = paramByVal;
				}

			}

			GC.KeepAlive(this);

			return paramsType;
		}

		public Type GetDelegateReturnType(Type d)
		{
			if (d.BaseType != typeof(MulticastDelegate))
				Debug.Print("Not a delegate.");

			MethodInfo methInfoDelegate =
					d.GetMethod("Invoke");

			if (methInfoDelegate == null)
				Debug.Print("Not a delegate.");

			Type returnType = methInfoDelegate.ReturnType;

			GC.KeepAlive(this);
			return returnType;  
		}
		#endregion

		public void RemoveDynamicEventHandler()
		{
			EventInfo eventInfo =
				m_eventSource.GetTarget().GetType().GetEvent(m_eventName);

			// Only detaches if m_delegate is the instance added earlier; with no prior add it is
			// null and nothing is removed.
			eventInfo.RemoveEventHandler(m_eventSource.GetTarget(), m_delegate);

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Thread jump
		/// </summary>
		public unsafe int ThreadJump(DskHandle* handle, void* pParam)
		{
			// pParam must be a GCHandle to an EventData made with GCHandle.ToIntPtr. The handle is
			// not freed here.
			IntPtr fromPtr = new IntPtr(pParam);
			GCHandle gchSelf = GCHandle.FromIntPtr(fromPtr);
			EventData ed = (EventData)gchSelf.Target;

			DeliverEvent(ed);
		
			//signal that the dispatched event is done
			ed.autoResetEvent.Set();

			GC.KeepAlive(this);
			return 0;
		}
	}
}
