using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.shot.anime
{
	/// <summary>
	/// 自機弾アニメーションの状態モデルです。
	/// </summary>
	internal sealed class CStateAnimation : CState<CEntity, CShot>
	{
		/// <summary>
		/// 赤い炎になる。
		/// </summary>
		public static readonly IState<CEntity, CShot> flameRed =
			new CStateAnimation( CONTENT.texDotShotEx, CONTENT.asiShotFlameRed, true, 8F, ELayer.fieldAdd );

		/// <summary>
		/// 青い炎になる。
		/// </summary>
		public static readonly IState<CEntity, CShot> flameBlue =
			new CStateAnimation( CONTENT.texDotShotEx, CONTENT.asiShotFlameBlue, true, 8F, ELayer.fieldAdd );

		/// <summary>
		/// 使用するテクスチャ。
		/// </summary>
		private readonly Texture2D texture;

		/// <summary>
		/// 使用する動画定義。
		/// </summary>
		private readonly CAnimationSpriteData animationData;

		/// <summary>
		/// 当たり判定の半径。
		/// </summary>
		private readonly float hitArea;

		/// <summary>
		/// Z軸深さ。
		/// </summary>
		private readonly float layer;

		/// <summary>
		/// 回転角度を取得するデリゲート。
		/// </summary>
		private readonly Func<CEntity, CShot, float> getRotate;

		/// <summary>
		/// CStateAnimation クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="texture">使用するテクスチャ。</param>
		/// <param name="animationData">使用する動画定義。</param>
		/// <param name="directivity">方向性の有無。</param>
		/// <param name="hitArea">当たり判定の半径。</param>
		/// <param name="layer">Z軸深さ。</param>
		private CStateAnimation(
			Texture2D texture,
			CAnimationSpriteData animationData,
			bool directivity,
			float hitArea,
			ELayer layer )
		{
			this.texture = texture;
			this.animationData = animationData;
			// The stored value is twice the argument: 8F becomes 16F.
			this.hitArea = hitArea * 2F;
			this.layer = layer.getLayer();
			// One operand is an explicit Func because a conditional between two bare lambdas has
			// no type to infer. Non-directional shots spin with the counter, reaching 1.0 at
			// counter 180.
			getRotate = directivity
				? ( e, s ) => s.angle
				: new Func<CEntity, CShot, float>( ( e, s ) => e.counter / 180F );
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		public override void setup( CEntity entity, CShot privateMembers )
		{
			// Shots are pooled, so the shared sprite is fully reconfigured on every setup before
			// it is added to the shot's task manager.
			CAnimationSprite aiAnime = privateMembers.animationSprite;
			aiAnime.setData( animationData );
			aiAnime.nextState = CStateASCustomColor.instance;
			aiAnime.sprite = CGame.sprite;
			aiAnime.texture = texture;
			// layerGap comes from the manager's create. It shifts each shot's depth slightly off
			// the shared layer.
			aiAnime.layer = layer + privateMembers.layerGap;
			aiAnime.gotoAndPlay( EAction.Default );
			privateMembers.taskManager.Add( aiAnime );
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void update( CEntity entity, CShot privateMembers, GameTime gameTime )
		{
			// Recomputed every frame, so directional shots follow any change to angle.
			privateMembers.animationSprite.rotate = getRotate( entity, privateMembers );
		}

		/// <summary>
		/// 毎フレームの描画処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="gameTime">1フレームあたりの時間。</param>
		public override void draw( CEntity entity, CShot privateMembers, GameTime gameTime )
		{
		}

		/// <summary>
		/// 破棄処理を行います。
		/// </summary>
		/// <param name="entity">呼び出し元インスタンス。</param>
		/// <param name="privateMembers">弾オブジェクト。</param>
		/// <param name="nextState">状態クラスの予約状態。</param>
		public override void teardown( CEntity entity, CShot privateMembers, IState nextState )
		{
		}
	}
}
