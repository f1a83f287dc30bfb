/*
 * Four scroll bar visibility settings; Disabled is 0, so it is the default value.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumScrollBarVisibilityWPF
	{ Disabled, Auto, Hidden, Visible } /* enum DNEnumScrollBarVisibilityWPF */
} /* BrasaTec.CommonUI.Controls */
