using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.shot.mei
{
	/// <summary>
	/// 標的捜索のAI状態
	/// </summary>
	sealed class CStateHoming : CState<CShot, object>
	{
		/// <summary>
		/// シングルトンパターン用オブジェクト
		/// </summary>
		public static readonly IState<CShot, object> instance = new CStateHoming();
		/// <summary>
		/// Setup, drawing and teardown are the default enemy shot behaviour. Only the steering is
		/// added.
		/// </summary>
		readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;

		/// <summary>
		/// 標的捜索のAI状態オブジェクトを生成します。
		/// </summary>
		private CStateHoming() { }

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// The counter is reset on entry so the steering window is measured from the moment
			// this state starts.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void update(CShot entity, object privateMembers,
			GameTime gameTime)
		{
			int counter = entity.counter;
			Vector2 position = entity.position;
			// Steering applies only on counts 20 to 50 inclusive, 31 frames. Before and after that
			// window the shot keeps its velocity.
			if(counter >= 20 && counter <= 50)
			{
				Vector2 move = CPlayer.instance.position - position;
				// Steering stops within 64 pixels of the player, so the shot passes by instead of
				// circling the player.
				if(move.LengthSquared() > 64 * 64)
				{
					move.Normalize();
					// Half a unit of pull toward the player is added to the current heading, and
					// the speed is kept. Example: velocity (2,0) with the player straight below
					// gives (2,0.5), renormalised and scaled back to length 2.
					move = entity.velocity + move * 0.5F;
					move.Normalize();
					entity.velocity = move * entity.velocity.Length();
				}
			}
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 描画します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void draw(CShot entity, object privateMembers,
			GameTime gameTime) { adaptee.draw(
			entity, privateMembers, gameTime); }

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
