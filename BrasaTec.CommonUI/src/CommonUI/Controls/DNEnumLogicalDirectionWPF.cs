/*
 * Two directions with implicit values, so Backward is 0 and Forward is 1.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumLogicalDirectionWPF
	{
		Backward,
		Forward
	} /* enum DNEnumLogicalDirectionWPF */
} /* BrasaTec.CommonUI.Controls */
