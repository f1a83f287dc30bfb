/*
 * Custom is 0, and the named quality levels run negative from Draft at -1 to High at -4.
 */
namespace BrasaTec.CommonUI.Printers
{
	public enum DNEnumPrinterResolutionKind { Custom = 0, High = -4, Medium = -3, Low = -2, Draft = -1 } /* enum DNEnumPrinterResolutionKind */
} /* BrasaTec.CommonUI.Printers */
