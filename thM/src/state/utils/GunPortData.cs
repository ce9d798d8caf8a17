using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.utils
{
    /// <summary>
    /// 銃口のデータ。
    /// </summary>
    internal struct GunPortData
    {
        /// <summary>
        /// 射出方法
        /// </summary>
        public readonly GunPortMethod method;

        /// <summary>
        /// 弾の状態
        /// </summary>
        public readonly IState mainState;

        /// <summary>
        /// アニメーションの状態
        /// </summary>
        public readonly IState animeState;

        /// <summary>
        /// 射出位置
        /// </summary>
        public readonly Vector2 position;

        /// <summary>
        /// 速度ベクトル
        /// </summary>
        public readonly Vector2 velocity;

        /// <summary>
        /// 角度(ラジアン)
        /// </summary>
        public readonly float angle;

        /// <summary>
        /// 角度タイプ(絶対/相対)
        /// </summary>
        public readonly AngleType angleType;

        /// <summary>
        /// 発射SE名
        /// </summary>
        public readonly string seName;

        /// <summary>
        /// 追加引数
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<string, object> args;

        /// <summary>
        /// コンストラクタを初期化します。
        /// </summary>
        /// <param name="method">射出方法</param>
        /// <param name="mainState">弾の状態</param>
        /// <param name="animeState">アニメーションの状態</param>
        /// <param name="position">射出位置</param>
        /// <param name="velocity">速度ベクトル</param>
        /// <param name="angle">角度(ラジアン)</param>
        /// <param name="angleType">角度タイプ(絶対/相対)</param>
        /// <param name="seName">発射SE名</param>
        /// <param name="args">追加引数</param>
        public GunPortData(
            GunPortMethod method,
            IState mainState, IState animeState, Vector2 position, Vector2 velocity,
            float angle, AngleType angleType, string seName,
            System.Collections.Generic.Dictionary<string, object> args)
        {
            this.method = method;
            // The state fields hold references to shared state objects, so a copy of this struct
            // points to the same states.
            this.mainState = mainState;
            this.animeState = animeState;
            this.position = position;
            this.velocity = velocity;
            this.angle = angle;
            this.angleType = angleType;
            this.seName = seName;
            // readonly only fixes which dictionary is held. Its contents can still be changed, and
            // every copy of the struct shares that same dictionary.
            this.args = args;
        }
    }

    /// <summary>
    /// 銃口発射データ(射出イベントデータ構造体)。
    /// </summary>
    internal struct GunPortBulletEvent
    {
        /// <summary>
        /// 開始フレーム
        /// </summary>
        public readonly int startFrame;

        /// <summary>
        /// 発射フレームの範囲
        /// </summary>
        public readonly int rangeFrame;

        /// <summary>
        /// 一フレームの間に射撃が行われる頻度(同時に発射する弾の数)
        /// </summary>
        public readonly int frequency;

        /// <summary>
        /// 発射する弾に関する設定
        /// </summary>
        public readonly GunPortData gunPortData;

        /// <summary>
        /// コンストラクタを初期化します。
        /// </summary>
        /// <param name="startFrame">開始フレーム</param>
        /// <param name="rangeFrame">発射フレーム範囲</param>
        /// <param name="frequency">一フレーム辺りの発射頻度</param>
        /// <param name="gunPortData">発射する弾の仕様</param>
        public GunPortBulletEvent(
            int startFrame, int rangeFrame, int frequency, GunPortData gunPortData)
        {
            this.startFrame = startFrame;
            this.rangeFrame = rangeFrame;
            // Zero or negative becomes 1, so an event built through this constructor fires at
            // least one shot per frame. default(GunPortBulletEvent) skips the constructor and
            // leaves frequency at 0. startFrame and rangeFrame are stored without any check.
            this.frequency = frequency > 0 ? frequency : 1;
            // The struct is copied by value, but its args dictionary is still shared with the
            // source.
            this.gunPortData = gunPortData;
        }
    }
}
