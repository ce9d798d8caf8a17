/*
 * Wraps an ordinary enemy-shot state and, on each update, checks which other enemy shots overlap
 * this one before letting the wrapped state move it. An overlapping shot whose state implements
 * ISplitable is first offered its own onSplit. When that returns false and the shot is older than
 * 10 counts, this class kills it and scatters small aqua shots in its place. Two shared instances
 * exist: one wraps the default enemy shot and the other wraps the direction-facing shot.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.genya.common {
	using System;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI: 虹張音星弾を通常弾が当たったとき拡散する処理を追加するAI。
	/// </summary>
	internal sealed class CAIKnifeShot : CState<CShot, object> {
		/// <summary>
		/// 標準の敵弾AIに処理を追加したもの
		/// </summary>
		public static readonly IState<CShot, object> instance = new CAIKnifeShot(
			brarozo.thM.state.chr.shot.CStateShotDefault.enemy);

		/// <summary>
		/// 進行方向を向く敵弾AIに処理を追加したもの
		/// </summary>
		public static readonly IState<CShot, object> direction = new CAIKnifeShot(
			brarozo.thM.state.chr.shot.CStateShotDirection.instance);

		/// <summary>
		/// 実際に動く方のAI。
		/// </summary>
		private readonly IState<CShot, object> adaptee;

		/// <summary>
		/// 当たり判定取得バッファ。
		/// </summary>
		private readonly CShot[] hitTestBuffer = new CShot[16];

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="adaptee">実際に動く方のAI。</param>
		private CAIKnifeShot(IState<CShot, object> adaptee) {
			this.adaptee = adaptee;
		}

		/// <summary>
		/// AI関係なく実行する初期化処理です。ここで必要な状態遷移を同時に行います。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。
		/// <para>音符弾 -brarozo.thM.entity.game.flyweight.chr.CShot</para></param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは -brarozo.thM.entity.game.flyweight.chr.CShot を指定します。</param>
		public override void setup(CShot entity, object privateMembers) {
			entity.resetCounter();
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
			// The hit area is doubled only for this query and halved right after, so the search
			// reaches twice as far while the shot's own size is unchanged. hitTestBuffer is shared
			// by all shots using the same instance, so its contents only mean something within
			// this call.
			entity.hitArea *= 2;
			int hit = CShotManager.enemy.hitTest(entity, hitTestBuffer);
			entity.hitArea *= 0.5f;
			int i = hit;
			while (--i >= 0) {
				CShot shot = hitTestBuffer[i];
				ISplitable splitable = shot == null ?
					null : shot.currentState as ISplitable;
				// The short-circuit order matters: onSplit runs only for live splitable shots, and
				// if it returns true the fallback burst below is skipped.
				if (splitable != null && shot.life > 0 &&
					!splitable.onSplit(shot) && shot.counter > 10) {
					Random rand = CStaticRandom.random;
					Vector2 position = shot.position;
					int difficulty = (ushort)CVolatileData.difficulty;
					// At difficulty 2, radiusS is 2.9, so speeds fall between 0.87 and 2.61 and
					// velocityLimit is 8.41.
					float radiusS = 1.5f + difficulty * 0.7f;
					CShot shot2 = CShotManager.enemy.createDelayShot(
						brarozo.thM.state.chr.shot.CStateShotDefault.enemy,
						brarozo.thM.state.chr.shot.anime.CStateStatic.aquaMicro,
						position, 13);
					shot2.velocity = CVectorUtil.normalize(
						CPlayer.instance.position - position,
						Vector2.UnitY,
						rand.Next(radiusS * 0.3f, radiusS * 0.9f));
					shot2.velocityLimit = radiusS * radiusS;
					// After the one aimed shot come 2 + 3 × difficulty random-direction shots (8
					// at difficulty 2), each pushed along +Y by the 0.05 acceleration.
					int extra = 2 + difficulty * 3;
					while (--extra >= 0) {
						shot2 = CShotManager.enemy.createDelayShot(
							brarozo.thM.state.chr.shot.CStateShotDefault.enemy,
							brarozo.thM.state.chr.shot.anime.CStateStatic.aquaMicro,
							position, 13);
						shot2.velocity = CVectorUtil.createVector2(
							rand.Next(radiusS * 0.3f, radiusS * 0.9f),
							rand.nextFloat() * MathHelper.TwoPi);
						shot2.accelerate = new Vector2(0.0f, 0.05f);
						shot2.velocityLimit = radiusS * radiusS;
					}
					shot.kill();
				}
			}
			// The wrapped state moves this shot only after all overlaps have been processed.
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
	}
}
