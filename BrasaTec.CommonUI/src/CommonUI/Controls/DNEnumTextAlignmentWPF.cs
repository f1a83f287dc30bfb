/*
 * Four text alignments with implicit values, Left at 0 through Justify at 3.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumTextAlignmentWPF { Left, Right, Center, Justify } /* enum DNEnumTextAlignmentWPF */
} /* BrasaTec.CommonUI.Controls */
