/*
 * Enemy attack that fires one large black splitting shot at the player every 60 counter steps and
 * plays the shot sound each time. Setup resets the counter, so the first shot comes on the first
 * update. Each shot starts from the direction toward the player, is turned by a random angle from
 * nextBlur(π/4), and is made with CStateSplit as its behaviour and a delay argument of 10. Update
 * sets no next state, so this state keeps firing until it is changed from outside.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.shot;
    using brarozo.thM.state.chr.shot.anime;
    using brarozo.thM.state.chr.shot.orochi;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// AI: 自機狙い弾。
    /// </summary>
    internal sealed class ShotAtPlayerState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new ShotAtPlayerState();

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private ShotAtPlayerState()
        {
            // ｎｏｔｈｉｎｇ ｔｏ ｄｏ．
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Shots fire at counters 0, 60, 120 and so on, and the sound always goes with the
            // shot.
            if ((entity.counter % 60) == 0)
            {
                CGame.se.play(EAudioIndex.tan00.getAsset());
                shot(enemy);
            }
        }

        /// <summary>
        /// 状態実行内容の描画を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
        }

        /// <summary>
        /// 自機へ向けて分裂弾を発射します。
        /// </summary>
        private void shot(CEnemy enemy)
        {
            Vector2 position = enemy.position;
            Vector2 velocity = CPlayer.instance.position - position;
            // The enemy-to-player difference is passed to normalize together with UnitY and 4 to
            // give the base velocity before the random turn.
            velocity = CVectorUtil.normalize(velocity, Vector2.UnitY, 4);
            CShot shot = CShotManager.enemy.createDelayShot(
                CStateSplit.instance, CStateStatic.blackBig, enemy.position, 10);
            float rnd = CStaticRandom.random.nextBlur(MathHelper.PiOver4);
            // The angle is drawn again for each shot, so successive shots spread around the aimed
            // line.
            shot.velocity = CVectorUtil.rotate(velocity, rnd);
        }
    }
}
