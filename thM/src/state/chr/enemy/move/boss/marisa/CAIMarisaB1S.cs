/*
 * Spell-card stage built on CStateSpellModeBase, which runs the stage flow. This class supplies
 * the constants passed to base, the texture region (0, 48, 502, 48), the background state
 * CAISpellBG.instance and the first firing state AimedSpreadShot.instance. When the stage ends,
 * teardown drops items at the boss's position.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.marisa.Attack;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace brarozo.thM.state.chr.enemy.move.boss.marisa
{
	/// <summary>ボスマリサスペカ第1階段を担当する state 用クラス。</summary>
	[CSpellCard]
	internal sealed class CAIMarisaB1S : CStateSpellModeBase
	{
		#region プロパティ

		/// <summary>
		/// C|SpellBG()の代わりを継承先が指定可能なC|SpellBG()代替プロパティ。
		/// </summary>
		protected override IState stateSpellBG
		{
			get
			{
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
				return AimedSpreadShot.instance;
			}
		}

		#endregion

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
			// The base cleanup runs first; the items then appear at the position the boss holds at
			// that moment.
			base.teardown(entity, privateMembers, nextState);
			Vector2 position = ((CEnemy)entity.owner).position;
			// Two drops: one call with the value 10, and one big power item.
			CItemManager.instance.create(position, 10);
			CItemManager.instance.create(CStateItemPower.big, position);
		}

		#region 固有 static readonly メンバ変数

		/// <summary>ボスマリサスペカ第1階段を担当する state 用
		/// クラスのインスタンス。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIMarisaB1S();

		#endregion

		#region コンストラクタ

		/// <summary>ボスマリサスペカ第1階段を担当する state 用クラスの
		/// インスタンスを構築します。</summary>
		private CAIMarisaB1S()
			: base(2000000, 7f, CONTENT.texTextSpellCard1, new Rectangle(0, 48, 502, 48))
		{
		}

		#endregion
	}
}
