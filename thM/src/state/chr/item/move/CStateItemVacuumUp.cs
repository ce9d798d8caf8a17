using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.item.move
{
    /// <summary>
    /// プレイヤー追尾状態。
    /// </summary>
    sealed class CStateItemVacuumUp : CState<CEntity, CItem>
    {
        public static readonly IState<CEntity, CItem>
            instance = new CStateItemVacuumUp();

        CStateItemVacuumUp() { }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CEntity entity, CItem privateMembers)
        {
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">更新対象のエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, CItem privateMembers,
            GameTime gameTime)
        {
            // The single player instance is read on every update, so the item keeps following a
            // moving player.
            CPlayer player = CPlayer.instance;
            Vector2 v = player.position - privateMembers.position;
            // When the item sits exactly on the player, normalizing would divide by zero. Skipping
            // it leaves a zero velocity.
            if (v.LengthSquared() > 0f)
                v.Normalize();
            // The speed is always 10 per update, whatever the distance. Only the direction depends
            // on where the player is.
            privateMembers.velocity = v * 10f;
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CEntity entity, CItem privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CEntity entity, CItem privateMembers,
            IState nextState)
        {
        }
    }
}
