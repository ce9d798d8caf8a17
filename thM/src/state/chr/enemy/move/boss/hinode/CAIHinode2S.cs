/*
 * Spell-card boss mode that plugs this boss's CAISpellBG and the OptionOrbState attack into
 * CStateSpellModeBase. On leaving the mode it scatters items around the owning enemy. The teardown
 * lets the base class finish first, then creates one item at the enemy's position and a ring of
 * nine more around it.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
	/// <summary>
	/// AI: 2面ボス スペルカード AI1
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHinode2S : CStateSpellModeBase {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIHinode2S();

		/// <summary>
		/// スペルバックグラウンドステート取得
		/// </summary>
		protected override IState stateSpellBG {
			get {
				return CAISpellBG.instance;
			}
		}

		/// <summary>
		/// 一斉攻撃への遷移ステート取得
		/// </summary>
		protected override IState stateFirstBullet {
			get {
				return brarozo.thM.state.chr.enemy.move.boss.hinode.OptionOrb.OptionOrbState.instance;
			}
		}

		/// <summary>
		/// CAIHinode2S のインスタンスを初期化します。
		/// </summary>
		private CAIHinode2S()
			: base(2000000, 1, CONTENT.texTextSpellCard2, new Rectangle(0, 528, 548, 48)) {
		}

		/// <summary>
		/// 状態から脱出するときに一度だけ呼び出される初期化処理です。
		/// </summary>
		/// <param name="entity">この状態を実行するエンティティ。</param>
		/// <param name="privateMembers">状態側で定義したパラメータ書式文字列。
		/// ここでは classname:IStateBossBase を指定します。</param>
		/// <param name="nextState">脱出先の状態。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			base.teardown(entity, privateMembers, nextState);
			// The entity's owner must be a CEnemy, because the cast throws otherwise.
			CEnemy parent = (CEnemy)entity.owner;
			CItemManager.instance.create(parent.position, 32);
			const int COUNT = 9;
			Vector2 default2 = new Vector2(0.0f, 10.0f);
			const float RADIUS = 5.0f;
			const float ANGLE = MathHelper.TwoPi / COUNT;
			for (int i = 0; i < COUNT; ++i) {
				// Each ring point rotates (0, 10) by 40 degrees times i and scales it by 5, giving
				// a radius of 50. For i = 0, the item lands at (0, 50) from the enemy.
				Vector2 position = Vector2.Transform(default2,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, ANGLE * i));
				Vector2 shotPosition = position * RADIUS;
				CItemManager.instance.create(parent.position + shotPosition, 24);
			}
		}
	}
}
