/*
 * Bomb AI for another player type. The base receives 300 and 240, and the cut-in comes from
 * cutinState. setup adds one indigo player laser at the player's position with size (1, 640),
 * angle 0 and teeth 2, then plays a laser sound.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.nitori {
  /// <summary>
  /// 河城　自機Ａ　ボム用AI
  /// </summary>
  sealed class CBombAIMain : CAIBombBase {
    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    CBombAIMain() : base(300, 240) { }
    protected override IState cutinState {
      get { return CStateCutIn.nitori; }
    }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    public override void setup(CEntity entity, CPlayer privateMembers) {
      // The base setup runs first, before the laser is created and before the sound plays.
      base.setup(entity, privateMembers);
      CLaser laser = CLaserManager.player.create(CStateNitori.instance, CStateGraphics.indigoBig,
        privateMembers.position, new Vector2(1.0f, 640.0f));
      laser.vector2Angle = laser.convertToAngleNOOP;
      laser.angle2Vector = laser.convertToVelocityNOOP;
      laser.angle = 0.0f;
      laser.teeth = 2.0f;
      CGame.se.play(EAudioIndex.lazer00.getAsset());
    }
  }
}
