/*
 * Boss attack that resets its counter and launches a laser from the owning enemy when it starts.
 * On each update whose counter is a multiple of 140, it plays a sound and fires a full ring of
 * decelerating shots from the enemy's position. Ring size and speed grow with difficulty, and each
 * shot gets a random launch delay.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7 {
	using System;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.laser;
	using brarozo.thM.state.chr.shot;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI: 繚乱礁 全方位減速弾
	/// </summary>
	internal sealed class CAIOcoralBurst : CState<CVariableOwner, object> {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIOcoralBurst();

		/// <summary>
		/// CAIOcoralBurst のインスタンスを初期化します。
		/// </summary>
		private CAIOcoralBurst() {
		}

		/// <summary>
		/// 状態が開始したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:OCoralShotAI が渡されます。</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// The counter is reset so that the 140-count volley timing starts from this setup.
			entity.resetCounter();
			CEnemy parent = (CEnemy)entity.owner;
			CAILaser.forFast.create(parent, CStateGraphics.blueCard);
		}

		/// <summary>
		/// 状態を更新するとき、対象のエンティティ1つあたり1回だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:OCoralShotAI が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			if (entity.counter % 140 == 0) {
				CGame.se.play(EAudioIndex.tan01.getAsset());
				// Difficulty 0 gives 24 shots 15 degrees apart, while difficulty 3 gives 36 shots
				// 10 degrees apart.
				int shotLevel = (ushort)CVolatileData.difficulty;
				int shotCount = 24 + shotLevel * 4;
				CEnemy parent = (CEnemy)entity.owner;
				Random rand = CStaticRandom.random;
				Vector2 position = parent.position;
				Vector2 velocity = Vector2.UnitY;
				Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
					MathHelper.TwoPi / shotCount);
				// The direction starts as UnitY and is rotated by one step after each shot, so
				// after shotCount shots it has gone once around the circle.
				int i = shotCount;
				while (--i >= 0) {
					CShot shot = CShotManager.enemy.createDelayShot(
						CAIShot.instance, CStateStatic.blackDuplex,
						position, rand.Next(3, 15));
					// Speed is 0.8 per difficulty level plus a random 1.5 to 2.0. The acceleration
					// is 0.03 against the unit direction, so every shot slows along its own line.
					shot.velocity = velocity * (shotLevel * 0.8f + rand.Next(1.5f, 2.0f));
					shot.accelerate = velocity * -0.03f;
					velocity = Vector2.Transform(velocity, rotation);
				}
			}
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ群。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:OCoralShotAI が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// なにもしない
		}

		/// <summary>
		/// 状態が終了したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。この状態で使うパラメータは存在しないため classname:OCoralShotAI が渡されます。</param>
		/// <param name="nextState">次に実行する状態情報。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// なにもしない
		}
	}
}
