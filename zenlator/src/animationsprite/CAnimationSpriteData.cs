/*
 * Serializable sprite animation data: per-frame source rectangle, color, blend mode and next-frame
 * index, plus an interval and key frame indices.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.CPD.animationsprite { [Serializable] public sealed class CAnimationSpriteData {
    /// <summary>アニメーションの各データ。</summary>
    public struct SData {
        public Rectangle srcRect;
        public Color color;
        public SpriteBlendMode blendMode;
        public int next;
    }
    public int interval;
    public SData[] data;
    public int[] keyFrames;
}}
