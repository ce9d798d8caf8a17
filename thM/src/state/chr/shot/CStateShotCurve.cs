/*
 * Enemy shot that turns at a fixed rate. It wraps CStateShotDefault.enemy and passes each call
 * through. Its only own work is setting the shot's angular value in setup and clearing it in
 * teardown. The four shared instances differ just in that rate and its sign: 0.01 or 0.02 radians
 * per frame, either way.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot
{
	/// <summary>
	/// 一定の角速度で曲がる敵弾の状態モデルです。
	/// </summary>
	internal sealed class CStateShotCurve : CState<CShot, object>
	{
		/// <summary>ゆるやかに右へ曲がる弾。</summary>
		public static readonly IState<CShot, object> A = new CStateShotCurve(0.01f);

		/// <summary>ゆるやかに左へ曲がる弾。</summary>
		public static readonly IState<CShot, object> B = new CStateShotCurve(-0.01f);

		/// <summary>右へ曲がる弾。</summary>
		public static readonly IState<CShot, object> C = new CStateShotCurve(0.02f);

		/// <summary>左へ曲がる弾（<see cref="C"/> の逆）。</summary>
		public static readonly IState<CShot, object> _C = new CStateShotCurve(-0.02f);

		/// <summary>角速度（ラジアン／フレーム）。</summary>
		private readonly float angular;

		/// <summary>弾動作。</summary>
		private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		/// <summary>コンストラクタ。</summary>
		/// <param name="angular">角速度。</param>
		private CStateShotCurve(float angular)
		{
			// Fixed per instance. The constructor is private, so the four static fields are the
			// only rates there are.
			this.angular = angular;
		}

		/// <summary>角速度を与えます。</summary>
		/// <param name="entity">弾。</param>
		/// <param name="privateMembers">なし。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// The rate is written onto the shot itself before the default setup runs. This state
			// only stores the rate and hands it over.
			entity.angular = angular;
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>毎フレームの更新処理を行います。</summary>
		/// <param name="entity">弾。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>毎フレームの描画処理を行います。</summary>
		/// <param name="entity">弾。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>角速度を戻します。</summary>
		/// <param name="entity">弾。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			// Reset to 0 before the default teardown, so a shot moved to another state does not
			// keep its turning rate.
			entity.angular = 0f;
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
