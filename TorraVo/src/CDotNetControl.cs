/*
 * Proxy for a hosted Windows Forms control: it keeps its own id map, reports type 0 and sends
 * callbacks through Global.CallBackGui, so they run on the thread that owns the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorraVo
{
    public class CDotNetControl : CDotNetObject
    {
        public CDotNetControl(int id) : base(id)
        {
            this.SetDotNetId(id);
        }

        /// <summary>
        /// The base constructor calls this override after it sets m_id, so GetId already works
        /// here. A control is therefore placed only in g_ControlId2Proxy and never in g_Id2Proxy. A
        /// repeated id throws ArgumentException from Dictionary.Add.
        /// </summary>
        public override void AddToIdMap()
        {
            Global.GetGlobals().g_ControlId2Proxy.Add(this.GetId(), this);
        }

        unsafe public override int CallBack(int command, DskParam* pParam, DskParam* pRetn, string name, ShortDskObjectId* pOid)
        {
            return Global.CallBackGui(GetId(), command, pParam, pRetn, name, pOid);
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
            Global.GetGlobals().g_ControlId2Proxy.Remove(this.GetId());
        }

        public Control GetHostedControl()
        {
            // Returns null when the target is not a Control, and CallBackGui then calls the host
            // directly.
            return GetTarget() as Control;
        }
    }
}
