namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai8
{
    using Microsoft.Xna.Framework;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai8;

    /// <summary>
    /// AIのステートです。<see cref="brarozo.thM.state.chr.enemy.move.boss.ocoral.CAICoralB4S"/>の発射パターン8です。
    /// </summary>
    internal sealed class HoldState :
         CState<CVariableOwner, object>
    {
        /// <summary>
        /// One shared instance serves every entity, because the state keeps no per-entity data.
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new HoldState();

        HoldState() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The counter restarts at zero on entry, so time spent holding is counted from here.
            entity.resetCounter();
        }

        /// <summary>
        /// 論理演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void update(
            CVariableOwner entity,
            object privateMembers,
            GameTime gameTime) { }

        /// <summary>
        /// 描画演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void draw(
            CVariableOwner entity,
            object privateMembers,
            GameTime gameTime) { }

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
            CVariableOwner entity,
            object privateMembers,
            IState nextState) { }

        #endregion
    }
}
