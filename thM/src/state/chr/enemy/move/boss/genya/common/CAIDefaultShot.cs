/*
 * Acts as the default enemy-shot behaviour while also reporting itself as splittable. Each state
 * callback is forwarded unchanged to CStateShotDefault.enemy, and onSplit answers false for any
 * shot it is given.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.genya.common
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using Microsoft.Xna.Framework;

	/// <summary>分裂しない既定の敵弾ステート</summary>
	internal sealed class CAIDefaultShot : CState<CShot, object>, ISplitable
	{
		/// <summary>インスタンス</summary>
		public static readonly IState<CShot, object> instance = new CAIDefaultShot();

		/// <summary>適用するステート</summary>
		private readonly IState<CShot, object> adaptee =
			brarozo.thM.state.chr.shot.CStateShotDefault.enemy;

		private CAIDefaultShot() { }

		public override void setup(CShot entity, object privateMembers)
		{
			adaptee.setup(entity, privateMembers);
		}

		public override void update(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.update(entity, privateMembers, gameTime);
		}

		public override void draw(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		public override void teardown(
			CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		public bool onSplit(CShot shot)
		{
			return false;
		}
	}
}
