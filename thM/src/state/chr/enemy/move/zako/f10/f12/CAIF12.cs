/*
 * Sets up a fairy enemy. Setup gives it 255 maximum life and exactly one AI slot, which starts in
 * a fade-in state. It also makes the enemy fully transparent and selects its graphics state, then
 * runs the base setup. Teardown creates items at the enemy's position only when it leaves with no
 * life left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.entity.game.flyweight;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f12
{
	/// <summary>
	/// 妖精C型のAIです。
	/// </summary>
	internal sealed class CAIF12 : CStateBase
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CAIF12();
		/// <summary>
		/// デフォルトの拡大率を指定します。
		/// </summary>
		public const float DEFAULT_SCALE = 0.2f;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIF12()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void setup(CEnemy entity, object privateMembers)
		{
			// Casting byte.MaxValue gives a maximum life of 255.
			entity.maxLife = (int)(byte.MaxValue);
			// The AI list is resized to one slot before slot 0 is indexed below.
			entity.aiList.Count = 1;
			// 第1 AI切り替え
			entity.aiList[0].nextState = ai.CStateEnemyFadeIn.instance;
			// The enemy starts fully transparent; the fade-in state chosen above is the first AI
			// to run.
			entity.color = Color.TransparentWhite;
			entity.aiGraphics.nextState = CStateFairy.orangeNA;
			base.setup(entity, privateMembers);
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		/// <param name="nextState">次のステート。</param>
		public override void teardown(CEnemy entity, object privateMembers, IState nextState)
		{
			// Only an exit with life at or below zero creates items; every other transition skips
			// the drop.
			if (entity.life <= 0)
			{
				Vector2 position = entity.position;
				CItemManager.instance.create(position, 2);
			}
			// The base teardown runs after the drop on both paths.
			base.teardown(entity, privateMembers, nextState);
		}
	}
}
