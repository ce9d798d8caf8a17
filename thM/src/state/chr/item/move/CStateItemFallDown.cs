using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.item.move
{
	/// <summary>
	/// アイテムの落下状態を表すステートです。
	/// </summary>
	internal sealed class CStateItemFallDown : CState<CEntity, CItem>
	{
		/// <summary>
		/// 上に打ち上げる状態。
		/// </summary>
		public static readonly IState<CEntity, CItem> upAndFall = new CStateItemFallDown(-2f);

		/// <summary>
		/// 直接落下する状態。
		/// </summary>
		public static readonly IState<CEntity, CItem> directFall = new CStateItemFallDown(0f);

		/// <summary>
		/// Initial vertical speed. Negative values move the item upward first; gravity then pulls
		/// it down.
		/// </summary>
		private readonly float firstSpeed;

		private CStateItemFallDown(float firstSpeed)
		{
			this.firstSpeed = firstSpeed;
		}

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CEntity entity, CItem privateMembers)
		{
			// The horizontal speed is always reset to zero, so any sideways motion from before is
			// dropped.
			privateMembers.velocity = new Vector2(0f, firstSpeed);
		}

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, CItem privateMembers, GameTime gameTime)
		{
			Vector2 vel = privateMembers.velocity;
			// Gravity of 0.05 per update. From -2 it takes about 110 updates to pass 3.5; from 0,
			// about 70.
			vel += new Vector2(0, 0.05f);
			privateMembers.velocity = vel;
			// Once the falling speed passes 3.5, the state ends and the velocity is left at that
			// value.
			if (vel.Y > 3.5f) entity.nextState = CState.empty;
		}

		/// <summary>
		/// グラフィックを描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw(CEntity entity, CItem privateMembers, GameTime gameTime) { }

		/// <summary>
		/// ステート終了時の処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="nextState">次フレームでのステート。</param>
		public override void teardown(CEntity entity, CItem privateMembers, IState nextState) { }
	}
}
