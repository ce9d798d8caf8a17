using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya {
	/// <summary>
	///     3面ボス: 竹林戦ボス/鍵山雛<br/>
	///     行動パターン: 厄神「ミゼラブルフォーチュン」
	///     <para>難易度:<br/>
	///     <see cref="EDifficulty.easy"/>、<see cref="EDifficulty.normal"/>の場合:
	///     3Way<br/>
	///     <see cref="EDifficulty.hard"/>、<see cref="EDifficulty.lunatic"/>の場合:
	///     8Way</para>
	/// </summary>
	[CSpellCard]
	internal sealed class CAIGenyaB3S : CStateSpellModeBase {
		/// <summary>
		///     <see cref="CAIGenyaB3S"/>の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIGenyaB3S();

		/// <summary>
		///     コンストラクタ。
		/// </summary>
		private CAIGenyaB3S() : base(2500000, 7f,
			CONTENT.texTextSpellCard2, new Rectangle(0, 0, 444, 48)) {}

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
			get { return KnifeFanState.plus; }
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
			// The base teardown runs first. The drops below are then spawned at the boss's
			// position as it stands at that moment.
			base.teardown(entity, privateMembers, nextState);
			// The owner is cast to CEnemy, so this mode must only be attached to an enemy entity.
			Vector2 position = ((CEnemy)entity.owner).position;
			CItemManager.instance.create(position, 16);
			// One big power item is added on top of the batch drop above. Both appear at the same
			// point.
			CItemManager.instance.create(CStateItemPower.big, position);
		}
	}
}
