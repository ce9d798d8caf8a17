using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot.marisa;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
	/// <summary>
	/// たくさん撃ち始める敵機の AI 状態を定義します。
	/// </summary>
	internal sealed class CStateGunportBurst : CState<CVariableOwner, object>
	{
		/// <summary>
		/// たくさん撃ち始める敵機の AI 状態を表す
		/// <see cref="IState{CVariableOwner, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CStateGunportBurst();

		/// <summary>
		/// 据置砲台の数。
		/// </summary>
		private readonly int[] gunportList = { 3, 4, 5 };

		/// <summary>
		/// 発射初速度。
		/// </summary>
		private readonly Vector2[] velocityList = {
			- Vector2.UnitY,
			Vector2.One * 0.707107f,
			- Vector2.UnitY,
		};

		/// <summary>
		/// Frames to wait before the next burst, indexed by the pattern number in teardown.
		/// </summary>
		private readonly int[] interval = { 50, 50, 100 };

		/// <summary>
		/// <see cref="CStateGunportBurst"/> の新しいインスタンスを初期化します。
		/// </summary>
		private CStateGunportBurst()
		{
		}

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
		}

		/// <summary>
		/// 経過時間に応じて状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// The velocity cycles through three entries by pattern number and is scaled to a speed
			// of 6. For example, pattern 4 uses entry 1, about (4.24, 4.24).
			Vector2 velocity = velocityList[enemy.patternCount % velocityList.Length] * 6;
			float[] htGunport = { 0.8f, 1.0f, 1.5f, 2.0f };
			// The base gunport count is scaled by the difficulty factor and truncated. For
			// example, 3 × 0.8 gives 2, and 5 × 2.0 gives 10. htGunport has four entries, so the
			// difficulty must index 0 to 3.
			int gunport = (int)(gunportList[enemy.patternCount % gunportList.Length]
				* htGunport[(int)CVolatileData.difficulty]);
			for(int i = gunport; i-- > 0; )
			{
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateExplode.instance, CStateStatic.whiteBigStar, enemy.position);
				shot.vector2Angle = shot.convertToAngleNOOP;
				shot.velocity = velocity;
				// The angles step by i out of gunport from 0 toward a full turn. Because i stays
				// below gunport, 6.2831855 itself is not reached.
				shot.angle = CInterpolate.lerpClampLinear(
					0, 6.2831855f, i, gunport);
			}	// for
			CGame.se.play(EAudioIndex.tan00.getAsset());
			enemy.moveRandom(new Vector2(40, 0), new Vector2(60, 20), 60);
			// One burst is fired per entry. Teardown then replaces this reserved transition with a
			// return to this state.
			entity.nextState = CAIList.reserved;
		}

		/// <summary>
		/// 従来の方法で状態を描画します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態の後始末を行います。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// This overrides the nextState set in update, so the state loops back into itself.
			entity.nextState = this;	// 弾幕状態へ戻る。
			// The post-increment reads the wait of the current pattern and moves on to the next
			// one. For example, patterns 0 and 1 wait 50 frames and pattern 2 waits 100.
			entity.delayChangeState = interval[enemy.patternCount++ % interval.Length];
		}
	}	// class
}	// namespace
