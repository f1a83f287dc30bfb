/*
 * Keeps a process-wide stack of handlers and runs them when the app domain unloads or the process
 * exits. The static constructor creates the lock and the single instance, and the instance
 * constructor subscribes to both events. AddHandler pushes under the lock, and the unload handler
 * enumerates the stack under the same lock, so handlers run newest first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : Stack
	{
		internal static ModuleUninitializer _ModuleUninitializer;

		private static object @lock;

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the handler ahead of time so its code is ready when it runs during
				// unload.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{  
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler eh = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += eh;
			AppDomain.CurrentDomain.ProcessExit += eh;
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				Monitor.Enter(@lock, ref lockTaken);
				foreach (EventHandler handler in this)
				{
					handler(source, arguments);
				}
			}
			finally
			{   
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}  
}
