/*
 * Enemy behaviour that, on up to three randomly chosen frames, fires mirrored pairs of curving
 * purple petal shots sideways and plays a shot sound. The single shared instance keeps no
 * per-enemy data: the number of volleys fired lives in the entity's patternCount, which setup
 * resets to zero. Setup fixes life and hit area around the base setup, update fires before handing
 * over to the base update, and teardown drops an item only when the enemy died after firing at
 * least once.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.k00.k02
{
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

/// <summary>
/// わかさぎνJ - 2状態です。
/// </summary>
internal sealed class CAIK2 : CStateBase
{
    /// <summary>
    /// わかさぎνJ - 2状態。
    /// </summary>
    public static readonly IState<CEnemy, object> instance = new CAIK2();

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CAIK2()
    { }

    /// <summary>
    /// このエンティティを構成する独自メンバを生成します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    public override void setup(CEnemy entity, object privateMembers)
    {
        // Life, counter and volley count are set before the base setup runs.
        entity.maxLife = 24;
        entity.resetCounter();
        entity.patternCount = 0;
        base.setup(entity, privateMembers);
        // Assigned after the base setup, so this value stands even if the base setup writes the
        // same field.
        entity.hitAreaB = -64;
    }

    /// <summary>
    /// このエンティティを更新します。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="gameTime">時間情報。</param>
    public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
    {
        // patternCount counts volleys, not shots, so at most three volleys are fired over the
        // enemy's life.
        if(entity.patternCount < 3)
        {
            int[] probability = new int[] { 97, 95, 92, 90 };
            // Next(100) gives 0 to 99 and a volley fires only above the threshold, so threshold 97
            // fires on 98 or 99 (2% per frame) and threshold 90 fires on 91 to 99 (9%); difficulty
            // is used directly as the array index.
            if(CStaticRandom.random.Next(100) > probability[(int)CVolatileData.difficulty])
            {
                int[] amountShots = new int[] { 1, 1, 2, 3 };
                int amountShot = amountShots[(int)CVolatileData.difficulty];
                // Pre-decrement makes the loop run amountShot times with values counting down to
                // 0; with 3 shots the speeds are 4.5, 3.5 and 2.5.
                while((--amountShot) >= 0)
                {
                    int dir = 2;
                    // Runs with dir 1 and then dir 0, giving one left-moving shot on the _C curve
                    // and one right-moving shot on the C curve per speed.
                    while((--dir) >= 0)
                    {
                        CShot shot = CShotManager.enemy.createDelayShot(
                            dir == 0 ? CStateShotCurve.C : CStateShotCurve._C,
                            CStateStatic.purplePetal, entity.position);
                        shot.velocity = new Vector2((2.5f + amountShot) * (dir == 0 ? 1 : -1), 0);
                    }
                }
                CGame.se.play(EAudioIndex.tan01.getAsset());
                entity.patternCount++;
            }
        }
        base.update(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// teardown 時に呼ばれるメソッドです。
    /// </summary>
    /// <param name="entity">制御対象エンティティ</param>
    /// <param name="privateMembers">独自メンバ。</param>
    /// <param name="nextState">次に呼び出す状態。</param>
    public override void teardown(CEnemy entity, object privateMembers, IState nextState)
    {
        // An enemy that never fired does not drop an item even when killed.
        if(entity.life <= 0 && entity.patternCount != 0)
        {
            CItemManager.instance.create(entity.position);
        }
        base.teardown(entity, privateMembers, nextState);
    }
}
}
