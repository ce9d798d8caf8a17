/*
 * Boss attack with two shot patterns fired from the owning enemy's position. The first is a single
 * red shot aimed at the player, fired at setup and then whenever the counter modulo 300 is 240.
 * The second is a one-time ring of large aqua shots at counter 60. Each shot records the enemy as
 * its parent, and the ring shots are made invincible with overAndKill turned off.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack {
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.shot.anime;
	using brarozo.thM.state.chr.shot.orochi;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// AI: 八岐大蛇狙い弾
	/// </summary>
	internal sealed class CAIOrochiVolley : CState<CVariableOwner, object> {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIOrochiVolley();

		/// <summary>
		/// 消滅カウント
		/// </summary>
		private const int EXPIRES = 30;

		/// <summary>
		/// CAIOrochiVolley のインスタンスを初期化します。
		/// </summary>
		private CAIOrochiVolley() {
		}

		/// <summary>
		/// 状態が開始したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// Resetting the counter makes the timings in update count from this setup: straight
			// shots follow at 240, 540, 840 and so on, and the ring comes at 60.
			entity.resetCounter();
			shotStraight((CEnemy)entity.owner);
		}

		/// <summary>
		/// 状態を更新するとき、対象のエンティティ1つあたり1回だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			CEnemy parent = (CEnemy)entity.owner;
			int counter = entity.counter;
			if (counter % 300 == 240) {
				shotStraight(parent);
			}
			if (counter == 60) {
				shotFirst(parent);
			}
		}

		/// <summary>
		/// 状態を描画するとき、あらゆるエンティティに対して<b>一度だけ</b>呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ群。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// AI自体は描画しない
		}

		/// <summary>
		/// 状態が終了したとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// この状態で使うパラメータは存在しないため classname:OrochiShotAI
		/// が渡されます。</param>
		/// <param name="nextState">次に実行する状態情報。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// なにもしない
		}

		/// <summary>
		/// 最初の一撃。
		/// </summary>
		private void shotFirst(CEnemy enemy) {
			// Only the lowest bit of the difficulty counts. Even levels give value 1, which means
			// 3 shots 120 degrees apart. Odd levels give value 2, which means 6 shots 60 degrees
			// apart.
			int value = ((ushort)CVolatileData.difficulty & 0x01) + 1;
			int count = value * 3;
			Vector2 position = enemy.position;
			// The first shot points along negative Y and each later one is rotated by one step.
			// The tangent2 value on the shot's movement is 800 times that direction.
			Vector2 velocity = -Vector2.UnitY;
			Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
				MathHelper.TwoPi / count);
			int i = count;
			while (--i >= 0) {
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateTail.rotate,
					CStateStatic.aquaBig,
					position);
				shot.velocity = velocity;
				shot.aiMove.tangent2 = velocity * 800.0f;
				shot.parent = enemy;
				shot.overAndKill = false;
				shot.invincible = true;
				velocity = Vector2.Transform(velocity, rotation);
			}
			CGame.se.play(EAudioIndex.tan00.getAsset());
		}

		/// <summary>
		/// 一撃必殺。
		/// </summary>
		private void shotStraight(CEnemy enemy) {
			Vector2 parentsPos = enemy.position;
			CShot shot = CShotManager.enemy.createDelayShot(
				CStateTail.straight, CStateStatic.redBig, parentsPos);
			// Speed is fixed at 5 toward the player's current position, with Vector2.UnitY also
			// passed to CVectorUtil.normalize.
			shot.velocity = CVectorUtil.normalize(
				CPlayer.instance.position - parentsPos,
				Vector2.UnitY,
				5.0f);
			shot.parent = enemy;
			CGame.se.play(EAudioIndex.tan01.getAsset());
		}
	}
}
