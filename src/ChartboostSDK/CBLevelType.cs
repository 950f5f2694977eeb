/*
 * Names the kinds of progress level that can be reported.
 */
namespace ChartboostSDK
{
	public enum CBLevelType
	{
		/// <summary>
		/// Starts at 1, so 0 has no name and the others run from 2 to 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}
}
