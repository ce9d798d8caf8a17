namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai3 {
	using System;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.enemy.move.boss.genya.common;
	using brarozo.thM.state.chr.shot;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI: 通常弾が当たったら分裂する敵弾。
	/// </summary>
	internal sealed class CAIShot : CState<CShot, object>, ISplitable {
		/// <summary>
		/// AI本体
		/// </summary>
		public static readonly IState<CShot, object> instance = new CAIShot();

		/// <summary>
		/// 実際に動く方のAI。
		/// </summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>
		/// 初期化処理
		/// </summary>
		private CAIShot() {
		}

		/// <summary>
		/// AI関係なく実行する初期化処理です。ここで必要な状態遷移を同時に行います。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		public override void setup(CShot entity, object privateMembers) {
			// Every lifecycle call goes to CStateShotDefault.enemy. This class only adds onSplit.
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// AI関係なく実行する更新処理です。ここで必要な状態遷移を同時に行います。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="gameTime">更新に利用するゲーム時間情報。</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime) {
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="gameTime">描画に利用するゲーム時間情報。</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime) {
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態から脱出するときに一度だけ呼び出される初期化処理です。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		/// <param name="nextState">脱出先の状態。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState) {
			adaptee.teardown(entity, privateMembers, nextState);
		}

		/// <summary>
		/// Called by CAIKnifeShot for a live bullet in this state. It replaces the bullet with two
		/// shards when difficulty.en() is true and three otherwise. It always returns true, so
		/// CAIKnifeShot skips its own aqua burst for these bullets.
		/// </summary>
		public bool onSplit(CShot shot) {
			Random rand = CStaticRandom.random;
			Vector2 position = shot.position;
			EDifficulty difficulty = CVolatileData.difficulty;
			// Example: difficulty 2 gives radiusS 3.5, so shard speeds fall between 1.05 and 3.15
			// and the speed limit is 12.25, which is radiusS squared.
			float radiusS = 2.5f + ((ushort)difficulty) * 0.5f;
			int count = difficulty.en() ? 2 : 3;
			while (--count >= 0) {
				// Shards are delayed shots with a delay of 13, spawned at the split bullet's
				// position.
				CShot shot2 = CShotManager.enemy.createDelayShot(
					brarozo.thM.state.chr.shot.CStateShotDefault.enemy,
					CStateStatic.pinkMicro, position, 13);
				shot2.velocity = CVectorUtil.createVector2(
					rand.Next(radiusS * 0.3f, radiusS * 0.9f),
					rand.nextFloat() * MathHelper.TwoPi);
				shot2.velocityLimit = radiusS * radiusS;
			}
			CGame.se.play(EAudioIndex.kira00.getAsset());
			// The split bullet is removed after its shards and the sound are created.
			shot.kill();
			return true;
		}
	}
}
