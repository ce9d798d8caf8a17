/*
 * Reuses f1's soft and hard states as its own; both names point at the same objects, so any change
 * to f1.CAIF1 carries over here.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f3
{
    /// <summary>
    /// 画面横から列を成して現れる妖精です。動きと体力は f1 の妖精と同じです。
    /// </summary>
    internal static class CAIF3
    {
        public static readonly IState<CEnemy, object> soft = f1.CAIF1.soft;
        public static readonly IState<CEnemy, object> hard = f1.CAIF1.hard;
    }
}
