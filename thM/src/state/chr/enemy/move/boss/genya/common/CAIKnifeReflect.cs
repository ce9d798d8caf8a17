/*
 * Knife shot state that bounces once off a side wall of the play field and then goes on as the
 * plain knife shot state. The field rectangle is read from the frame once, when the instance is
 * built, and stretched vertically, so only the left and right edges count. Each update checks the
 * next position; if it is outside the field, the X velocity flips and the shot moves to the
 * wrapped knife state. That wrapped state also does the normal update, drawing and teardown.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.genya.common
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.manager;
	using Microsoft.Xna.Framework;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// ナイフ(反射)
	/// </summary>
	internal sealed class CAIKnifeReflect : CState<CShot, object>
	{
		/// <summary>
		/// There is one static instance, so this is the field area as it was when that instance was
		/// created.
		/// </summary>
		private readonly Rectangle field;
		private readonly IState<CShot, object> adaptee = CAIKnifeShot.instance;
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CAIKnifeReflect()
		{
			// Rectangle is a struct, so Inflate changes only this local copy and leaves the
			// frame's own area as it is.
			Rectangle fieldArea = CFrame.instance.fieldArea;
			// Growing the copy by short.MaxValue up and down means the top and bottom edges in
			// practice never cause a bounce.
			fieldArea.Inflate(0, short.MaxValue);
			field = fieldArea;
		}
		/// <summary>
		/// エンティティの初期化を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// The counter restarts before the knife setup runs.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}
		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void update(CShot entity, object privateMembers,
				GameTime gameTime)
		{
			Vector2 velocity = entity.velocity;
			Vector2 nextPosition = entity.position + velocity;
			// The position one step ahead, turned into a Point, is tested, so the flip happens
			// before the shot crosses the edge.
			if (!field.Contains(nextPosition.toPoint()))
			{
				// Only X flips: a velocity of (3, 2) becomes (-3, 2).
				velocity.X = -velocity.X;
				entity.velocity = velocity;
				// Moving to the plain knife state after the first bounce keeps the shot from
				// bouncing again.
				entity.nextState = adaptee;
			}
			// The wrapped update still runs in this same frame, with the flipped velocity.
			adaptee.update(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// 状態を描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="gameTime">ゲーム時間オブジェクト。</param>
		public override void draw(CShot entity, object privateMembers,
				GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}
		/// <summary>
		/// エンティティの終了処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">privateメンバの可動体（可変長引数の代わり）</param>
		/// <param name="nextState">次に設定される状態。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
		/// <summary>
		/// このステートのインスタンスを取得します。
		/// </summary>
		[SuppressMessage("Microsoft.Performance",
				"CA1802: UseLiteralsWhereAppropriate", Justification = "冗長")]
		public static readonly IState<CShot, object> instance = new CAIKnifeReflect();
	}
}
