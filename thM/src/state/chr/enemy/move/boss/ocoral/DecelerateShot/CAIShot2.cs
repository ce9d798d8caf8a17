using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.DecelerateShot
{
	/// <summary>
	/// 減速して停止した後、自機に向けて加速する敵弾制御CStateクラス。
	/// </summary>
	internal sealed class CAIShot2 : CState<CShot, object>
	{
		#region コンストラクタ

		/// <summary>
		/// 減速して停止した後、自機に向けて加速する敵弾制御CStateクラスの
		/// インスタンスを構築します。
		/// </summary>
		private CAIShot2()
		{
		}

		#endregion

		#region メソッド
		#region ■制御

		/// <summary>状態に入る時、一度だけ呼ばれます。初期化処理を担当します。
		/// </summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>1フレームに一回呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			// The default enemy shot state runs first. This state only adds the slowdown and the
			// turn toward the player on top of it.
			adaptee.update(entity, privateMembers, gameTime);

			// Speed drops by 10% per frame. Example: starting from speed 2, it falls below 0.1
			// after 29 frames.
			Vector2 velocity =
				entity.velocity = entity.velocity * 0.9f;

			// A squared length below 0.01 means a speed below 0.1.
			if(0.01f > velocity.LengthSquared())
			{
				CPlayer target = CPlayer.instance;
				Vector2 accelerate = CVectorUtil.normalize(
					target.position - entity.position, Vector2.UnitY);

				// The aim is taken once here, and the shot does not track the player after this.
				entity.accelerate = accelerate * 0.08f;
				entity.velocity = accelerate * 0.5f;
				// Hands the shot over to the default state. This stops the 0.9 factor above, which
				// would otherwise keep cancelling the acceleration.
				entity.nextState = adaptee;
			}
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>状態から抜ける時、一度だけ呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。</param>
		public override void teardown(CShot entity,
			object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>減速して停止した後、自機に向けて加速する
		/// 敵弾制御CStateクラスのインスタンス。</summary>
		public static readonly IState<CShot, object> instance = new CAIShot2();

		/// <summary>通常敵弾制御CState実装クラス。</summary>
		private static readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;

		#endregion
	}
}
