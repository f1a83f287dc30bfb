/*
 * Five image sizing modes, numbered implicitly from Normal at 0 to Zoom at 4.
 */
namespace BrasaTec.CommonUI.Controls
{
	public enum DNEnumPictureBoxSizeMode { Normal, StretchImage, AutoSize, CenterImage, Zoom } /* enum DNEnumPictureBoxSizeMode */
} /* BrasaTec.CommonUI.Controls */
