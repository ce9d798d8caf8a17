/*
 * Makes an enemy drift downward while firing paired bullets along a direction toward the player
 * that is fixed at entry. Setup stores that unit direction in values[0] and values[1], and every
 * third frame update rebuilds it from there, so later player movement does not change the aim.
 * After ten volleys it requests CAIList.reserved, unless another next state is already pending.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f12.ai
{
    /// <summary>
    /// 自機方向へ二列の弾を撃つ人工知能クラスです。
    /// </summary>
    internal sealed class AimedDuplexShotAI
        : CState<CVariableOwner, object>
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new AimedDuplexShotAI();

        /// <summary>
        /// 回転ベクトルを取得します。
        /// </summary>
        private readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.enemy.move.zako.f10.f12.ai.AimedDuplexShotAI" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private AimedDuplexShotAI()
        {
        }

        //overridable
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CEnemy enemy = (CEnemy)entity.owner;
            enemy.velocity = Vector2.UnitY * 1.3f;
            enemy.decay = 10;
            Vector2 pos = enemy.position;
            Vector2 shoot = CVectorUtil.normalize(CPlayer.instance.position - pos, Vector2.UnitY);
            // The aim is stored on the enemy rather than in this shared singleton, so each enemy
            // using this state keeps its own direction.
            enemy.values[0] = shoot.X;
            enemy.values[1] = shoot.Y;
            enemy.hitAreaB = 20;
            CGame.se.play(EAudioIndex.tan01.getAsset());
        }

        //overridable
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int frame = entity.counter;
            if ((frame % 3) == 0)
            {
                // Volley index 10 is frame 30. The volley on that frame and any later ones still
                // fire.
                if ((frame / 3) >= 10)
                {
                    // The null check keeps a transition set elsewhere from being overwritten.
                    if (entity.nextState == null)
                    {
                        entity.nextState = CAIList.reserved;
                    }
                }
                CEnemy enemy = (CEnemy)entity.owner;
                Vector2 pos = enemy.position;
                Vector2 shoot = new Vector2(enemy.values[0], enemy.values[1]);
                // Rotating the aim by 90° and scaling by 9 gives a sideways offset. The two
                // bullets therefore start 9 pixels either side of the enemy, 18 pixels apart.
                Vector2 v = Vector2.Transform(shoot, rotate) * 9.0f;
                // The loop runs twice (i = 1, then 0). v is negated after each bullet so the
                // second starts on the opposite side.
                for (int i = 2; --i >= 0; )
                {
                    CShot shot = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy, CStateStatic.aquaDuplex, pos + v, 3);
                    // Both bullets travel along the shared aim direction at speed 2 + 0.4 ×
                    // difficulty, for example 2.8 at difficulty 2.
                    shot.velocity = shoot * ((int)CVolatileData.difficulty * 0.4f + 2.0f);
                    v *= -1.0f;
                }
            }
        }

        //overridable
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // do nothing.
        }

        //overridable
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // do nothing.
        }
    }
}
