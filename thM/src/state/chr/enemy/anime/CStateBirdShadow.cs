using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.anime {
  /// <summary>
  /// 敵 鳥の影 ステート
  /// </summary>
  sealed class CStateBirdShadow : CState<CEntity, CEnemy> {
    /// <summary>
    /// 当たり判定(半径・ドット単位)
    /// </summary>
    private const float HITAREA = 10.0f;

    /// <summary>
    /// 撃破時の基本得点
    /// </summary>
    private const int SCORE_BASE = 1;

    /// <summary>
    /// テクスチャ
    /// </summary>
    private readonly CCache<Texture2D> texture;

    /// <summary>
    /// アニメーションのデータ
    /// </summary>
    private readonly CCache<CAnimationSpriteData> animationData;
    /// <summary>
    /// DepthOfField の値を表します。
    /// </summary>
    private static readonly float layer = ELayer.enemy.getLayer();

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="texture">テクスチャ</param>
    /// <param name="animationData">
    /// テクスチャにアニメーションが含まれている場合はそのデータ。
    /// 含まれていないならnull。
    /// </param>
    
    private CStateBirdShadow(
      CCache<Texture2D> texture,
      CCache<CAnimationSpriteData> animationData) {
      this.texture = texture;
      this.animationData = animationData;
    }
    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CEntity entity, CEnemy privateMembers) {
      // hitAreaB is half the radius here, as in the other enemy states.
      privateMembers.hitArea = HITAREA;
      privateMembers.hitAreaB = 5.0f;
      CAnimationSprite animation = privateMembers.animationSprite;
      animation.texture = texture;
      // layerGap offsets this enemy within the shared enemy layer.
      animation.layer = layer + privateMembers.layerGap;
      // setData must come first, because gotoAndPlay reads keyFrames from the data.
      animation.setData(animationData);
      animation.gotoAndPlay(EAction.loop);
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CEntity entity, CEnemy privateMembers, GameTime gameTime) {
      CAnimationSprite animation = privateMembers.animationSprite;
      // Flipped only while moving right; X of 0 or less draws unflipped.
      animation.effect = privateMembers.velocity.X <= 0.0f
        ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
      Vector2 velocity = privateMembers.velocity;
      // Rotation is only updated while moving, so a stopped shadow keeps its last angle.
      if(velocity != Vector2.Zero) {
        // Straight-down velocity (0, 1) gives π/2 minus π/2, which is 0. The unrotated art is the
        // downward heading.
        animation.rotate =
          (float)Math.Atan2(velocity.Y, velocity.X) - MathHelper.PiOver2;
      }
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void draw(CEntity entity, CEnemy privateMembers, GameTime gameTime) { }

    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CEntity entity, CEnemy privateMembers, IState nextState) {
      // The shared sprite must not carry this rotation into the next state.
      privateMembers.animationSprite.rotate = 0.0f;
      // Score and sound come only when destroyed. Any other exit gives nothing.
      if(privateMembers.life <= 0) {
        // The product is truncated and then multiplied by 10. For example, point 250 gives 25, so
        // 250 is added. Point 5 gives 0.5, which truncates to 0. A point below 1 counts as 1.
        CVolatileData.score += ((int)(SCORE_BASE
          * MathHelper.Max(CVolatileData.point, 1.0f) * 0.1)) * 10;
        CGame.se.play(EAudioIndex.enep00.getAsset());
      }
    }

    /// <summary>
    /// DI コンテナに登録するための <see cref="IState{TEntity, TPrivateMembers}" />
    /// </summary>
    public static readonly IState<CEntity, CEnemy> instance =
      new CStateBirdShadow(CONTENT.texDotEnemyOther, CONTENT.asiZakoShadow);
  }
}
