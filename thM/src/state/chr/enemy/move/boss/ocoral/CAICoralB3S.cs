/*
 * Spell-card stage on CStateSpellModeBase, which runs the stage flow. This class supplies the
 * constants passed to base, the texture region (0, 768, 442, 46), the background state
 * CAISpellBG.instance and the first firing state _1.coral. When the stage ends, teardown calls the
 * base cleanup and drops items at the boss's position.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai5;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
	/// <summary>ボスコラルのスペカ第3階段 (次ページ) 原始「赤珊瑚」を担当する
	/// state用クラス。</summary>
	[CSpellCard]
	internal sealed class CAICoralB3S : CStateSpellModeBase
	{
		#region コンストラクタ

		/// <summary>
		/// ボスコラルのスペカ第3階段 (次ページ) 原始「赤珊瑚」を担当するstateの
		/// インスタンスを構築します。
		/// </summary>
		private CAICoralB3S() :
			base(2500000, 7.0f,
				CONTENT.texTextSpellCard1, new Rectangle(0, 768, 442, 46))
		{
		}

		#endregion

		#region プロパティ
		#region スペカ実行時のstate

		/// <summary>
		/// C|SpellBG()の代わりを継承先が指定可能なC|SpellBG()代替プロパティ。
		/// </summary>
		protected override IState stateSpellBG
		{
			get
			{
				// Same background state as the other spell-card stages shown here.
				return CAISpellBG.instance;
			}
		}

		/// <summary>
		/// 最初の敵弾発射動作に割り当てたstate。
		/// </summary>
		protected override IState stateFirstBullet
		{
			get
			{
				// The stage's firing begins from this state.
				return _1.coral;
			}
		}

		#endregion
		#endregion

		#region メソッド
		#region ■制御

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。
		/// </param>
		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState)
		{
			// Base cleanup runs first; the drop then uses the boss's position at that moment.
			base.teardown(entity, privateMembers, nextState);

			Vector2 position = ((CEnemy)entity.owner).position;

			// One item call with the value 8 at that position.
			CItemManager.instance.create(position, 8);
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>次のspellcardに強制移行する状態。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAICoralB3S();

		#endregion
	}
}
