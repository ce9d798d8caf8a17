using System;

namespace brarozo.thM.state.chr.enemy.move.boss
{
	/// <summary>
	/// [Attribute] スペルカードであることを表現します。
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	sealed class CSpellCardAttribute : Attribute
	{
	}
}
