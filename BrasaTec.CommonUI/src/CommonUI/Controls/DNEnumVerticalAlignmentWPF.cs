/*
 * Four vertical placement options numbered 0 to 3; Top is the default value.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumVerticalAlignmentWPF { Top, Center, Bottom, Stretch } /* enum DNEnumVerticalAlignmentWPF */
} /* BrasaTec.CommonUI.Controls */
