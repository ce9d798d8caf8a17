/*
 * Boss laser state that spawns a ring of six spinning lasers around the boss once, at setup, and
 * then moves the boss toward the player at a fixed interval. Each laser is aimed 60 degrees past
 * the previous one by rotating a direction vector with a fixed quaternion, and its length grows
 * with difficulty. draw and teardown are empty.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.RadialPattern
{
    /// <summary>
    /// おこーらんボスステートクラスのAI6レーザーAIステートです。
    /// </summary>
    sealed class LaserRingState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new LaserRingState();

        /// <summary>
        /// 回転角を取得します。
        /// </summary>
        readonly Quaternion wayRotate =
            Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / WAY);

        /// <summary>
        /// 方向数を取得します。
        /// </summary>
        const int WAY = 6;

        /// <summary>
        /// LaserRingState 型の新しいインスタンスを初期化します。
        /// </summary>
        private LaserRingState() { }

        #region メソッド

        /// <summary>
        /// ステートをセットアップします。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Restarting the counter aligns the move timing in update with the moment the ring
            // spawns.
            entity.resetCounter();
            CGame.se.play(EAudioIndex.lazer00.getAsset());
            // The second size component grows as 64 + 16·ordinal, e.g. ordinal 2 gives 96; the
            // first stays 24.
            int amount = (int)CVolatileData.difficulty;
            CEnemy parent = entity.owner as CEnemy;
            Vector2 position = parent.position;
            // The first laser points along +Y, and after each laser the direction is rotated by
            // 2π/6, giving six directions 60 degrees apart that close the circle.
            Vector2 direction = Vector2.UnitY;
            for (int i = WAY; i > 0; i--)
            {
                CLaser laser = CLaserManager.enemy.create(CAILaser.instance,
                    CStateGraphics.blueDuplex, position,
                    new Vector2(24, 64 + amount * 16));
                // Each laser gets delay 90, the boss as parent and an angular value of 0.1, so all
                // six share the same timing and spin.
                laser.delay = 90;
                laser.parent = parent;
                laser.vector2Angle = laser.convertToAngleNOOP;
                laser.setAngleFromVector(direction);
                laser.angular = 0.1f;
                direction = Vector2.Transform(direction, wayRotate);
            }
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
            // Remainder 249 fires at 249, 499, 749 and so on; each time the boss slows toward the
            // player's position read at that moment, with 224 passed to moveSlowdown.
            if (entity.counter % 250 == 249)
            {
                CEnemy parent = entity.owner as CEnemy;
                parent.moveSlowdown(CPlayer.instance.position, 224);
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
