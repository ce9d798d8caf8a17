/*
 * Single shared pool manager for item characters. Items can be created from a fixed table that
 * repeats in a cycle, by an explicit kind, or as a random scatter around a point; the scatter uses
 * the table overload for each item. The table cursor is shared by every pattern-based creation and
 * goes back to the start only in Dispose. Two static actions change an item's movement AI, one to
 * the vacuum-up state and one to a direct fall.
 */
namespace brarozo.thM.entity.game.flyweight
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.CL.entity.fryweight;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.chr.item;
	using brarozo.thM.state.chr.item.move;
	using brarozo.thM.state.manager;
	using Microsoft.Xna.Framework;
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// アイテムマネージャ
	/// </summary>
	internal sealed class CItemManager : CChrFlyweightManager<CItem>
	{
		/// <summary>
		/// カスタムタスクマネージャのインスタンスを表します。
		/// </summary>
		public new static readonly CItemManager instance = new CItemManager();
		/// <summary>
		/// 使用中のテーブルエントリを掃除機アクションの対象にします。
		/// </summary>
		public static readonly Action<IEntity> vacuumUp = entity =>
			CFlyweight<CItem>.actionBase(entity,
				e => ((CItem)e).aiMove.nextState = CStateItemVacuumUp.instance);
		/// <summary>
		/// 使用中のテーブルエントリを落下アクションの対象にします。
		/// </summary>
		public static readonly Action<IEntity> fallDown = _fallDown;
		/// <summary>
		/// 固定読み込みアイテムパターン
		/// </summary>
		private readonly IState[] itemTable = new IState[]
		{
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPoint.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.big,
			CStateItemPower.small ,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPoint.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPoint.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.big,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPower.small,
			CStateItemPoint.big,
			CStateItemPower.small,
		};
		/// <summary>
		/// アイテムパターン
		/// </summary>
		private int index = 0;
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CItemManager() :
			base(() => new CItem())
		{
			// The task manager starts in the threaded flyweight state, and Dispose sets this same
			// state again after the base cleanup.
			taskManager.nextState = CStateFlyweightWithThreading.instance;
		}
		/// <summary>
		/// 使用中のテーブルエントリを落下アクションの対象にするメソッドです。
		/// </summary>
		/// <param name="entity">アイテムのエンティティ。</param>
		[SuppressMessage("Microsoft.Design", "CA1062: ValidateArgumentsOfPublicMethods")]
		private static void _fallDown(IEntity entity)
		{
			// The movement AI is a separate entity from the item, so the item's state and the AI's
			// state are checked separately.
			IEntity moveai = ((CItem)entity).aiMove;
			// Only an item that is in use, has a movement state, and is neither being launched nor
			// in the up-and-fall motion is redirected, so a launch or an up-and-fall already
			// running is not overridden.
			if (entity.currentState != CState.empty &&
					moveai.currentState != CState.empty &&
					moveai.currentState != CStateItemLaunch.instance &&
					moveai.currentState != CStateItemFallDown.upAndFall)
			{
				moveai.nextState = CStateItemFallDown.directFall;
			}
		}
		/// <summary>
		/// 使用中のテーブルエントリをすべて未使用状態にします。
		/// </summary>
		public override void Dispose()
		{
			// Reset the cursor so the next run starts from the first table entry again.
			index = 0;
			base.Dispose();
			// Sets again the task manager state chosen in the constructor, so the pooled manager
			// can be reused.
			taskManager.nextState = CStateFlyweightWithThreading.instance;
		}
		/// <summary>
		/// アイテムを作成します。
		/// </summary>
		/// <param name="position">生成位置。</param>
		/// <returns>生成されたアイテムへの参照。</returns>
		public CItem create(Vector2 position)
		{
			// The entry at the cursor picks the item kind; for example, the first three calls give
			// small power, small power, then big point.
			CItem result = create(itemTable[index], position);
			// The cursor wraps over the 60-entry table: after index 59 the next call uses index 0.
			index = (index + 1) % itemTable.Length;
			return result;
		}
		/// <summary>
		/// 指定した種類のアイテムを作成します。
		/// </summary>
		/// <param name="position">生成位置。</param>
		/// <param name="item">アイテムの種類。</param>
		/// <returns>生成されたアイテムへの参照。</returns>
		public CItem create(Vector2 position, EItem item)
		{
			// life maps to the extend state and point to a big point item; every other EItem value
			// falls back to the score item.
			return create(item == EItem.life ? CStateItemExtend.instance :
				item == EItem.point ? CStateItemPoint.big : CStateItemScore.instance, position);
		}
		/// <summary>
		/// アイテムを作成します。
		/// </summary>
		/// <param name="posBase">基点座標。</param>
		/// <param name="count">生成個数。</param>
		public void create(Vector2 posBase, int count)
		{
			Random random = CStaticRandom.random;
			// Runs exactly count times; a count of zero or less creates nothing.
			while (--count >= 0)
			{
				// Each item gets a random angle in [0, 2π) and a distance of 12 to 23 units,
				// because the upper bound of Random.Next is exclusive; the UnitY offset is rotated
				// about the Z axis by that angle.
				float angle = (float)random.NextDouble() * MathHelper.TwoPi;
				Quaternion rot = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
				Vector2 destPosition = posBase + Vector2.Transform(
						Vector2.UnitY * random.Next(12, 24), rot);
				// Goes through the pattern overload, so each scattered item also moves the shared
				// table cursor forward by one.
				create(destPosition);
			}
		}
	}
}
