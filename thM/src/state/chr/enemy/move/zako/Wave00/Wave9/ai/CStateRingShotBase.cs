using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave9.ai
{
	/// <summary>
	/// 周期ごとに全方位へ弾を撃つ敵機の AI 状態の基底クラスを定義します。
	/// </summary>
	internal abstract class CStateRingShotBase : CState<CVariableOwner, object>
	{
		/// <summary>
		/// ウェイ数。
		/// </summary>
		/// <remarks>0 から 3 まで。</remarks>
		protected readonly int[] ways = { 2, 4, 6, 12 };

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}

		/// <summary>
		/// 経過時間に応じて状態を更新します。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			// Each phase lasts four counter steps. The phase hook runs on the first step, and at
			// phase 20 (counter 80) the state requests its exit.
			int phase = counter / 4;
			counter %= 4;
			if(counter == 0)
			{
				onChangedPhase(entity, phase);
				if(phase == 20)
				{
					entity.nextState = CAIList.reserved;
				}	// if
			}	// if
			CEnemy enemy = (CEnemy)entity.owner;
			// values[0..1] hold the starting velocity and values[2..5] hold the per-shot rotation.
			// Neither is written here, so every ring starts from the same direction.
			Vector2 velocity = new Vector2(enemy.values[0], enemy.values[1]);
			Quaternion rotate = new Quaternion(enemy.values[2], enemy.values[3], enemy.values[4], enemy.values[5]);
			// Indexed by difficulty, 0 to 3.
			int way = ways[(int)CVolatileData.difficulty];
			for(int i = way; i-- > 0;)
			{
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy, CStateStatic.purplePetal,
					enemy.position, 3);
				// A ring fires on every step. Its speed falls with the step within the phase, to
				// 1.0, 0.9, 0.8 and 0.7 of the base.
				shot.velocity = velocity * (1.0f - counter * 0.1f);
				velocity = Vector2.Transform(velocity, rotate);
			}	// for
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
		}

		/// <summary>
		/// 周期が替わった際に呼ばれます。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="phase">現在の周期。0 から 20。</param>
		protected virtual void onChangedPhase(CVariableOwner entity, int phase)
		{
			// An override that does not call this base version plays no sound.
			CGame.se.play(EAudioIndex.tan01.getAsset());
		}
	}	// class
}	// namespace
