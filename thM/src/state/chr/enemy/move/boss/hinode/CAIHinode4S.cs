using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	/// <summary>
	/// 弾幕状態を制御する AI 状態を定義します。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHinode4S : CStateSpellModeBase
	{
		/// <summary>
		/// 弾幕状態の AI 状態を表す
		/// <see cref="IState{CVariableOwner, Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIHinode4S();

		/// <summary>
		/// <see cref="CAIHinode4S"/> の新しいインスタンスを初期化します。
		/// </summary>
		private CAIHinode4S() : base(2000000, 1.0f,
			CONTENT.texTextSpellCard2,
			new Rectangle(0 * 0x10, 39 * 0x10, 27 * 0x10, 3 * 0x10))
		{
		}

		/// <summary>
		/// 弾幕状態の背景 AI を取得します。
		/// </summary>
		protected override IState stateSpellBG
		{
			get { return CAISpellBG.instance; }
		}

		/// <summary>
		/// 弾幕状態の最初の弾幕 AI を取得します。
		/// </summary>
		protected override IState stateFirstBullet
		{
			get { return brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern4.HinodeDecayStepState.instance; }
		}

		/// <summary>
		/// 状態の後始末を行います。
		/// </summary>
		/// <param name="entity">対象となるエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>に紐づくオブジェクト。</param>
		/// <param name="nextState">
		/// 次の状態オブジェクト。遷移しない場合は <c>null</c>。
		/// </param>
		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState)
		{
			// The base teardown runs before the items are dropped.
			base.teardown(entity, privateMembers, nextState);
			CEnemy enemy = (CEnemy)entity.owner;
			// One item is created with 32 at the centre, then nine with 24 on a ring around it.
			CItemManager.instance.create(enemy.position,
				32);
			const int EP_NUM = 9;
			Vector2 baseVelocity = new Vector2(0.0f, 10.0f);
			float epRadius = 5.0f;
			// 6.2831855 is 2π, so the nine items sit 40 degrees apart.
			float epSpace = 6.2831855f / EP_NUM;
			for(int i = 0; i < EP_NUM; i++)
			{
				Vector2 angle = Vector2.Transform(baseVelocity,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, epSpace * i));
				// The radius is the length 10 of baseVelocity times 5, which is 50 units. The
				// first item is placed at (0, 50) from the centre.
				Vector2 epPos = angle * epRadius;
				CItemManager.instance.create(enemy.position + epPos,
					24);
			}	// for
		}
	}	// class
}	// namespace
