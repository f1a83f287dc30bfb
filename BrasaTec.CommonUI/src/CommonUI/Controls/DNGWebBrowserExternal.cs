/*
 * Forwards calls to the DNGWebBrowser given at construction. Each public method calls the
 * same-named method on that control, with no arguments and no checks. The constructor is internal,
 * so only this assembly creates instances, and each one stays bound to one control.
 */
using System.Windows.Forms;
using System.Windows.Threading;
using BrasaTec.Common;

namespace BrasaTec.CommonUI.Controls
{
	/// <summary>
	/// COM visibility is what lets COM callers reach the public methods below.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	public class DNGWebBrowserExternal
    {
		private DNGWebBrowser _myControl;
		internal DNGWebBrowserExternal(DNGWebBrowser myControl)
		{
			_myControl = myControl;
		}

        public void FormComplete()
        {
			_myControl.FormComplete();
        }

		public void FormCancel()
		{
            _myControl.FormCancel();
        }

		public void FormClear()
		{
			_myControl.FormClear();
		}

		public void Action1()
		{
			_myControl.Action1();
		}

		public void Action2()
		{
			_myControl.Action2();
		}

		public void Action3()
		{
			_myControl.Action3();
		}

		public void Action4()
		{
			_myControl.Action4();
		}

		public void Action5()
		{
			_myControl.Action5();
		}

		public void Action6()
		{
			_myControl.Action6();
		}

		public void Action7()
		{
			_myControl.Action7();
		}

		public void Action8()
		{
			_myControl.Action8();
		}

		public void Action9()
		{
			_myControl.Action9();
		}
	}
}
