/*
 * Serializable camera path key holding start and end cameras (from, to, up vectors and field of
 * view), with the same interval, next and interpolate fields that CFogAnimation reads for fog
 * keys.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace brarozo.thM.CPD.camerapath { [Serializable] public sealed class CCameraPathData {
    /// <summary>カメラに関するデータ。</summary>
    public struct SCameraData { public Vector3 from; public Vector3 to; public Vector3 up; public float fov; }
    public int interval;
    public int next;
    public string interpolate;
    public SCameraData start;
    public SCameraData end;
}}
