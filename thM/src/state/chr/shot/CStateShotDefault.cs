using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot
{
	/// <summary>
	/// 弾オブジェクトの標準状態モデルです。
	/// </summary>
	internal sealed class CStateShotDefault : CState<CShot, object>
	{
		/// <summary>
		/// 自機弾オブジェクトの標準状態モデルです。
		/// </summary>
		public static readonly IState<CShot, object> player =
			new CStateShotDefault( CShotManager.player );

		/// <summary>
		/// 敵弾オブジェクトの標準状態モデルです。
		/// </summary>
		public static readonly IState<CShot, object> enemy =
			new CStateShotDefault( CShotManager.enemy );

		/// <summary>
		/// フィールド境界です。この境界範囲から出ると、弾は消えます。
		/// </summary>
		private readonly Rectangle fieldArea;

		/// <summary>
		/// この状態モデルを使用するフライ級マネージャです。
		/// </summary>
		private readonly CChrFlyweightManager<CShot> manager;

		/// <summary>
		/// CStateShotDefault クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="manager">この状態モデルを使用するフライ級マネージャ。</param>
		private CStateShotDefault( CChrFlyweightManager<CShot> manager )
		{
			this.manager = manager;
			Rectangle area = CFrame.instance.fieldArea;
			// The margin is 64 on each side, wider than the manager's 48. A shot between 48 and 64
			// pixels outside the field is no longer a getNear target but has not yet been removed.
			area.Inflate( 64, 64 );
			fieldArea = area;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">なし。</param>
		public override void setup( CShot entity, object privateMembers )
		{
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void update( CShot entity, object privateMembers, GameTime gameTime )
		{
			// Only shots flagged overAndKill are removed for leaving the area. A shot with no life
			// left is removed either way.
			if( ( entity.overAndKill && !fieldArea.Contains( entity.position.toPoint() ) )
				|| ( entity.life <= 0 ) )
			{
				entity.Dispose();
			}
			// There is no early return after Dispose, so both sub-states still update once on the
			// frame of disposal, graphics before movement.
			entity.aiGraphics.update( gameTime );
			entity.aiMove.update( gameTime );
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void draw( CShot entity, object privateMembers, GameTime gameTime )
		{
			entity.aiGraphics.draw( gameTime );
			entity.aiMove.draw( gameTime );
		}

		/// <summary>
		/// 破棄処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">なし。</param>
		/// <param name="nextState">状態クラスの予約状態。</param>
		public override void teardown( CShot entity, object privateMembers, IState nextState )
		{
		}
	}
}
