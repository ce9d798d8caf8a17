/*
 * Boss AI state that does all of its work in setup. It makes the enemy invincible and eases it
 * back to CEnemy.defaultHomePosition. It then sets the boss's pattern entity to TimedAiSwitch,
 * which decides what comes next. update, draw and teardown add no behaviour, so this state only
 * prepares the boss for the following attack pattern. The static instance is shared by every enemy
 * that uses it, and setup works only through the entity it is given.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.ai3;
using brarozo.thM.state.chr.enemy.move.boss.genya.AiOpening;
using brarozo.thM.state.chr.shot.bullet;

namespace brarozo.thM.state.chr.enemy.move.boss.genya {
	/// <summary>
	/// 源夜の位置を戻し、次の攻撃パターンへ移行させるAIです。
	/// </summary>
	internal sealed class CAIGenyaB1 : CState<CVariableOwner, object> {
		//=============================================================================
		// 静的な内容。
		/// <summary>
		/// 『静的な』インスタンス
		/// </summary>
		public new static readonly IState<CVariableOwner, object> instance = new CAIGenyaB1();
		//=============================================================================
		// コンストラクタ / デストラクタ。
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CAIGenyaB1() { }
		//=============================================================================
		// public関数。
		/// <summary>
		/// すでにAIで使うデータを初期化している時はこの関数を使ってください。
		/// </summary>
		/// <param name='entity'>AIの実行を開始するエンティティ</param>
		public override void setup(CVariableOwner entity, object privateMembers) {
			//位置を戻します。
			CEnemy g = (CEnemy)entity.owner;
			//ダメージを入らないようにします。
			g.invincible = true;
			// The assignment both resets homePosition to the default and passes that same vector
			// as the move target, so the boss's stored home and its destination stay equal; 50
			// goes to moveSlowdown as its second argument.
			g.moveSlowdown(g.homePosition = CEnemy.defaultHomePosition, 50);
			((CEntity)EBossAI.pattern.getEntity(g)).nextState = TimedAiSwitch.instance;
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// エンティティを更新します。
		/// </summary>
		public override void update(CVariableOwner entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime) {
			int counter = entity.counter;
			CEnemy g = (CEnemy)entity.owner;
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// エンティティを描画します。
		/// </summary>
		public override void draw(CVariableOwner entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime) { }
		//-----------------------------------------------------------------------------
		/// <summary>
		/// 次に実行する状態AIに移行したときに呼ばれます。
		/// </summary>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
		//=============================================================================
	}
}
