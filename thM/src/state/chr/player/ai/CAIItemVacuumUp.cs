/*
 * Player sub-task that runs every 10 counts while the player's power is at least 128 and its Y
 * position is under 128. When those hold, it applies CItemManager.vacuumUp to each item in
 * CItemManager. setup, draw and teardown do nothing.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
namespace brarozo.thM.state.chr.player.ai
{
	/// <summary>アイテム自動回収状態です。</summary>
	sealed class CAIItemVacuumUp : CState<
		CEntity, CPlayer>
	{
		/// <summary>この状態を示すインスタンスです。</summary>
		public readonly static IState<CEntity, CPlayer>
			instance = new CAIItemVacuumUp();
		/// <summary>アイテム自動回収状態です。</summary>
		private CAIItemVacuumUp() { }

		public override void setup(
			CEntity entity, CPlayer privateMembers) { }

		/// <summary>アイテムを集めます。</summary>
		/// <param name="entity">自身を保持するエンティティ。</param>
		/// <param name="privateMembers">状態クラス毎に用意された要素。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CEntity entity,
			CPlayer privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			Microsoft.Xna.Framework.Vector2 pos = privateMembers.position;
			// Power of exactly 128 qualifies, but a Y of exactly 128 does not.
			if (entity.counter % 10 == 0 && privateMembers.power >= 128
				&& pos.Y < 128)
			{
				CItemManager.instance.ForEach(CItemManager.vacuumUp);
			}
		}

		public override void draw(
			CEntity entity, CPlayer privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime) { }

		public override void teardown(
			CEntity entity, CPlayer privateMembers, IState nextState) { }
	}
}
