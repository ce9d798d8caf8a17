/*
 * Spawns enemy bullet patterns from a character's gun ports and decides on which frames they fire.
 * occurGunPortBulletEvent checks the character's frame counter against each event's window and
 * period, then hands the event's data to shotGunPort. shotGunPort calls whatever pattern delegate
 * the data holds, and each shotGunPort* method reads its settings from the args dictionary. The
 * *Way patterns fan out by calling a base pattern again with an absolute angle, the raw offset and
 * a null sound name, so the sound plays once. Every pattern resolves its aim through
 * getGunPortAngle, where an angle of 0 points along negative Y.
 */
namespace brarozo.thM.state.utils
{
	using System;
	using System.Collections.Generic;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 銃口ユーティリティー
	/// </summary>
	static class GunPortUtils
	{
		/// <summary>
		/// 銃口データが割り当てられた銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="gunPortData">銃口データ</param>
		public static void shotGunPort(CCharacter character, int bulletRank, GunPortData gunPortData)
		{
			// Every field of the data is forwarded unchanged to the stored delegate, whose
			// parameter list matches the shotGunPort* methods below. That is how one event can
			// choose any pattern.
			gunPortData.method.Invoke(character, bulletRank, gunPortData.mainState, gunPortData.animeState,
				gunPortData.position, gunPortData.velocity, gunPortData.angle, gunPortData.angleType,
				gunPortData.seName, gunPortData.args);
		}

		/// <summary>
		/// 現在のキャラクターカウンターに基づいて、銃口弾イベントを発生させます。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="eventList">イベントリスト</param>
		public static void occurGunPortBulletEvent(this CCharacter character, List<GunPortBulletEvent> eventList)
		{
			// The counter is read once, so every event in the list is tested against the same
			// frame. Several events can fire on one call, in list order.
			int count = character.counter;
			foreach (GunPortBulletEvent gunPortBulletEvent in eventList)
			{
				// Both ends of the window are inclusive. With startFrame 10 and rangeFrame 20, the
				// frames from 10 to 30 qualify.
				if (gunPortBulletEvent.startFrame <= count && count <= gunPortBulletEvent.startFrame + gunPortBulletEvent.rangeFrame)
				{
					int diff = count - gunPortBulletEvent.startFrame;
					// This fires on every frequency-th frame of the window, starting at its first
					// frame. The modulo is on int, so a frequency of 0 throws
					// DivideByZeroException.
					if (diff % gunPortBulletEvent.frequency == 0)
					{
						// The rank counts shots within the window. With startFrame 10 and
						// frequency 5, frames 10, 15, 20, 25 and 30 give ranks 0 to 4.
						int bulletRank = diff / gunPortBulletEvent.frequency;
						shotGunPort(character, bulletRank, gunPortBulletEvent.gunPortData);
					}
				}
			}
		}

		/// <summary>
		/// 弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター[未使用]</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名[未使用]</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortNone(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
		}

		/// <summary>
		/// 直線的な銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortLine(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float wideRate, accelRate;
			try
			{
				// The casts unbox, so each value must be stored as exactly that type. A boxed 3.0f
				// under "num" or a boxed double under "wideRate" raises InvalidCastException
				// rather than being converted.
				num = (int)args["num"];
				wideRate = (float)args["wideRate"];
				accelRate = (float)args["accelRate"];
			}
			catch (KeyNotFoundException)
			{
				// A missing key or a wrongly typed value ends the call silently, with no bullets
				// and no sound. The same handling is repeated in every pattern below.
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			// position is an offset from the character. The Way patterns rely on this and pass the
			// raw offset back in, so the character position is added only once.
			Vector2 finalPosition = character.position + position;
			float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition);
			// The velocity rotated by the aim angle gives the direction the bullets are spaced
			// along. The spacing scales with the velocity's length.
			Vector2 upVelocity = Vector2.Transform(velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, playerAngle));
			for (int index = 0; index < num; ++index)
			{
				// Bullets form a line starting at the port. For example, num 3, wideRate 2 and
				// velocity (0,4) rotated by angle 0 give offsets of 0, 8 and 16 units.
				Vector2 diff = upVelocity * wideRate * index;
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition + diff);
				shot.vector2Angle = shot.convertToAngleNOOP;
				// The unrotated velocity is stored and the heading is set separately through
				// angle. With accelRate 0.5, indices 0, 1 and 2 get 1, 1.5 and 2 times the base
				// speed.
				shot.velocity = velocity + velocity * accelRate * index;
				shot.angle = playerAngle;
			}
			// A null seName means no sound. The fan patterns pass null to their inner calls for
			// this reason.
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 直線円形の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortLineWay(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int way, rankRate;
			float spread, rankAccelRate;
			try
			{
				way = (int)args["way"];
				spread = (float)args["spread"];
				rankAccelRate = (float)args["rankAccelRate"];
				// The rank is offset by one, so the first shot of an event (rank 0) is already
				// boosted. For example, rankAccelRate 0.1 at rank 2 gives the base velocity times
				// 1.3.
				rankRate = bulletRank + 1;
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			// endAngle is the resolved aim minus half the spread, which is one edge of the fan.
			float endAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			// An odd way count adds one extra line, aimed at endAngle. The inner call reads num,
			// wideRate and accelRate from the same args, so those keys must also be present.
			if (way % 2 == 1)
			{
				shotGunPortLine(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, endAngle, AngleType.ABSOLUTE, null, args);
			}
			// The loop runs i from way/2-1 down to 0 and emits two lines per step. For way 1,
			// way/2 is 0 and the loop does not run.
			for (int i = way / 2; --i >= 0; )
			{
				float theta = CInterpolate.lerpClampLinear(0, spread, i, way / 2) + endAngle;
				shotGunPortLine(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, theta, AngleType.ABSOLUTE, null, args);
				// 2*endAngle+spread-theta mirrors theta about endAngle+spread/2, the resolved aim.
				// Each pair is therefore symmetric around the aim.
				shotGunPortLine(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, 2.0f * endAngle + spread - theta, AngleType.ABSOLUTE, null, args);
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 横広の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortHorizontal(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float wideRate, accelRate;
			try
			{
				num = (int)args["num"];
				wideRate = (float)args["wideRate"];
				accelRate = (float)args["accelRate"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition);
			// An odd count puts one bullet at the port itself. The pairs below fill in the rest.
			if (num % 2 == 1)
			{
				CShot centerShot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition);
				centerShot.vector2Angle = centerShot.convertToAngleNOOP;
				centerShot.velocity = velocity;
				centerShot.angle = playerAngle;
			}
			// The quarter-turn rotation makes the spacing run across the firing direction instead
			// of along it.
			Vector2 upVelocity = Vector2.Transform(velocity,
				Quaternion.CreateFromAxisAngle(Vector3.UnitZ, playerAngle + MathHelper.PiOver2));
			// The shift halves num with rounding down. For example, num 5 gives a centre bullet
			// plus two pairs, and num 4 gives two pairs with no centre.
			int endNumber = num >> 1;
			for (int index = 0; index < endNumber; ++index)
			{
				// The pairs start one spacing step out, at offsets ±1 and ±2 steps for num 5. Each
				// step outward adds accelRate times the base velocity.
				Vector2 diff = upVelocity * wideRate * (index + 1);
				CShot shot1 = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition + diff);
				shot1.vector2Angle = shot1.convertToAngleNOOP;
				shot1.velocity = velocity + velocity * accelRate * (index + 1);
				shot1.angle = playerAngle;
				// The mirrored bullet at finalPosition - diff gets the same velocity and angle as
				// its partner.
				CShot shot2 = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition - diff);
				shot2.vector2Angle = shot2.convertToAngleNOOP;
				shot2.velocity = velocity + velocity * accelRate * (index + 1);
				shot2.angle = playerAngle;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 横広円形の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortHorizontalWay(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int way, rankRate;
			float spread, rankAccelRate;
			try
			{
				way = (int)args["way"];
				spread = (float)args["spread"];
				rankAccelRate = (float)args["rankAccelRate"];
				rankRate = bulletRank + 1;
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			// The fan starts at the aim minus half the spread. The inner calls use absolute
			// angles, so their own angleType is not applied again.
			float endAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			// The loop counts i down from way-1 to 0 and steps the angle with lerpClampLinear from
			// 0 to spread in way steps. Each step spawns a full horizontal row, so the args also
			// need num, wideRate and accelRate.
			for (int i = way; --i >= 0; )
			{
				float theta = CInterpolate.lerpClampLinear(0, spread, i, way) + endAngle;
				// Every row gets the same rank-boosted velocity. The row's own accelRate is then
				// applied on top of that inside the inner call.
				shotGunPortHorizontal(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, theta, AngleType.ABSOLUTE, null, args);
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 円形の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortCircle(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float sizeRate;
			try
			{
				num = (int)args["num"];
				sizeRate = (float)args["sizeRate"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition);
			// The full turn is split evenly. For example, num 4 gives steps of a quarter turn
			// starting at the aim angle. With num 0 the loop does not run.
			float angleDiff = MathHelper.TwoPi / num;
			for (int index = 0; index < num; ++index)
			{
				// Rotating the velocity around the ring gives each bullet's offset direction.
				Vector2 upVelocity = Vector2.Transform(velocity,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, playerAngle + angleDiff * index));
				// The ring radius is sizeRate times the velocity's length, so a faster pattern
				// also spawns on a wider ring.
				Vector2 diff = upVelocity * sizeRate;
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition + diff);
				shot.vector2Angle = shot.convertToAngleNOOP;
				// Only the spawn points form a ring. Every bullet shares the same velocity and the
				// same angle.
				shot.velocity = velocity;
				shot.angle = playerAngle;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 複数円形の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortCircleWay(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int way, rankRate;
			float spread, rankAccelRate;
			try
			{
				way = (int)args["way"];
				spread = (float)args["spread"];
				rankAccelRate = (float)args["rankAccelRate"];
				rankRate = bulletRank + 1;
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float endAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			for (int i = way; --i >= 0; )
			{
				float theta = CInterpolate.lerpClampLinear(0, spread, i, way) + endAngle;
				// Each step spawns a whole ring, so the args also need num and sizeRate.
				shotGunPortCircle(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, theta, AngleType.ABSOLUTE, null, args);
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 縦カーブの銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortVirticalCurve(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float wideRate, accelRate, curve;
			try
			{
				num = (int)args["num"];
				wideRate = (float)args["wideRate"];
				accelRate = (float)args["accelRate"];
				curve = (float)args["curve"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition);
			Vector2 upVelocity = Vector2.Transform(velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, playerAngle));
			for (int index = 0; index < num; ++index)
			{
				Vector2 diff = upVelocity * wideRate * index;
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition + diff);
				shot.vector2Angle = shot.convertToAngleNOOP;
				shot.velocity = velocity + velocity * accelRate * index;
				// Each bullet further down the line turns by another curve. With curve 0.1, index
				// 3 heads 0.3 past the aim.
				shot.angle = playerAngle + curve * index;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 複数でカーブした直線銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortVirticalCurveWay(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int way, rankRate;
			float spread, rankAccelRate;
			try
			{
				way = (int)args["way"];
				spread = (float)args["spread"];
				rankAccelRate = (float)args["rankAccelRate"];
				rankRate = bulletRank + 1;
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float endAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			for (int i = way; --i >= 0; )
			{
				float theta = CInterpolate.lerpClampLinear(0, spread, i, way) + endAngle;
				// Each fanned line also needs num, wideRate, accelRate and curve in the args.
				shotGunPortVirticalCurve(character, bulletRank, mainState, animeState, position,
					velocity + velocity * rankAccelRate * rankRate, theta, AngleType.ABSOLUTE, null, args);
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 直線ハイポトロコイド曲線の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortHypotrochoid(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num, loopNum;
			float maxTheta, rotation, radiusC, radiusM, radiusD, scaleX, scaleY;
			bool isPlayerRelative, isPlayerAim;
			try
			{
				num = (int)args["num"];
				loopNum = (int)args["loopNum"];
				maxTheta = (float)args["maxTheta"];
				rotation = (float)args["rotation"];
				radiusC = (float)args["radiusC"];
				radiusM = (float)args["radiusM"];
				radiusD = (float)args["radiusD"];
				scaleX = (float)args["scaleX"];
				scaleY = (float)args["scaleY"];
				isPlayerRelative = (bool)args["isPlayerRelative"];
				isPlayerAim = (bool)args["isPlayerAim"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			// This adds the heading from the character to the player to the curve's rotation, so
			// the shape turns to face the player.
			if (isPlayerAim)
			{
				rotation += convertToAngleFromVelocity(CPlayer.instance.position - character.position);
			}
			for (int index = 0; index < num; ++index)
			{
				// The parameter keeps advancing across ranks and wraps every loopNum bullets. For
				// example, num 4, loopNum 12 and rank 2 use the steps 8 to 11, each twelfths of
				// maxTheta. A loopNum of 0 throws DivideByZeroException.
				float theta = ((bulletRank * num + index) % loopNum) / (float)loopNum * maxTheta;
				// This is the standard hypotrochoid, with radiusC as the fixed circle, radiusM as
				// the rolling circle and radiusD as the pen distance. The point is scaled per axis
				// and then rotated.
				float x = (radiusC - radiusM) * (float)Math.Cos(theta) + radiusD * (float)Math.Cos((radiusC - radiusM) / radiusM * theta);
				float y = (radiusC - radiusM) * (float)Math.Sin(theta) - radiusD * (float)Math.Sin((radiusC - radiusM) / radiusM * theta);
				x *= scaleX;
				y *= scaleY;
				Vector2 diff = Vector2.Transform(new Vector2(x, y),
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, rotation));
				// After rotation, half of each scale factor is subtracted from the point.
				diff -= new Vector2(scaleX / 2, scaleY / 2);
				// Once this runs, character refers to the player for the rest of the loop. The
				// spawn origin and the aim resolution then both use the player.
				if (isPlayerRelative)
				{
					character = CPlayer.instance;
				}
				// The port offset and the curve point are both added to the character's position.
				Vector2 finalPosition = character.position + position + diff;
				float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition);
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition);
				shot.vector2Angle = shot.convertToAngleNOOP;
				shot.velocity = velocity;
				shot.angle = playerAngle;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// ランダムな銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortRandom(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float accelRate, spread;
			try
			{
				num = (int)args["num"];
				accelRate = (float)args["accelRate"];
				spread = (float)args["spread"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			// The aim is moved back by half the spread so that random angles are added from that
			// edge.
			float playerAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			for (int index = 0; index < num; ++index)
			{
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition);
				shot.vector2Angle = shot.convertToAngleNOOP;
				// The speed and the angle use two separate nextFloat draws, so speed and direction
				// are not linked.
				shot.velocity = velocity + velocity * accelRate * CStaticRandom.random.nextFloat();
				shot.angle = playerAngle + spread * CStaticRandom.random.nextFloat();
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 円弧の銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortWinder(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num, loopCounter;
			float spread, startAngle, rangeAngle;
			try
			{
				num = (int)args["num"];
				spread = (float)args["spread"];
				loopCounter = (int)args["loopCounter"];
				startAngle = (float)args["startAngle"];
				rangeAngle = (float)args["rangeAngle"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float endAngle = startAngle;
			// This selects the current step within a cycle of loopCounter ranks. A loopCounter of
			// 0 throws DivideByZeroException in the modulo.
			int targetLoopCounter = bulletRank % loopCounter;
			int diff = loopCounter / 2;
			// The offset rises during the first half of the cycle and falls during the second.
			// With loopCounter 8 and rangeAngle 1, ranks 0 to 7 give 0, 0.25, 0.5, 0.75, 1, 0.75,
			// 0.5 and 0.25, and then repeat.
			if (targetLoopCounter < diff)
			{
				endAngle += rangeAngle * targetLoopCounter / diff;
			}
			else
			{
				endAngle += rangeAngle - (rangeAngle * (targetLoopCounter - diff) / diff);
			}
			// The swinging offset is applied on top of startAngle and on top of the resolved aim
			// minus half the spread.
			endAngle += getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			for (int index = 0; index < num; ++index)
			{
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition);
				shot.vector2Angle = shot.convertToAngleNOOP;
				shot.velocity = velocity;
				// A fan of num bullets is built from the swung edge with lerpClampLinear, all at
				// the same velocity.
				shot.angle = CInterpolate.lerpClampLinear(0, spread, index, num) + endAngle;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 銃口から弾を発射します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="bulletRank">現在の弾ランク[未使用]</param>
		/// <param name="mainState">メインステート</param>
		/// <param name="animeState">アニメーションステート</param>
		/// <param name="position">位置</param>
		/// <param name="velocity">速度</param>
		/// <param name="angle">角度</param>
		/// <param name="angleType">角度タイプ</param>
		/// <param name="seName">SEファイル名</param>
		/// <param name="args">パラメータ</param>
		public static void shotGunPortWay(CCharacter character, int bulletRank,
			IState mainState, IState animeState, Vector2 position, Vector2 velocity,
			float angle, AngleType angleType, string seName, Dictionary<string, object> args)
		{
			int num;
			float spread;
			try
			{
				num = (int)args["num"];
				spread = (float)args["spread"];
			}
			catch (KeyNotFoundException)
			{
				return;
			}
			catch (InvalidCastException)
			{
				return;
			}
			Vector2 finalPosition = character.position + position;
			float endAngle = getGunPortAngle(character, angleType, angle, finalPosition) - (spread / 2.0f);
			// A single fan of num bullets starts from endAngle. The angles are stepped with
			// lerpClampLinear from 0 to spread.
			for (int i = num; --i >= 0; )
			{
				CShot shot = CShotManager.enemy.createDelayShot(mainState, animeState, finalPosition);
				shot.vector2Angle = shot.convertToAngleNOOP;
				shot.velocity = velocity;
				shot.angle = CInterpolate.lerpClampLinear(0, spread, i, num) + endAngle;
			}
			if (seName != null)
			{
				CGame.se.play(seName);
			}
		}

		/// <summary>
		/// 銃口タイプの角度終点を取得します。
		/// </summary>
		/// <param name="character">キャラクター</param>
		/// <param name="angleType">銃口タイプ</param>
		/// <param name="angle">角度</param>
		/// <param name="position">銃口の位置</param>
		/// <returns>銃口タイプの角度終点</returns>
		private static float getGunPortAngle(CCharacter character, AngleType angleType, float angle, Vector2 position)
		{
			// result starts as angle, so ABSOLUTE and any value the switch does not handle return
			// the given angle unchanged.
			float result = angle, diff;
			switch (angleType)
			{
				// For RELATIVE, the direction from the character to its port is used. When the
				// port sits on the character, Atan2(0,0) is 0 and the result is the quarter turn
				// plus angle.
				case AngleType.RELATIVE:
					// 相対銃口[キャラクターの絶対座標から指定角度]
					result = convertToAngleFromVelocity(position - character.position) + angle;
					break;
				// For PARENT_RELATIVE, the parent's position is read, so the character needs a
				// parent.
				case AngleType.PARENT_RELATIVE:
					// 親相対銃口[親の絶対座標から指定角度]
					result = convertToAngleFromVelocity(character.position - character.parent.position) + angle;
					break;
				case AngleType.AIM_PLAYER:
					// プレイヤー狙い銃口
					result = convertToAngleFromVelocity(CPlayer.instance.position - position) + angle;
					break;
				case AngleType.AIM_PLAYER_STEPWISE_NARROW:
					// プレイヤー狙い段階的銃口(狭)
					result = convertToAngleFromVelocity(CPlayer.instance.position - position) + angle;
					// This truncates toward zero in steps of 1/(4π). For example, a raw 1.0
					// becomes 12/12.566, about 0.955, and the remainder of about 0.045 is below
					// PiOver64 (about 0.049), so the result is about 1.004.
					diff = (int)(result * PiOver32 * 128.0f) / PiOver32 / 128.0f;
					result = (result - diff) > PiOver64 ? diff + PiOver16 : diff + PiOver64;
					break;
				case AngleType.AIM_PLAYER_STEPWISE_MIDDLE:
					// プレイヤー狙い段階的銃口(中)
					result = convertToAngleFromVelocity(CPlayer.instance.position - position) + angle;
					// This is the same snapping with steps of 1/(2π). For example, 1.0 becomes
					// 6/6.283, about 0.955, before the same test.
					diff = (int)(result * PiOver32 * 64.0f) / PiOver32 / 64.0f;
					result = (result - diff) > PiOver64 ? diff + PiOver16 : diff + PiOver64;
					break;
				case AngleType.AIM_PLAYER_STEPWISE_WIDE:
					// プレイヤー狙い段階的銃口(広)
					result = convertToAngleFromVelocity(CPlayer.instance.position - position) + angle;
					// For the wide case the steps are 1/(π/2). For example, 1.0 becomes about
					// 0.637, and the remainder of about 0.363 exceeds PiOver32, so the result is
					// 0.637 + π/8, about 1.029.
					diff = (int)(result * PiOver16 * 8.0f) / PiOver16 / 8.0f;
					result = (result - diff) > PiOver32 ? diff + PiOver8 : diff + PiOver32;
					break;
				// The aim point is moved 64 units along positive Y from the player for FORWARD,
				// and 64 along negative Y for BEHIND.
				case AngleType.AIM_PLAYER_FORWARD:
					// プレイヤー狙い(前方参照)
					result = convertToAngleFromVelocity(CPlayer.instance.position - position + FORWARD_POSITON) + angle;
					break;
				case AngleType.AIM_PLAYER_BEHIND:
					// プレイヤー狙い(後方参照)
					result = convertToAngleFromVelocity(CPlayer.instance.position - position + BEHIND_POSITON) + angle;
					break;
				case AngleType.ABSOLUTE:
					// 絶対銃口
					break;
			}
			return result;
		}

		/// <summary>
		/// 速度ベクトルから角度へ変換します。
		/// </summary>
		/// <param name="v">速度ベクトル</param>
		/// <returns>角度</returns>
		private static float convertToAngleFromVelocity(Vector2 v)
		{
			// The quarter turn moves zero to negative Y. For example, (1,0) gives π/2, (0,1) gives
			// π, and (0,-1) gives 0.
			return (float)Math.Atan2(v.Y, v.X) + MathHelper.PiOver2;
		}

		/// <summary>
		/// These are fractions of π used by the stepwise aim modes. PiOver8 through PiOver64 are
		/// π/8, π/16, π/32 and π/64.
		/// </summary>
		private static readonly float PiOver8 = MathHelper.PiOver4 / 2;
		private static readonly float PiOver16 = MathHelper.PiOver4 / 4;
		private static readonly float PiOver32 = MathHelper.PiOver4 / 8;
		private static readonly float PiOver64 = MathHelper.PiOver4 / 16;
		/// <summary>
		/// These offsets are added to the player-minus-port vector for the forward and behind aim
		/// modes.
		/// </summary>
		private static readonly Vector2 FORWARD_POSITON = Vector2.UnitY * 64f;
		private static readonly Vector2 BEHIND_POSITON = Vector2.UnitY * -64f;
	}
}
