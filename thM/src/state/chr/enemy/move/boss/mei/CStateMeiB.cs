/*
 * Defines this boss by passing 40000, 5000 and a source rectangle to CStateBossBase. Its mode list
 * holds five states in a fixed order.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{

	internal sealed class CStateMeiB : CStateBossBase
	{

		public static readonly IState<CEnemy, object> instance = new CStateMeiB();

		public CStateMeiB()
			: base(40000, 5000, new Rectangle(0, 16, 146, 14))
		{
		}

		protected override IState[] mode
		{
			get
			{
				// A new array is built each time the property is read.
				return new IState[]
				{
					MeiSetupState.instance,
					CAIMeiB1S.instance,
					CAIMeiReturnHome.instance,
					CAIMeiB2S.instance,
					CAIMeiB3S.instance
				};
			}
		}
	}
}
