/*
 * Moves an enemy shot with the default enemy shot state until it stops closing on a line and
 * begins to move away, then hands it to CAIShot2. The shot's values carry the state: values[0..3]
 * hold the two points that define the line, and values[4] holds the smallest squared distance seen
 * so far. Whoever creates the shot must fill values[4] first. If it starts below the first
 * measured distance, the shot switches on its first update.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.DecelerateShot
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.entity.game.flyweight.chr;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    internal sealed class CAIShot :
        CState<CShot, object>
    {
        /// <summary>
        /// The shared instance, since the constructor is private; all per-shot data lives in the
        /// shot's values.
        /// </summary>
        public static readonly IState<CShot, object> instance =
            new CAIShot();

        #region 変数

        /// <summary>
        /// 直進動作制御。
        /// <see cref="brarozo.thM.state.chr.shot.CStateShotDefault"/>
        /// </summary>
        private static readonly IState<CShot, object> adaptee =
            brarozo.thM.state.chr.shot.CStateShotDefault.enemy;

        #endregion

        CAIShot() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // Every lifecycle call goes to the default shot state, so this class only adds the
            // line check in update.
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 論理演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void update(
            CShot entity,
            object privateMembers,
            GameTime gameTime)
        {
            // The adaptee moves the shot before the distance is measured, so the check uses this
            // tick's position.
            adaptee.update(entity, privateMembers, gameTime);
            Vector2 lineEnd1 = new Vector2(
                entity.values[0],
                entity.values[1]);
            Vector2 lineEnd2 = new Vector2(
                entity.values[2],
                entity.values[3]);
            // The squared distance avoids a square root, and it compares correctly because
            // values[4] also stores squared distances.
            float distance =
                CVectorUtil.distancePointToLineSquared(
                    entity.position, lineEnd1, lineEnd2);
            // For example, squared distances of 100, 64, 36 and then 49 keep lowering values[4] to
            // 36; 49 is larger, so the shot switches on that tick. Equal distances do not trigger
            // the switch.
            if (distance > entity.values[4])
            {
                // values[4] is left at the last minimum on the tick of the switch.
                entity.nextState = CAIShot2.instance;
            }
            else
            {
                // Keeps the running minimum for the comparison on the next tick.
                entity.values[4] = distance;
            }
        }

        /// <summary>
        /// 描画演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void draw(
            CShot entity,
            object privateMembers,
            GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// このステートから別のステートに移行する際に呼ばれます。
        /// </summary>
        /// <remarks>
        /// teardown()呼び出し後は、必ずnextStateのsetup()が
        /// 呼ばれるとは限りません。
        /// </remarks>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="nextState">次のステート</param>
        public override void teardown(
            CShot entity,
            object privateMembers,
            IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        #endregion
    }
}
