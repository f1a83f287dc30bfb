/*
 * Proxies a .NET control: it registers itself under its id in the shared control-id map and
 * forwards callbacks to the GUI callback with that id.
 */
using System;
using System.Windows.Forms;

namespace TorraVo
{
	public class CDotNetControl : CDotNetObject
	{
		Control m_hostedWinFormsCtrl;

		public CDotNetControl(int id) : base(id)
		{
			SetDotNetId(id);
		}
		
		public override void AddToIdMap()
		{
			Global.GetGlobals().g_ControlId2Proxy.Add(GetId(), this);
		}

		public override unsafe int CallBack(int command, DskParam* pParam, DskParam* pRetn,
			string name, ShortDskObjectId* pOid)
		{
			// KeepAlive keeps this proxy reachable until the GUI callback has returned.
			int rc = Global.CallBackGui (GetId(), command, pParam, pRetn, name, pOid);
			GC.KeepAlive(this);
			return rc;
		}

		public override int GetId()
		{
			return GetDotNetId();
		}
		
		public override int DotNetType()
		{
			return 0;
		}

		public override void RemoveFromIdMap()
		{
			Global.GetGlobals().g_ControlId2Proxy.Remove(GetId());
			GC.KeepAlive(this);
		}

		public Control GetHostedControl()
		{
			return m_hostedWinFormsCtrl;
		}
	}
}
