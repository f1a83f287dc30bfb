namespace BrasaTec.CommonUI.Controls
{
	/// <summary>
	/// No is 0, so a default-initialised field means No.
	/// </summary>
	public enum DNEnumRightToLeft { No, Yes, Inherit } /* enum DNEnumRightToLeft */
} /* BrasaTec.CommonUI.Controls */
