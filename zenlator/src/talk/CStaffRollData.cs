/*
 * Serializable staff roll entry: a rectangle, a texture name and a scale factor.
 */
using System;
using Microsoft.Xna.Framework;
namespace brarozo.thM.CPD.talk { [Serializable] public sealed class CStaffRollData {
    /// <summary>矩形とパス。</summary>
    public Rectangle rect;
    public string texture;
    public float scale;
}}
