/*
 * Acts as an enemy shot that passes each lifecycle call to the default enemy shot state first,
 * then adds its own work. setup makes the shot invincible, speeds it up according to difficulty
 * and stores a direction perpendicular to its flight. Every 25 counts, update fires two wide line
 * shots from its position, one along that stored direction and one against it.
 */
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai6
{
    /// <summary>
    /// ボス：灯雅：スペルカード5：帯ライン発射
    /// </summary>
    internal sealed class CAIShotParent : CState<CShot, object>
    {
        /// <summary>
        /// <see cref="CAIShotParent"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CAIShotParent();

        /// <summary>
        /// Every lifecycle method calls this default enemy behaviour before adding its own.
        /// </summary>
        private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

        /// <summary>
        /// Rotation of +π/2 about Z, which maps (x, y) to (-y, x); for example, (0, 2) becomes (-2,
        /// 0).
        /// </summary>
        private readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);

        private CAIShotParent()
        {
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
            entity.hitArea = -65535;
            // The perpendicular is taken before the velocity is scaled, so the stored side
            // direction keeps the original speed.
            Vector2 newVelocity = Vector2.Transform(entity.velocity, rotate);
            // The factor is 5 - difficulty*0.5, giving 5 at difficulty 0 and 3.5 at difficulty 3.
            entity.velocity *= (5 - (ushort)CVolatileData.difficulty * 0.5f);
            // values[0] and values[1] hold the side direction that update reads back.
            entity.values[0] = newVelocity.X;
            entity.values[1] = newVelocity.Y;
            entity.invincible = true;
        }

        /// <summary>
        /// 機能更新処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.update(entity, privateMembers, gameTime);
            // The shot fires on counts divisible by 25.
            if (entity.counter % 25 == 0)
            {
                CGame.se.play(EAudioIndex.kira00.getAsset());
                int diffValue = (ushort)CVolatileData.difficulty;
                // Line shot count is difficulty + 1; difficulty 2 gives 3.
                int amount = diffValue + 1;
                Vector2 position = entity.position;
                Vector2 velocity = new Vector2(entity.values[0], entity.values[1]);
                int offset = 5;
                // The loop runs twice, with i equal to 1 and then 0. Negating the velocity after
                // the first shot sends the second line the opposite way.
                for (int i = 2; (--i) >= 0; )
                {
                    CPatternShot._wideLineShot(position, velocity, 1.0f, 1.5f,
                        MathHelper.PiOver4, 3, amount, offset,
                        CStateStatic.wheatCard);
                    velocity *= -1;
                }
            }
        }

        /// <summary>
        /// 画面描画処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 無効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="nextState">次に有効になるデリゲート。</param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }
    }
}
