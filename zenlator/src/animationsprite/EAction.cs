/*
 * Enumerates character action states stored in a byte, ending with aliases that reuse the values
 * of earlier members.
 */
namespace brarozo.thM.CPD.animationsprite {
    /// <summary>キャラクター状態。</summary>
    public enum EAction : byte {
        /// <summary>該当なし。</summary>
        none = 0,
        /// <summary>前進。</summary>
        moveForward,
        /// <summary>後退。</summary>
		moveBack,
        /// <summary>左。</summary>
		moveLeft,
        /// <summary>右。</summary>
		moveRight,
        /// <summary>攻撃1。</summary>
		attack1,
        /// <summary>攻撃2。</summary>
		attack2,
        /// <summary>攻撃3。</summary>
		attack3,
        /// <summary>墜落。</summary>
		crash,
        /// <summary>スペルカード発動。</summary>
		spellCard,
        /// <summary>出現。</summary>
		appear,
        /// <summary>消滅。</summary>
		hidden,
        // 汎用。
        /// <summary>汎用1。</summary>
		action0,
        /// <summary>汎用2。</summary>
		action1,
        /// <summary>汎用3。</summary>
		action2,
        /// <summary>汎用4。</summary>
		action3,
        /// <summary>汎用5。</summary>
		__reserved,
        // ゲーム側の呼び名。
		normal = none, Default = none, stand = none, idleO = none, left = moveLeft, right = moveRight,
		/// <summary>
		/// Aliases add no new values: left equals moveLeft (3) and throw1S equals attack1 (5), so
		/// comparisons treat them as one state and a switch cannot give them separate case labels.
		/// </summary>
		show = appear, doSpellcard = spellCard, AttackBegin = attack1, throw1S = attack1,
		/// <summary>
		/// loop and loop0 both equal action0 (12); no alias maps to action1 or __reserved.
		/// </summary>
		loop = action0, loop0 = action0, loop2 = action2, loop3 = action3
    }
}
