/*
 * Four refresh options numbered 0 to 3, with Normal as the default value.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumWebBrowserRefreshOption
	{ Normal, IfExpired, Continue, Completely } /* enum DNEnumWebBrowserRefreshOption */
} /* BrasaTec.CommonUI.Controls */
