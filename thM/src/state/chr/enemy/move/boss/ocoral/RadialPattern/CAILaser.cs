/*
 * Laser state that wraps the shared CStateLaser.instance and forwards every call to it. In setup
 * it swaps the laser's angle and velocity conversion delegates for the entity's NOOP methods. Each
 * update sets the laser's velocity to its offset from the parent, so the laser is pulled to the
 * parent. Once the parent is null, control passes back to the plain adaptee.
 */
#region -using-

using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.RadialPattern
{
	/// <summary>レーザー本体が持つCState実装クラス。</summary>
	internal sealed class CAILaser : CState<CLaser, object>
	{
		#region コンストラクタ

		/// <summary>レーザー本体が持つCState実装クラスのインスタンスを構築します。
		/// </summary>
		private CAILaser()
		{
		}

		#endregion

		#region CAIDefault メソッド (override) / イベントハンドラ
		#region ■制御

		/// <summary>stateに入る時、一度だけ呼ばれます。初期化処理を担当します。
		/// </summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">クラス独自データ。
		/// 使わない場合も固有のメンバ変数でいいのでインスタンス化してください。
		/// </param>
		public override void setup(CLaser entity, object privateMembers)
		{
			// The adaptee runs first, so the two assignments below are what stands when setup
			// returns.
			adaptee.setup(entity, privateMembers);
			// Both delegates are replaced together with the entity's own NOOP conversion methods.
			entity.vector2Angle = entity.convertToAngleNOOP;
			entity.angle2Vector = entity.convertToVelocityNOOP;
		}

		/// <summary>1フレームに一回、Update()の代わりに呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">クラス独自データ。
		/// 使わない場合も固有のメンバ変数でいいのでインスタンス化してください。
		/// </param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CLaser entity, object privateMembers, GameTime gameTime)
		{
			// The common update runs before the velocity is overwritten, so the parent offset
			// below wins for this frame.
			adaptee.update(entity, privateMembers, gameTime);
			CCharacter parent = entity.parent;

			// Without a parent there is nothing to follow: the laser falls back to the adaptee,
			// and the early return keeps parent from being dereferenced.
			if(null == parent)
			{
				entity.nextState = adaptee;
				return;
			}

			// The velocity is the whole offset. Example: laser at (100, 50) and parent at (120,
			// 40) gives (20, −10).
			entity.velocity = parent.position - entity.position;
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">クラス独自データ。
		/// 使わない場合も固有のメンバ変数でいいのでインスタンス化してください。
		/// </param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CLaser entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">クラス独自データ。
		/// 使わない場合も固有のメンバ変数でいいのでインスタンス化してください。
		/// </param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。
		/// </param>
		public override void teardown(CLaser entity,
			object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>レーザー本体が持つCState実装クラスのインスタンス。</summary>
		public static readonly IState<CLaser, object> instance = new CAILaser();

		/// <summary>共通処理を担当する実装。</summary>
		private static readonly IState<CLaser, object> adaptee =
			CStateLaser.instance;

		#endregion
	}
}
