/*
 * Moves a boss back to its home position over 60 counter ticks and then passes its movement AI on
 * to the next state. The two static instances behave the same until the end: instance moves on to
 * the default movement AI, while noMoreMove puts the AI into the reserved state. setup starts the
 * move and resets the counter, and update only watches the counter.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.boss.genya;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss
{
    /// <summary>
    /// [汎用]帰宅するように移動する。
    /// </summary>
    internal sealed class CAIMoveHome : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 移動の持続時間(カウンタ)
        /// </summary>
        private const int EXPIRES = 60;
        /// <summary>
        /// AIの静的インスタンスを生成する。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAIMoveHome();
        /// <summary>
        /// AIの静的インスタンスを生成する。ただし、今後一切のAIは行われない。
        /// </summary>
        public static readonly IState<CVariableOwner, object> noMoreMove =
            new CAIMoveHome();

        /// <summary>
        /// コンストラクタを初期化し、このクラスの仕様を決定する。
        /// </summary>
        private CAIMoveHome()
        {
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The state runs on a variable-owner entity, so the enemy to move is its owner; the
            // cast expects that owner to be a CEnemy.
            CEnemy enemy = (CEnemy)entity.owner;
            // EXPIRES sets both the length of this move and the counter limit checked in update,
            // so the next state is chosen when the move is due to finish. The counter is reset
            // next so that it counts from the start of this move.
            enemy.moveSlowdown(enemy.homePosition, EXPIRES);
            ((CEntity)entity).resetCounter();
        }

        /// <summary>
        /// ゲームの状態を更新します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // The two instances are told apart only by reference, which is why noMoreMove is a
            // separate object even though it is built the same way.
            if (((CEntity)entity).counter >= EXPIRES)
                ((CEntity)entity).nextState =
                    (this == noMoreMove) ? CAIList.reserved : CAIMoveDefault.instance;
        }

        /// <summary>
        /// ゲームの状態を描画します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState)
        {
        }
    }
}
