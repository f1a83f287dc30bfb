/*
 * Three text wrapping modes; WrapWithOverflow is declared first, so it is the default.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumTextWrappingWPF { WrapWithOverflow, NoWrap, Wrap } /* enum DNEnumTextWrappingWPF */
} /* BrasaTec.CommonUI.Controls */
