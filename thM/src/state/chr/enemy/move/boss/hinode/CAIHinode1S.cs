/*
 * A spell-card mode supplies its background and first-bullet states to CStateSpellModeBase. On
 * teardown it spawns items at the boss, a ring of nine more item groups around it, and a bomb
 * item.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.hinode.ai1;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
	/// <summary>
	///     2面ボス: 博麗神社戦ボス/宇佐見蓮子<br />
	///     行動パターン: 陰陽札广乱れ撃ち
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHinode1S : CStateSpellModeBase {
		/// <summary>
		///     <see cref="CAIHinode1S"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIHinode1S();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private CAIHinode1S() : base(2000000, 1f,
			CONTENT.texTextSpellCard2, new Rectangle(0, 480, 454, 48)) {}

		/// <summary>
		///     スペルカード発動時のバックグラウンド演出用のステートを設定します。
		/// </summary>
		protected override IState stateSpellBG {
			get { return CAISpellBG.instance; }
		}
		/// <summary>
		///     「背後に最初の弾を配置する」ステートを設定します。
		/// </summary>
		protected override IState stateFirstBullet {
			get { return TwinEnemyGunState.instance; }
		}

		/// <summary>
		///     ステートを破棄します。遷移先のステートが無い場合は、稼働中の本クラスを強制破棄します。
		/// </summary>
		/// <param name="entity">制御するエンティティ</param>
		/// <param name="privateMembers">
		///     任意に指定できるプライベート メンバ。
		/// </param>
		/// <param name="nextState">
		///     遷移先のステートのインスタンス。遷移先ステートが無い(エンティティを破棄する)場合は、
		///     <see langword="null"/>を指定してください。
		/// </param>
		public override void teardown(CVariableOwner entity, object privateMembers,
			IState nextState) {
			base.teardown(entity, privateMembers, nextState);
			CEnemy boss = (CEnemy)entity.owner;
			CItemManager.instance.create(boss.position, 32);
			const int SPLIT_NUM = 9;
			const float Y = 10f;
			const float DISTANCE_COEF = 5f;
			// The base offset has length 10 along +Y and is scaled by 5, so every ring point sits
			// 50 units from the boss.
			Vector2 angle = new Vector2(0f, Y);
			float distance = DISTANCE_COEF;
			// Nine equal steps of 2π/9, or 40 degrees, space the points evenly, starting with no
			// rotation at i = 0.
			float anglePitch = MathHelper.TwoPi / SPLIT_NUM;
			// main
			for (int i = 0; i < SPLIT_NUM; i++) {
				// Each pass rotates the untouched base vector rather than accumulating rotations.
				// For example, i = 3 turns it by 120 degrees.
				Vector2 newVector = Vector2.Transform(angle, Quaternion.
					CreateFromAxisAngle(Vector3.UnitZ, anglePitch * i));
				Vector2 position = newVector * distance;
				CItemManager.instance.create(boss.position + position,
					24);
			}
			CItemManager.instance.create(CStateItemBomb.instance, boss.position);
		}
	}
}
