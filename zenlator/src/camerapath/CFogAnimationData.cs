/*
 * Serializable fog key read by CFogAnimation: interval is its length, next the following key
 * index, and interpolate names a CInterpolate method.
 */
using System;
using Microsoft.Xna.Framework;
namespace brarozo.thM.CPD.camerapath { [Serializable] public sealed class CFogAnimationData {
    /// <summary>フォグに関するデータ。</summary>
    public struct SFogData { public Color color; public float near; public float far; }
    public int interval;
    public int next;
    public string interpolate;
    public SFogData start;
    public SFogData end;
}}
