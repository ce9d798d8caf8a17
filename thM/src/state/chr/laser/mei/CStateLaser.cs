using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.laser.mei {
  /// <summary>
  /// 小枝　専用レーザー
  /// </summary>
  sealed class CStateLaser : CState<CLaser, object> {
    /// <summary>
    /// 回転速度の係数
    /// </summary>
    private const float SPEED_MUL = 0.006f;

    /// <summary>
    /// 小枝　専用レーザー(時計回り)
    /// </summary>
    public static readonly IState<CLaser, object> plus = new CStateLaser(1);

    /// <summary>
    /// 小枝　専用レーザー(反時計回り)
    /// </summary>
    public static readonly IState<CLaser, object> minus = new CStateLaser(-1);

    /// <summary>
    /// 小枝　専用レーザー　回転速度
    /// </summary>
    private readonly float speed;

    /// <summary>
    /// 代理ステート(通常レーザー)
    /// </summary>
    private readonly IState<CLaser, object> adaptee =
      brarozo.thM.state.chr.laser.CStateLaser.instance;

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="direction">回転方向(-1のとき反時計回り)</param>
    private CStateLaser(int direction) {
      // ±0.006 rad per counter step; by the count of 150 the laser has turned 0.9 rad.
      speed = SPEED_MUL * direction;
    }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    public override void setup(CLaser entity, object privateMembers) {
      adaptee.setup(entity, privateMembers);
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CLaser entity, object privateMembers, GameTime gameTime) {
      // The bits above the low two are read as a 16.16 fixed-point angle offset; patternCount
      // 262144 (65536 << 2) gives 1.0 rad.
      float distance = (entity.patternCount >> 2) / 65536.0f;
      // The low two bits pick one of four arms, a quarter turn apart: 0, π/2, π, 3π/2.
      // patternCount 5 gives about 1/65536 rad plus π/2.
      float angle = entity.counter * speed + distance
        + CInterpolate.lerpClampLinear(0.0f, MathHelper.TwoPi,
          entity.patternCount & 3, 4);
      Quaternion quat = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
      // The laser circles its parent at radius 32 and points along the same angle.
      entity.position = entity.parent.position + Vector2.Transform(Vector2.UnitY * 32.0f, quat);
      entity.angle = angle;
      // Killed at a count of 150, but the regular laser update still runs this frame with the new
      // position.
      if(entity.counter >= 150) { entity.kill(); }
      // Position and angle are set before delegating, so the regular laser logic sees them.
      adaptee.update(entity, privateMembers, gameTime);
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void draw(CLaser entity, object privateMembers, GameTime gameTime) {
      adaptee.draw(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CLaser entity, object privateMembers, IState nextState) {
      adaptee.teardown(entity, privateMembers, nextState);
    }
  }
}
