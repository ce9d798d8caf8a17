namespace brarozo.thM.state.utils
{
	using System.Collections.Generic;
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight.chr;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 銃口から弾を発射する関数 (<see cref="GunPortUtils"/>.shotGunPort～)
	/// </summary>
	internal delegate void GunPortMethod(CCharacter character, int bulletRank,
		IState mainState, IState animeState, Vector2 position, Vector2 velocity,
		float angle, AngleType angleType, string seName, Dictionary<string, object> args);
}
