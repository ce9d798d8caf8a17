/*
 * Boss move state that fires a ring of twelve big blue lasers around the host at counts 50, 150,
 * 250 and so on, starting from the direction of the player. Every second ring is turned by half a
 * step. This state never requests a next state itself.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern10
{
	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;

	#region IState 実装

	/// <summary>
	/// 風神の休息 レーザー
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class LaserRingState : CState<CVariableOwner, object>
	{
		const int WAY = 12;
		readonly Quaternion rotate, rotateHalf;
		public static readonly IState<CVariableOwner, object> instance = new LaserRingState();
		LaserRingState()
		{
			// Twelve ways give 30° between lasers, and rotateHalf is 15°. Both rotations are about
			// Z, so Vector2.Transform turns 2D vectors within the screen plane.
			const float wayAngle = MathHelper.TwoPi / WAY;
			rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, wayAngle);
			rotateHalf = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, wayAngle / 2);
		}
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			if (counter % 100 == 50)
			{
				Vector2 position = ((CEnemy)entity.owner).position;
				Vector2 to = CVectorUtil.normalize(CPlayer.instance.position - position, Vector2.UnitY);
				// counter / 100 is odd at counts 150, 350 and so on, so those rings are offset by
				// 15°. The rings at 50, 250 and so on start exactly toward the player.
				if (0 != ((counter / 100) & 1)) { to = Vector2.Transform(to, rotateHalf); }
				bool isFast = CVolatileData.difficulty.en();
				int way = WAY;
				// Runs twelve times with way going from 11 down to 0. The six odd values use
				// CAILaser.knife and the even ones CAILaser.instance, unless difficulty.en() is
				// true, which makes every laser a knife.
				while (0 <= --way)
				{
					CLaser lz = CLaserManager.enemy.create((isFast || (way & 1) == 1) ? CAILaser.knife : CAILaser.instance, brarozo.thM.state.chr.laser.CStateGraphics.blueBig, position, new Vector2(20, 600));
					lz.delay = 30;
					lz.vector2Angle = lz.convertToAngleNOOP;
					lz.setAngleFromVector(to);
					to = Vector2.Transform(to, rotate);
				}
				CGame.se.play(EAudioIndex.lazer00.getAsset());
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
