/*
 * Three spelling reform choices; PreAndPostreform is 0, so it is the default value.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumSpellingReformWPF { PreAndPostreform, Prereform, Postreform } /* enum DNEnumSpellingReformWPF */
} /* BrasaTec.CommonUI.Controls */
