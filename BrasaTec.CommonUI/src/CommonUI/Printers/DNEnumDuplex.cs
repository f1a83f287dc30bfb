/*
 * Explicit values run from Simplex 1 to Horizontal 3 and Default is -1, so default(DNEnumDuplex)
 * matches no member.
 */
namespace BrasaTec.CommonUI.Printers
{
	public enum DNEnumDuplex { Simplex = 1, Vertical = 2, Horizontal = 3, Default = -1 } /* enum DNEnumDuplex */
} /* BrasaTec.CommonUI.Printers */
