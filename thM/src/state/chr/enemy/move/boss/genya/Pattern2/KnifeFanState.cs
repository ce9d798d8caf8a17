/*
 * Boss move state that fires evenly spaced rings of cyan knives from the host on each update,
 * turning the ring slightly after every volley, and moves on to the matching SwayPhaseState once
 * the counter reaches 8. setup computes the aim toward the player and both rotations once and
 * stores them on the host; update reads them and advances the aim. The plus and minus instances
 * differ only in turning direction and in which SwayPhaseState follows.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2
{
	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.utils;
	using brarozo.thM.state.chr.enemy.move.boss.genya.common;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.state.chr.shot.anime;

	#region IState 実装

	/// <summary>
	/// 風神の休息 ナイフを回転させながら全方位に放つ
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class KnifeFanState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> plus = new KnifeFanState(+1);

		public static readonly IState<CVariableOwner, object> minus = new KnifeFanState(-1);

		readonly int dir;

		KnifeFanState(int dir) { this.dir = dir; }

		/// <summary>
		/// Ring size is 3 plus the difficulty value, for example 5 knives for value 2. It is
		/// re-read on every access.
		/// </summary>
		int way { get { return 3 + (ushort)CVolatileData.difficulty; } }

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CGame.se.play(EAudioIndex.tan00.getAsset());
			CEnemy host = (CEnemy)entity.owner;
			Vector2 toPlayerV = CVectorUtil.normalize(CPlayer.instance.position - host.position, Vector2.UnitY);
			// The per-volley turn is (1 + difficulty) degrees, signed by dir. For example, value 1
			// with the minus instance gives a turn of -2°.
			Quaternion dirQ = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, (1 + (ushort)CVolatileData.difficulty) * (MathHelper.Pi / 180) * dir);
			Quaternion unitQ = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / way);
			// Each instance is shared, so per-host data lives in host.values. Slots 0–1 hold the
			// current aim, 2–5 the turn quaternion, and 6–9 the ring-spacing quaternion.
			host.values[0] = toPlayerV.X;
			host.values[1] = toPlayerV.Y;
			host.values[2] = dirQ.X;
			host.values[3] = dirQ.Y;
			host.values[4] = dirQ.Z;
			host.values[5] = dirQ.W;
			host.values[6] = unitQ.X;
			host.values[7] = unitQ.Y;
			host.values[8] = unitQ.Z;
			host.values[9] = unitQ.W;
			host.animationSprite.gotoAndPlay(CPD.animationsprite.EAction.idleO);
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy host = (CEnemy)entity.owner;
			// The switch is only requested here; the volley below is still fired on this same
			// update.
			if (counter >= 8) { entity.nextState = this == plus ? SwayPhaseState.plus : SwayPhaseState.minus; }
			Vector2 pos = host.position;
			Vector2 direction = new Vector2(host.values[0], host.values[1]);
			Quaternion unit = new Quaternion(host.values[6], host.values[7], host.values[8], host.values[9]);
			int count = way;
			// Fires way knives, starting at the stored aim and rotating by the spacing quaternion
			// after each one.
			for (Vector2 to = direction; 0 <= --count; to = Vector2.Transform(to, unit))
			{
				var sh = CShotManager.enemy.create(CVolatileData.difficulty == EDifficulty.lunatic ? CAIKnifeReflect.instance : CAIKnifeShot.instance, CStateStatic.cyanKnifeRotate, pos);
				// Speed comes from CInterpolate.lerpLinear between 1.5 and 2.0, with counter and 8
				// as the position and length.
				sh.velocity = to * CInterpolate.lerpLinear(1.5f, 2.0f, counter, 8);
			}
			// Turns the stored aim by the turn quaternion and writes it back, so the next volley's
			// ring is rotated.
			direction = Vector2.Transform(direction, new Quaternion(host.values[2], host.values[3], host.values[4], host.values[5]));
			host.values[0] = direction.X;
			host.values[1] = direction.Y;
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
