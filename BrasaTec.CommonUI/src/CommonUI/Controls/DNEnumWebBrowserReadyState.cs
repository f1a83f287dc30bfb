/*
 * Five load stages in declared order, from Uninitialized at 0 to Complete at 4.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumWebBrowserReadyState
	{
		Uninitialized, Loading, Loaded, Interactive, Complete,
	} /* enum DNEnumWebBrowserReadyState */
} /* BrasaTec.CommonUI.Controls */
