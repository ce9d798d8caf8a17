/*
 * Serializable talk event data: two arrays of asset placements, each holding a rectangle, scene,
 * asset name and target, and an ordered array of lines, each with focus, text, color and limit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace brarozo.thM.CPD.talk { [Serializable] public sealed class CTalkEventData {
    /// <summary>アセット配置情報。</summary>
    public struct SAssetDeployInfo {
        public Rectangle rect;
        public int scene;
        public string asset;
        public short target;
    }

    public struct STalkInfo {
        public byte focus;
        public string text;
        public Color color;
        public int limit;
    }

    public SAssetDeployInfo[] deployName;
    public SAssetDeployInfo[] deployCutin;
    public STalkInfo[] talk;
}}
