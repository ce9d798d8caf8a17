/*
 * Boss movement state that calls moveRandom on the owning CEnemy once per autoMoveInterval counts,
 * passing that enemy's autoMoveMin, autoMoveMax and autoMoveTAT. setup restarts the counter and
 * update tests the same counter against the interval. The state is a shared singleton, so it
 * stores nothing per enemy and reads every setting from the enemy on each update.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss
{
    /// <summary>基素移動パターン。</summary>
    internal sealed class CAIMoveDefault : CState<CVariableOwner, object>
    {
        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIMoveDefault();
        /// <summary>このクラスのコンストラクタ。</summary>
        private CAIMoveDefault() { }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The CVariableOwner is used through its CEntity base. Restarting the counter makes
            // the interval test in update count from the moment this state is entered.
            CEntity entityBase = entity;
            entityBase.resetCounter();
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy chr = (CEnemy)entity.owner;
            int freq = chr.autoMoveInterval;
            // The test is true once per cycle, on the last count of it: with freq 60 it fires at
            // counts 59, 119, 179 and so on. autoMoveInterval must be positive, because a zero
            // interval throws on the modulo.
            if (entity.counter % freq == freq - 1)
            {
                chr.moveRandom(chr.autoMoveMin, chr.autoMoveMax, chr.autoMoveTAT);
            }
        }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
    }
}
