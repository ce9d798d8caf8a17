using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.laser;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern10
{
	/// <summary>
	/// 元弥の弾幕パターン10のレーザーAIクラス。
	/// </summary>
	internal sealed class CAILaser : CState<CLaser, object>
	{
		/// <summary>
		/// ナイフレーザーの動作定義
		/// </summary>
		public static readonly IState<CLaser, object> knife =
			new CAILaser(CAIKnifeLaser.instance);
		/// <summary>
		/// シングルレーザーの動作定義
		/// </summary>
		public static readonly IState<CLaser, object> instance =
			new CAILaser(CStateLaser.instance);

		/// <summary>
		/// 実体。
		/// </summary>
		private readonly IState<CLaser, object> adaptee;

		/// <summary>
		/// 外部からコンストラクト不可能にします。
		/// </summary>
		/// <param name="adaptee">実体。</param>
		private CAILaser(IState<CLaser, object> adaptee)
		{
			// Both instances are shared by all lasers, so per-laser data lives on the entity, not
			// here.
			this.adaptee = adaptee;
		}

		/// <summary>
		/// 初期化メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		public override void setup(CLaser entity, object privateMembers)
		{
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// 更新メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="gameTime">フレーム時間情報。</param>
		public override void update(
			CLaser entity, object privateMembers, GameTime gameTime)
		{
			// Wraps adaptee unchanged and only adds a lifetime limit.
			adaptee.update(entity, privateMembers, gameTime);

			int difficulty = (int)CVolatileData.difficulty;

			// Lifetime in frames counted from delay is 40 - 8 × difficulty: 40 at 0, 16 at 3. The
			// adaptee still updates on the frame the laser is killed.
			if (entity.counter - entity.delay >= 40 - difficulty * 8)
			{
				entity.kill();
			}
		}

		/// <summary>
		/// 描画メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="gameTime">フレーム時間情報。</param>
		public override void draw(
			CLaser entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 破棄メソッド。
		/// </summary>
		/// <param name="entity">このステートを保つエンティティ。</param>
		/// <param name="privateMembers">このステートに与えられる情報。</param>
		/// <param name="nextState">遷移先ステート。有効でない場合はnull。</param>
		public override void teardown(
			CLaser entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

	}	// CAILaser {}

}	// brarozo.thM.state.chr.enemy.move.boss.genya.Pattern10 {}
