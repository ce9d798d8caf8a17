/*
 * Wraps another shot state and adds a trail; the shared instance wraps the default enemy shot.
 * Every fifth frame, while the shot is inside the field, it spawns two orange star bullets and
 * plays a sound, then lets the wrapped state run its own update. Setup, draw and teardown are
 * passed straight through, with setup resetting the counter first so trail timing starts from
 * entry.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.draw;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.shot.marisa
{
    /// <summary>
    /// 星弾を撒きながら飛ぶショットの状態クラスです。
    /// </summary>
    internal sealed class CStateTailShot
        : CState<CShot, object>
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CStateTailShot(CStateShotDefault.enemy);

        /// <summary>
        /// 接続する状態を取得します。
        /// </summary>
        private readonly IState<CShot, object> adaptee;

        /// <summary>
        /// フィールドの移動可能範囲を取得します。
        /// </summary>
        private readonly Rectangle fieldArea;

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.shot.marisa.CStateTailShot" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CStateTailShot(IState<CShot, object> _adaptee)
        {
            adaptee = _adaptee;
            // The field rectangle is read once, when the shared instance is built, so a later
            // change to CFrame's field area is not seen here.
            fieldArea = CFrame.instance.fieldArea;
        }

        //overridable
        public override void setup(CShot entity, object privateMembers)
        {
            entity.resetCounter();
            adaptee.setup(entity, privateMembers);
        }

        //overridable
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            Vector2 pos = entity.position;
            // On easy difficulty, the trail bullets move at 80% of the carrier's speed.
            float decreaseRate = (CVolatileData.difficulty == EDifficulty.easy) ? 0.8f : 1.0f;
            if ((entity.counter % 5) == 0)
            {
                // Position is truncated to int for the containment test. No stars spawn while the
                // shot is outside the field.
                if (fieldArea.Contains((int)pos.X, (int)pos.Y))
                {
                    for (int i = 2; --i >= 0;)
                    {
                        // The angles are ±(π − 0.01 × counter). At counter 0 both stars fly
                        // straight back along the carrier's path. At counter 50 they split 0.5 rad
                        // either side of backward, and they open wider as the shot ages.
                        float radian = (MathHelper.Pi - entity.counter * 0.01f) * ((i == 0) ? 1 : -1);
                        Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, radian);
                        CShot shot = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy, CStateStatic.orangeStar, pos);
                        shot.velocity = Vector2.Transform(entity.velocity, rotate) * decreaseRate;
                    }
                    CGame.se.play(EAudioIndex.kira00.getAsset());
                }
            }

            // The wrapped update runs after spawning, so the stars use the position and velocity
            // from before it runs.
            adaptee.update(entity, privateMembers, gameTime);
        }

        //overridable
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        //overridable
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }
    }
}
