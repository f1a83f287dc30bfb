/*
 * Three visibility states with implicit values: Visible 0, Hidden 1 and Collapsed 2.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumVisibilityWPF { Visible, Hidden, Collapsed } /* enum DNEnumVisibilityWPF */
} /* BrasaTec.CommonUI.Controls */
