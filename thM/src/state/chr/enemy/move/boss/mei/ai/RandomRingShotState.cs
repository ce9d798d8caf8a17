/*
 * Boss bullet state that rains pairs of ring bullets down from the top edge of the field in random
 * lanes, picking speed, tilt and color per lane. setup restarts the counter and sets the boss
 * decay to 13. update fires on a fixed cadence within each 43-count cycle, and the number of pairs
 * per firing tick grows with difficulty. draw and teardown are empty.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai
{
    /// <summary>
    /// めぇボスステートクラスの 花吹雪AIステートです。
    /// </summary>
    sealed class RandomRingShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new RandomRingShotState();

        /// <summary>
        /// 射出座標を取得します。
        /// </summary>
        readonly int left = CFrame.instance.fieldArea.Left + 48;

        /// <summary>
        /// 射出座標を取得します。
        /// </summary>
        readonly int right = CFrame.instance.fieldArea.Right - 48;

        /// <summary>
        /// 射出座標を取得します。
        /// </summary>
        readonly int top = CFrame.instance.fieldArea.Top;

        /// <summary>
        /// RandomRingShotState 型の新しいインスタンスを初期化します。
        /// </summary>
        private RandomRingShotState() { }

        #region メソッド

        /// <summary>
        /// ステートをセットアップします。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            var o = entity.owner as CEnemy;
            o.decay = 13f;
        }

        /// <summary>
        /// ステートを更新します。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void update(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            var o = entity.owner as CEnemy;
            // counter % 43 % 11 is 0 at remainders 0, 11, 22 and 33 of each 43-count cycle, so
            // volleys fall at 0, 11, 22, 33, 43, 54 and so on: four per cycle, with a 10-count gap
            // across the cycle boundary.
            if (counter % 43 % 11 == 0)
            {
                System.Random random = CStaticRandom.random;
                // Difficulty ordinals 0 and 1 fire one pair per tick, and 2 and 3 fire two.
                int[] divide = { 1, 1, 2, 2 };
                for (int i = divide[(int)CVolatileData.difficulty]; i > 0; i--)
                {
                    // way picks one of seven lanes, 0 to 6, mapped by way/6 between left and
                    // right, which sit 48 inside the field edges; even lanes get orange rings and
                    // odd lanes aqua.
                    int way = random.Next(7);
                    float x = CInterpolate.lerpClampLinear(left, right, way, 6f);
                    // The tilt is (r − 0.5)·0.2, which stays within ±0.1, and the fall speed is
                    // 1.5 + 3r, e.g. r = 0.5 gives 3.
                    float angle = ((float)random.NextDouble() - 0.5f) * 0.2f;
                    float velocity = (float)random.NextDouble() * 3f + 1.5f;
                    // Each lane fires a pair, j = 1 at x − 28 and j = 0 at x + 28, sharing the
                    // same speed and tilt.
                    for (int j = 1; j >= 0; j--)
                    {
                        CShot bullet = CShotManager.enemy.createDelayShot(
                            CStateExplode.instance,
                            (way & 1) == 0 ? CStateStatic.orangeRing : CStateStatic.aquaRing,
                            new Vector2(x + 28 * (j == 0 ? 1 : -1), top));
                        bullet.forceMainThread = true;
                        // vector2Angle is set to convertToAngleNOOP, and the random tilt is then
                        // written to angle while the velocity points straight down along Y.
                        bullet.vector2Angle = bullet.convertToAngleNOOP;
                        bullet.velocity = Vector2.UnitY * velocity;
                        bullet.angle = angle;
                        bullet.parent = o;
                    }
                }
                // The sound plays once per firing tick, not once per bullet.
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
        }

        /// <summary>
        /// バックバッファへの描画を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void draw(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
        }

        /// <summary>
        /// ステートの後始末を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="nextState">次のステート。nullならば継続を指定。</param>
        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
        }

        #endregion
    }
}
