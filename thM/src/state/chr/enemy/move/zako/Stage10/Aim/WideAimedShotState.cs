using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim
{
    /// <summary>
    /// Fairyの挙動制御に使用するStateです。
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/>フィールドよりインスタンスの取得が可能です。
    /// </remarks>
    internal sealed class WideAimedShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 射撃開始高度[pixel]
        /// </summary>
        private readonly float threshold = CFrame.instance.centerV2.Y;

        /// <summary>
        /// Private constructor, so the shared instance field is the only object of this state.
        /// </summary>
        private WideAimedShotState() { }

        /// <summary>
        /// 状態の開始時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        public override void setup(
            CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            entity.resetCounter();
            // Plays once on entry, not once per volley.
            CGame.se.play(EAudioIndex.tan01.getAsset());
        }

        /// <summary>
        /// 状態の更新時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="gameTime">ゲーム時刻</param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            // One volley every 3 frames.
            if (counter % 3 == 0)
            {
                Vector2 position = (entity.owner as CEnemy).position;
                // nextState is set from counter 24 onward, and that frame still fires. Counter
                // values 0 through 24 give at least nine volleys.
                int step = counter / 3;
                if (step >= 8)
                {
                    // An enemy below the field's vertical centre (larger Y) goes to
                    // CAIList.reserved; any other goes to ExpiringSwitchState.ShortExpiry.
                    entity.nextState =
                        position.Y > threshold ?
                        CAIList.reserved : ExpiringSwitchState.ShortExpiry;
                }
                // Re-aimed on every volley so the shots track the player. Speed is 3 + difficulty
                // * 0.6, for example 4.8 at difficulty 3.
                Vector2 direction = CVectorUtil.normalize(
                    CPlayer.instance.position - position, Vector2.UnitY,
                    3 + ((ushort)CVolatileData.difficulty) * 0.6f);
                // Neighbouring lines are PI/60 apart, 3 degrees.
                CPatternShot._wideShot01(
                    position, direction, MathHelper.Pi / 60, 2, 5,
                    CStateStatic.purpleReverseRice);
            }
        }

        /// <summary>
        /// 状態の描画時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="gameTime">ゲーム時刻</param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        { }

        /// <summary>
        /// 状態の終了時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CVariableOwner entity, object privateMembers,
            IState nextState)
        { }

        /// <summary>
        /// <see cref="IState"/>の実体を取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object>
            instance = new WideAimedShotState();
    }
}
