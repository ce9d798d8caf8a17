/*
 * Bomb AI for one player type. After the base bomb setup, it fires seven player lasers from the
 * player's position in a fan, sized from micro up to large and back down. A sound effect plays 30
 * frames in, and the rest of the bomb is left to the base update. The base class receives 210 and
 * 150, and the cut-in state comes from cutinState.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.player;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.momiji {
  /// <summary>
  /// 椛　自機Ａ　ボム用AI
  /// </summary>
  sealed class CBombAIMain : CAIBombBase {
    /// <summary>
    /// 生成される<see cref="CLaser"/>の大きさから構成される配列。
    /// </summary>
    private readonly IState[] states = {
      CStateMomiji.micro,
      CStateMomiji.small,
      CStateMomiji.middle,
      CStateMomiji.large,
      CStateMomiji.middle,
      CStateMomiji.small,
      CStateMomiji.micro
    };

    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly IState<CEntity, CPlayer> instance = new CBombAIMain();

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    CBombAIMain() : base(210, 150) { }
    protected override IState cutinState {
      get { return CStateCutIn.momiji; }
    }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    public override void setup(CEntity entity, CPlayer privateMembers) {
      base.setup(entity, privateMembers);
      // cnt runs from 6 down to 0 and indexes states; the angle is interpolated between -2 and 2
      // radians over cnt 0 to 6, so cnt 0 gives -2, the large laser at cnt 3 gives 0, and cnt 6
      // gives 2.
      int cnt = states.Length;
      while((--cnt) >= 0) {
        float angle = CInterpolate.
          lerpClampLinear(-4.0f / 2, 4.0f / 2, cnt, states.Length - 1);
        Quaternion quat = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
        CLaser laser = CLaserManager.player.create(states[cnt], CStateGraphics.redBig,
          privateMembers.position, Vector2.One);
        laser.vector2Angle = laser.convertToAngleNOOP;
        laser.angle2Vector = laser.convertToVelocityNOOP;
        // Velocity is the tiny vector (0, -0.01) rotated by the same angle, so each laser moves
        // along its own fan direction.
        laser.velocity = Vector2.Transform(-Vector2.UnitY * 0.01f, quat);
        laser.angle = angle;
        laser.teeth = 1.5f;
      }
    }

    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime) {
      // counter equals 30 on only one frame, so the sound plays a single time.
      if(entity.counter == 30) {
        CGame.se.play(EAudioIndex.power0.getAsset());
      }
      base.update(entity, privateMembers, gameTime);
    }
  }
}
