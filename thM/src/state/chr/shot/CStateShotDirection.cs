using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;


namespace brarozo.thM.state.chr.shot
{
    /// <summary>
    /// <para>一方向に弾を撃つ状態。</para>
    /// </summary>
    sealed class CStateShotDirection : CState<CShot, object>
    {
        /// <summary>
        /// 管理下で唯一のインスタンスへの参照を取得します。
        /// </summary>
        public static readonly IState<CShot, object> instance =
            new CStateShotDirection();
        /// <summary>
        /// Wraps the default enemy shot and forwards every phase to it.
        /// </summary>
        private readonly IState<CShot, object> adaptee =
            CStateShotDefault.enemy;

        CStateShotDirection() { }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">更新対象の弾。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            // With no direction set, control passes to the default state. Otherwise the current
            // direction is restarted on each update.
            if (entity.direction == null)
                entity.nextState = adaptee;
            else
                entity.startCurrentDirection();

            // The default update runs in both cases, including the update on which the handover is
            // requested.
            adaptee.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }
    }
}
