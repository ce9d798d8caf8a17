/*
 * Runs an Orochi boss attack driven by the entity counter. Every 5th update it fires rings of
 * twisting bullets, and every 30th update it fires an 8-way ring of large bullets aimed at the
 * player. The twist comes from m_unit, a direction used by every twiddleShot call of a volley.
 * setup resets m_unit to UnitY, and update turns it by 1/20 of a turn after each volley. m_unit is
 * a field of the one shared instance, not of the entity. In each ring, bullets alternate between a
 * direction table that turns them by 1/8 turn at 40 and plays a sound, and a null entry.
 */
using brarozo.nineball.data.type;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.bullet;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Random = brarozo.nineball.util.math.RandomExtension;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack {
	/// <summary>
	/// オロチ攻撃ステート：ねじり弾と自機狙い大玉。
	/// </summary>
	internal sealed class TwiddleAndAimedShots : CState<CVariableOwner, object> {
		#region "fields and properties"

		/// <summary>
		/// 擬似ステート。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new TwiddleAndAimedShots();

		/// <summary>
		/// 弾幕の方向制御配列。
		/// </summary>
		private readonly SDirection[][] directionA;
		/// <summary>
		/// 機動隊方向単位ベクトル。
		/// </summary>
		private Vector2 m_unit;
		/// <summary>
		/// 弾幕に適用するグラフィックス配列。
		/// </summary>
		private readonly IState[] stateGraphicsA = { CStateStatic.blackEllipse, CStateStatic.greenEllipse };
		/// <summary>
		/// 機動隊単位ベクトル回転クォータニオン。
		/// </summary>
		private readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / 20.0f);

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="TwiddleAndAimedShots"/>クラスの初期化を行います。
		/// </summary>
		private TwiddleAndAimedShots() {
			// This is a local so the lambda below can capture it; it rotates a velocity by 1/8
			// turn, 45°.
			Quaternion rqa = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / 8.0f);
			// The asset name is looked up once here, and the lambda reuses the captured string
			// each time it fires.
			string kira00 = EAudioIndex.kira00.getAsset();
			// Index 0 gives a bullet one direction step at 40, which turns its velocity by 45° and
			// plays kira00. Index 1 is null, so bullets picked with an odd index get a null
			// direction array.
			directionA = new[]
			{
				new[] { new SDirection(40, s => { s.velocity = Vector2.Transform(s.velocity, rqa); CGame.se.play(kira00); } ) },
				null
			};
		}

		/// <summary>
		/// ステートのセットアップを行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			// Resetting the counter makes the 5- and 30-step timing in update count from this
			// setup.
			entity.resetCounter();
			m_unit = Vector2.UnitY;
		}

		/// <summary>
		/// ステートの更新を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			// The owner is cast to CEnemy, so this state expects an enemy as the owner.
			CEnemy owner = (CEnemy)entity.owner;
			int counter = entity.counter;
			// Every 5th update both normal difficulties and lunatic fire rings at speeds 3 and 2,
			// and lunatic adds 4 and 1. All of them share the current m_unit. Then m_unit turns by
			// 360/20 = 18°, so 20 volleys, 100 updates, make one full turn.
			if ((counter % 5) == 0) {
				if (CVolatileData.difficulty == EDifficulty.lunatic) {
					twiddleShot(owner, 4.0f);
					twiddleShot(owner, 1.0f);
				}
				twiddleShot(owner, 3.0f);
				twiddleShot(owner, 2.0f);
				m_unit = Vector2.Transform(m_unit, rotate);
				CGame.se.play(EAudioIndex.tan02.getAsset());
			}
			// At counters 0, 30, 60 and so on the aimed ring fires. Since 30 is a multiple of 5,
			// the twiddle volley fires on those same updates.
			if ((counter % 30) == 0) {
				shot(owner);
				CGame.se.play(EAudioIndex.tan00.getAsset());
			}
		}

		/// <summary>
		/// ステートにおける描画処理を記述します。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="gameTime">前回フレーム実行時からの経過時間</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }

		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }

		/// <summary>
		/// ねじりショットを撃ちます。
		/// </summary>
		/// <param name="enemy">撃つ人</param>
		/// <param name="speed">速度</param>
		private void twiddleShot(CEnemy enemy, float speed) {
			// The ring size is the difficulty enum value plus 3; for example, a value of 2 gives 5
			// spokes. Each spoke fires a pair, so one call creates 10 bullets.
			int burstCount = (int)CVolatileData.difficulty + 3;
			Vector2 position = enemy.position;
			Vector2 velocity = m_unit * speed;
			// This local shadows the field and steps by one spoke, 360/burstCount degrees.
			Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / burstCount);
			// count runs from burstCount-1 down to 0. Its low bit picks both the graphic and the
			// direction table, so neighbouring spokes alternate.
			for (int count = burstCount; --count >= 0; ) {
				// Each spoke gets two bullets, first with upsideDown 1 and then with -1.
				for (int upsideDown = 1, c = 2; --c >= 0; ) {
					var shot = CShotManager.enemy.createDelayShot(CStateShotDirection.instance,
						stateGraphicsA[count & 1], position, 10);
					shot.direction = directionA[count & 1];
					// velocity is rotated before every bullet, including the mirrored one. So the
					// second bullet of a pair is the next step's direction negated. Over one call
					// velocity turns 2×burstCount steps, twice around the circle.
					shot.velocity = (velocity = Vector2.Transform(velocity, rotate)) * upsideDown;
					upsideDown *= -1;
				}
			}
		}

		/// <summary>
		/// 自機狙い八方向大玉を撃ちます。
		/// </summary>
		/// <param name="enemy">撃つ人</param>
		private void shot(CEnemy enemy) {
			Vector2 position = enemy.position;
			// This is the unit vector from the boss toward the player at the moment of firing,
			// with UnitY passed as the extension's second argument.
			Vector2 unit = ((CPlayer.instance.position - position).normalize(Vector2.UnitY));
			for (int count = 8; --count >= 0; ) {
				var shot = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy,
					CStateStatic.purpleReverseBig, position, 30);
				// Each bullet starts at speed 10 along its spoke, with an acceleration of 0.4
				// pointing back along the same spoke and a velocityLimit of 2.25.
				shot.velocity = unit * 10.0f;
				shot.accelerate = unit * -0.4f;
				shot.velocityLimit = 2.25f;
				// Each step turns 45°, so the 8 bullets cover the full circle, starting with the
				// one aimed at the player.
				unit = Vector2.Transform(unit, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver4));
			}
			// update also plays tan00 right after this call. On these updates the 5-step volley
			// has already played tan02 as well.
			CGame.se.play(EAudioIndex.tan02.getAsset());
		}

		#endregion // "methods"
	}
}
