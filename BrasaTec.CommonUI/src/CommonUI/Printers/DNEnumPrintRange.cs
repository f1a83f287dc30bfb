/*
 * Print ranges with explicit values; CurrentPage is 0x400000 rather than following SomePages at 2.
 */
namespace BrasaTec.CommonUI.Printers
{
	public enum DNEnumPrintRange { AllPages = 0, Selection = 1, SomePages = 2, CurrentPage = 0x400000 } /* enum DNEnumPrintRange */
} /* BrasaTec.CommonUI.Printers */
