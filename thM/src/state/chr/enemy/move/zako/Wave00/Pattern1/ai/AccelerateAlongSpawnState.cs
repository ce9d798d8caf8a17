using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai
{
	/// <summary>
	/// 『8（んー）』の飛行AIです。
	/// </summary>
	internal sealed class AccelerateAlongSpawnState : CState<CVariableOwner, object>
	{
		/// <summary>
		/// Stateless apart from the entity, so one instance can serve every enemy.
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new AccelerateAlongSpawnState();
		/// <summary>
		/// <see cref="AccelerateAlongSpawnState"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private AccelerateAlongSpawnState()
		{
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// dir is −1, 0 or +1 depending on which side of the frame centre the enemy spawned. An
			// enemy spawned exactly on the centre line gets 0 and flies straight along +Y.
			int dir = Math.Sign(CFrame.instance.centerV2.X - enemy.firstPosition.X);
			// dir is used as an angle in radians, so the tilt is ±1 rad (about 57.3 degrees), not
			// a quarter turn.
			Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, dir);
			// Initial speed is 1.
			enemy.velocity = Vector2.Transform(Vector2.UnitY, rotate);
			entity.resetCounter();
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// Speed grows 3% per update with no cap. After 60 updates it is about 1.03^60 ≈ 5.89.
			enemy.velocity *= 1.03f;
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
