/*
 * Serializable ending sequence data: font and background strings plus an ordered array of colored
 * text lines, each with its own interval.
 */
using System;
using Microsoft.Xna.Framework;
namespace brarozo.thM.CPD.talk { [Serializable] public sealed class CEndingData {
    /// <summary>スタッフロール情報。</summary>
    public string font;
    public string background;
    public STalkInfo[] talk;

    /// <summary>全セリフの情報。</summary>
	public struct STalkInfo {
        public Color color;
        public string text;
        public int interval;
    }
}}
