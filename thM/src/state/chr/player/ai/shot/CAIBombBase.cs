using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.player.ai.shot
{
	/// <summary>
	/// ボム機の攻撃を制御する基底部です。
	/// </summary>
	internal abstract class CAIBombBase : CState<CEntity, CPlayer>
	{
		/// <summary>
		/// 無敵状態モード切り替え。
		/// </summary>
		protected readonly int invincible;

		/// <summary>
		/// 破棄までにかかるコマ数です。
		/// </summary>
		protected readonly int expires;

		/// <summary>
		/// このAI状態にする時に出現させるカットインの状態。
		/// </summary>
		protected abstract IState cutinState { get; }

		/// <summary>
		/// CAIBombBase クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="invincible">無敵モード切り替え。負数で最後まで切替不可能。0で無効。</param>
		/// <param name="expires">攻撃が終了してから、爆弾が消えるまでのコマ数。</param>
		public CAIBombBase( int invincible, int expires )
		{
			// invincible is never below expires. With invincible -1 and expires 120 the stored
			// value is 120, and 0 likewise becomes 120.
			this.invincible = Math.Max( expires, invincible );
			this.expires = expires;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		public override void setup( CEntity entity, CPlayer privateMembers )
		{
			CGame.se.play( EAudioIndexExtension.getAsset( EAudioIndex.power3 ) );
			CGizmoManager.instance.create( cutinState, Vector2.Zero );
			// The counter restarts here, so the expires check below counts from this setup.
			entity.resetCounter();
			privateMembers.startInvincible( invincible );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void update( CEntity entity, CPlayer privateMembers, GameTime gameTime )
		{
			int counter = entity.counter;
			// Items are pulled in on counter values 0, 10, 20, and so on.
			if( counter % 10 == 0 )
			{
				CItemManager.instance.ForEach( CItemManager.vacuumUp );
			}
			// Uses >=, so an expires of 0 disposes on the first update.
			if( counter >= expires ) { entity.Dispose(); }
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void draw( CEntity entity, CPlayer privateMembers, GameTime gameTime )
		{
		}

		/// <summary>
		/// 破棄処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="nextState">状態クラスの予約状態。</param>
		public override void teardown( CEntity entity, CPlayer privateMembers, IState nextState )
		{
		}
	}
}
