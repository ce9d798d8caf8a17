/*
 * Reference kinds for a gun port's angle, from fixed and relative to aimed at the player.
 */
namespace brarozo.thM.state.utils
{
	/// <summary>
	/// 銃口の角度の基準
	/// </summary>
	internal enum AngleType
	{
		ABSOLUTE, RELATIVE, PARENT_RELATIVE, AIM_PLAYER, AIM_PLAYER_FORWARD, AIM_PLAYER_BEHIND,
		AIM_PLAYER_STEPWISE_NARROW, AIM_PLAYER_STEPWISE_MIDDLE, AIM_PLAYER_STEPWISE_WIDE
	}
}
