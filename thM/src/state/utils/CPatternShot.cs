namespace brarozo.thM.state.utils {
    using brarozo.nineball.util.math;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.shot;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// <para>弾パターン生成ヘルパクラス。</para>
    /// <para>Helper class of the builder of bullet.</para>
    /// </summary>
    internal static class CPatternShot {

        /// <summary>
        /// <para>拡散弾を生み出す。</para>
        /// <para>Create a wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideShot01(Vector2 position, Vector2 velocity,
            float width, int way, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _wideShot01(position, velocity, width, way, delay,
                CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>拡散弾を生み出す。</para>
        /// <para>Create a wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>割り当てるステート。</para>
        /// <para>State to assign.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideShot01(Vector2 position, Vector2 velocity,
            float width, int way, int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Fans way shots across width radians. The start is turned by half the width in the
            // negative sense, and way-1 steps of width/(way-1) then add up to exactly width. For
            // width π/2 and way 3 the offsets are -π/4, 0 and +π/4.
            Vector2 velocityCurrent = CVectorUtil.rotate(velocity, -width * 0.5f);
            Quaternion quaternion = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, width / (way - 1));
            int index = way;
            // The counter only sets how many shots are made. Every shot gets the same position and
            // delay and differs only in its velocity direction.
            while ((--index) >= 0) {
                CShotManager.enemy.createDelayShot(state, stateGraphics,
                    position, delay).velocity = velocityCurrent;
                // Vector2 is a value type, so rotating the local copy leaves the caller's argument
                // untouched.
                velocityCurrent = Vector2.Transform(velocityCurrent, quaternion);
            }
        }

        /// <summary>
        /// <para>拡散弾を生み出す。</para>
        /// <para>Create a wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>初速度。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="velocityLimit">
        /// <para>加速度制限値。</para>
        /// <para>Accelerate limit value.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideShot02(Vector2 position, Vector2 unit,
            float speed, float accelerate, float velocityLimit,
            float width, int way, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _wideShot02(position, unit, speed, accelerate, velocityLimit, width,
                way, delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>拡散弾を生み出す。</para>
        /// <para>Create a wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>初速度。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="velocityLimit">
        /// <para>加速度制限値。</para>
        /// <para>Accelerate limit value.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>割り当てるステート。</para>
        /// <para>State to assign.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideShot02(Vector2 position, Vector2 unit,
            float speed, float accelerate, float velocityLimit, float width, int way,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // The velocity, acceleration and limit all follow the same unit direction, so speed
            // and accelerate set magnitudes along each fan direction.
            if (way > 1) { unit = CVectorUtil.rotate(unit, -width * 0.5f); }
            // The step is applied only after a shot is made, so with way 1 the single shot uses
            // unit as given and the step is never used.
            Quaternion quaternion = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, width / (way - 1));
            int index = way;
            while ((--index) >= 0) {
                CShot shot = CShotManager.enemy.createDelayShot(
                    state, stateGraphics, position, delay);
                // Speed 3 along unit (0, 1) gives velocity (0, 3). Accelerate scales the same
                // direction.
                shot.velocity = unit * speed;
                shot.accelerate = unit * accelerate;
                // Passed through unchanged to the shot.
                shot.velocityLimit = velocityLimit;
                unit = Vector2.Transform(unit, quaternion);
            }
        }

        /// <summary>
        /// <para>円形に敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity of a bullet.</para>
        /// </param>
        /// <param name="way">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundShot01(Vector2 position, Vector2 velocity,
            int way, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _roundShot01(position, velocity, way, delay,
                CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形に敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity of a bullet.</para>
        /// </param>
        /// <param name="way">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundShot01(Vector2 position, Vector2 velocity,
            int way, int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Spreads way shots evenly over a full turn, starting at velocity itself. With way 8
            // the shots are π/4 apart. Way 0 makes no shots, because the loop body never runs.
            Quaternion quaternion = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / way);
            int count = way;
            while ((--count) >= 0) {
                CShotManager.enemy.createDelayShot(state, stateGraphics,
                    position, delay).velocity = velocity;
                // After way steps of 2π/way the local velocity is back near its start, but it is
                // not reused.
                velocity = Vector2.Transform(velocity, quaternion);
            }
        }

        /// <summary>
        /// <para>円形に加速度を持った敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet with accelerate.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="baseSpeed">
        /// <para>基礎初速度。</para>
        /// <para>Base speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="speedLimit">
        /// <para>加速度制限値。</para>
        /// <para>Acceleration limit value.</para>
        /// </param>
        /// <param name="way">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundShot02(Vector2 position, Vector2 unit,
            float baseSpeed, float accelerate, float speedLimit, int way,
            int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _roundShot02(position, unit, baseSpeed, accelerate, speedLimit,
                way, delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形に加速度を持った敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet with accelerate.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="baseSpeed">
        /// <para>基礎初速度。</para>
        /// <para>Base speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="speedLimit">
        /// <para>加速度制限値。</para>
        /// <para>Acceleration limit value.</para>
        /// </param>
        /// <param name="way">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundShot02(Vector2 position, Vector2 unit,
            float baseSpeed, float accelerate, float speedLimit, int way,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // A ring like _roundShot01, but each shot gets baseSpeed and accelerate along its own
            // direction plus the given limit.
            Quaternion quaternion = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / way);
            int count = way;
            while ((--count) >= 0) {
                CShot shot = CShotManager.enemy.createDelayShot(
                    state, stateGraphics, position, delay);
                shot.velocity = unit * baseSpeed;
                shot.accelerate = unit * accelerate;
                // speedLimit is stored as is, with no conversion.
                shot.velocityLimit = speedLimit;
                unit = Vector2.Transform(unit, quaternion);
            }
        }

        /// <summary>
        /// <para>円形拡散弾を発射する。</para>
        /// <para>Fire a circular wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="roundWay">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideShot01(Vector2 position,
            Vector2 velocity, float width, int way, int roundWay,
            int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _roundWideShot01(position, velocity, width, way, roundWay,
                delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形拡散弾を発射する。</para>
        /// <para>Fire a circular wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="roundWay">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideShot01(Vector2 position,
            Vector2 velocity, float width, int way, int roundWay,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Makes roundWay fans evenly spaced over a full turn, each fan holding way shots
            // spread across width. The total is roundWay × way shots. With roundWay 4, way 3 and
            // width π/6 that is 12 shots: centers π/2 apart, each fan at -π/12, 0 and +π/12.
            Quaternion quatRoundShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / roundWay);
            Quaternion quatWideShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, way > 1 ? width / (way - 1) : 0);
            int index = roundWay;
            while ((--index) >= 0) {
                // Each fan starts from a fresh copy of the center, so the inner rotations never
                // carry over into the next fan.
                Vector2 velocityCurrent = velocity;
                if (way > 1) {
                    // Only a fan of two or more shots is offset by half the width. A single shot
                    // stays on the center.
                    velocityCurrent = CVectorUtil.rotate(velocityCurrent, -width * 0.5f);
                }
                int indexWay = way;
                while ((--indexWay) >= 0) {
                    CShotManager.enemy.createDelayShot(state, stateGraphics,
                        position, delay).velocity = velocityCurrent;
                    velocityCurrent = Vector2.Transform(velocityCurrent, quatWideShot);
                }
                // Only the center turns between fans, by 2π/roundWay.
                velocity = Vector2.Transform(velocity, quatRoundShot);
            }
        }

        /// <summary>
        /// <para>円形拡散弾を発射する。</para>
        /// <para>Fire a circular wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>初速度。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="speedLimitSquared">
        /// <para>加速度制限値(2乗値)。</para>
        /// <para>Accelerate limit value.(Squared)</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="roundWay">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideShot02(Vector2 position, Vector2 unit,
            float speed, float accelerate, float speedLimitSquared, float width, int way,
            int roundWay, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _roundWideShot02(position, unit, speed, accelerate,
                speedLimitSquared, width, way, roundWay, delay,
                CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形拡散弾を発射する。</para>
        /// <para>Fire a circular wide bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>位置ベクトル。</para>
        /// <para>Position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>初速度。</para>
        /// <para>Speed.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="speedLimitSquared">
        /// <para>加速度制限値(2乗値)。</para>
        /// <para>Accelerate limit value.(Squared)</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="roundWay">
        /// <para>発射弾数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideShot02(Vector2 position, Vector2 unit,
            float speed, float accelerate, float speedLimitSquared, float width, int way,
            int roundWay, int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Same layout as _roundWideShot01: roundWay fan centers over a full turn, each with
            // way shots across width. Each shot gets speed and accelerate along its own direction.
            Quaternion quatRoundShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / roundWay);
            Quaternion quatWideShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, way > 1 ? width / (way - 1) : 0);
            int index = roundWay;
            while ((--index) >= 0) {
                // A fresh copy per fan, so the fan offsets do not accumulate into the next center.
                Vector2 unitCurrent = unit;
                if (way > 1) {
                    unitCurrent = CVectorUtil.rotate(unitCurrent, -width * 0.5f);
                }
                int indexWay = way;
                while ((--indexWay) >= 0) {
                    CShot shot = CShotManager.enemy.createDelayShot(
                        state, stateGraphics, position, delay);
                    shot.velocity = unitCurrent * speed;
                    shot.accelerate = unitCurrent * accelerate;
                    // The speedLimitSquared argument goes into velocityLimit exactly as passed,
                    // with no square root taken here.
                    shot.velocityLimit = speedLimitSquared;
                    unitCurrent = Vector2.Transform(unitCurrent, quatWideShot);
                }
                unit = Vector2.Transform(unit, quatRoundShot);
            }
        }

        /// <summary>
        /// <para>直線状に敵弾を発射する。</para>
        /// <para>Fire a linear enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="minSpeed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _lineShot(Vector2 position, Vector2 unit,
            float minSpeed, float maxSpeed, int num, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _lineShot(position, unit, minSpeed, maxSpeed, num,
                delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>直線状に敵弾を発射する。</para>
        /// <para>Fire a linear enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="minSpeed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _lineShot(Vector2 position, Vector2 unit,
            float minSpeed, float maxSpeed, int num,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // All shots share one direction and position. Their speeds step evenly from minSpeed,
            // so they spread into a line as they travel. minSpeed 2, maxSpeed 5 and num 4 give 2,
            // 3, 4 and 5. num 0 gives step 0 and no shots.
            float addSpeed = num == 0 ? 0 : (maxSpeed - minSpeed) / (num - 1);
            int index = num;
            while ((--index) >= 0) {
                CShotManager.enemy.createDelayShot(
                    state, stateGraphics, position, delay).velocity = unit * minSpeed;
                // minSpeed is a local copy, so changing it here does not affect the caller.
                minSpeed += addSpeed;
            }
        }

        /// <summary>
        /// <para>拡散した直線状に敵弾を発射する。</para>
        /// <para>Fire a wide linear enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideLineShot(Vector2 position, Vector2 unit,
            float speed, float maxSpeed, float width, int way, int num,
            int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _wideLineShot(position, unit, speed, maxSpeed,
                width, way, num, delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>拡散した直線状に敵弾を発射する。</para>
        /// <para>Fire a wide linear enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="way">
        /// <para>拡散弾の数。</para>
        /// <para>Number of a wide bullet.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _wideLineShot(Vector2 position, Vector2 unit,
            float speed, float maxSpeed, float width, int way, int num,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Each of the way directions gets num shots with speeds from speed to maxSpeed, for
            // way × num shots in total. The num <= 1 test keeps a single shot at speed instead of
            // dividing by zero.
            float addSpeed = num <= 1 ? 0 : (maxSpeed - speed) / (num - 1);
            float angle = 0;
            // With one way the angle stays 0, so the identity rotation leaves unit unchanged and
            // no half-width offset is applied.
            if (way > 1) {
                unit = CVectorUtil.rotate(unit, -width * 0.5f);
                angle = width / (way - 1);
            }
            Quaternion quaternion = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
            int indexWay = way;
            while ((--indexWay) >= 0) {
                // The speed is reset for every direction, so each line repeats the same ramp.
                float speedCurrent = speed;
                int index = num;
                while ((--index) >= 0) {
                    CShotManager.enemy.createDelayShot(state, stateGraphics, position,
                        delay).velocity = unit * speedCurrent;
                    speedCurrent += addSpeed;
                }
                unit = Vector2.Transform(unit, quaternion);
            }
        }

        /// <summary>
        /// <para>円形に直線上に敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="ways">
        /// <para>弾の発射数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundLineShot(Vector2 position, Vector2 unit,
            float speed, float maxSpeed, int ways, int num,
            int delay, nineball.state.IState stateGraphics) {
            _roundLineShot(position, unit, speed, maxSpeed, ways, num,
                delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形に直線上に敵弾を発射する。</para>
        /// <para>Fire a circular enemy bullet.</para>
        /// </summary>
        /// <param name="position">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="ways">
        /// <para>弾の発射数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundLineShot(Vector2 position, Vector2 unit,
            float speed, float maxSpeed, int ways, int num,
            int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Makes ways lines evenly spaced over a full turn, each with num shots ramping from
            // speed to maxSpeed. With ways 6 and num 3 that is 18 shots, lines π/3 apart.
            float addSpeed = num <= 1 ? 0 : (maxSpeed - speed) / (num - 1);
            Quaternion quatSpiralX = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / ways);
            int indexWay = ways;
            while ((--indexWay) >= 0) {
                float speedCurrent = speed;
                int index = num;
                while ((--index) >= 0) {
                    CShotManager.enemy.createDelayShot(state, stateGraphics,
                        position, delay).velocity = unit * speedCurrent;
                    speedCurrent += addSpeed;
                }
                // Turns the base direction by 2π/ways after each line is complete.
                unit = Vector2.Transform(unit, quatSpiralX);
            }
        }

        /// <summary>
        /// <para>円形に直線上に拡散弾を発射する。</para>
        /// <para>Fire a circular wide enemy bullet.</para>
        /// </summary>
        /// <param name="pos">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="cluster">
        /// <para>弾の発射数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="ways">
        /// <para>拡散弾の発射数。</para>
        /// <para>Number of wide bullet ways.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideLineShot(Vector2 pos,
            int cluster, int ways, int num, float width, Vector2 unit,
            float speed, float maxSpeed, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            _roundWideLineShot(pos, cluster, ways, num, width, unit,
                speed, maxSpeed, delay, CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>円形に直線上に拡散弾を発射する。</para>
        /// <para>Fire a circular wide enemy bullet.</para>
        /// </summary>
        /// <param name="pos">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="cluster">
        /// <para>弾の発射数。</para>
        /// <para>Number of ways.</para>
        /// </param>
        /// <param name="ways">
        /// <para>拡散弾の発射数。</para>
        /// <para>Number of wide bullet ways.</para>
        /// </param>
        /// <param name="num">
        /// <para>弾の個数。</para>
        /// <para>Number of bullets.</para>
        /// </param>
        /// <param name="width">
        /// <para>拡散弾全体の角度[ラジアン]。</para>
        /// <para>Angle of a wide bullet.[radian]</para>
        /// </param>
        /// <param name="unit">
        /// <para>速度方向の単位ベクトル。</para>
        /// <para>Unit vector of velocity direction.</para>
        /// </param>
        /// <param name="speed">
        /// <para>弾の初期速度。</para>
        /// <para>Initial speed of a bullet.</para>
        /// </param>
        /// <param name="maxSpeed">
        /// <para>最高速度。</para>
        /// <para>Maximum Speed.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void _roundWideLineShot(Vector2 pos, int cluster, int ways, int num, float width, Vector2 unit, 
            float speed, float maxSpeed, int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // Three nested counts give cluster × ways × num shots. cluster 4, ways 3 and num 2
            // make 24 shots.
            float addSpeed = num <= 1 ? 0 : (maxSpeed - speed) / (num - 1);
            Quaternion quatRoundShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / cluster);
            // The ways <= 1 test gives a zero step for a single-direction fan instead of dividing
            // by zero.
            Quaternion quatWideShot = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, ways <= 1 ? 0 : width / (ways - 1));
            int indexRound = cluster;
            while ((--indexRound) >= 0) {
                // No half-width offset is applied here. Each fan's first line runs along the
                // cluster direction and the rest are turned by whole steps from it, so a fan spans
                // width on one side of that direction.
                Vector2 unitCurrent = unit;
                int indexWay = ways;
                while ((--indexWay) >= 0) {
                    // Every line restarts its ramp at speed.
                    float speedCurrent = speed;
                    int index = num;
                    while ((--index) >= 0) {
                        CShotManager.enemy.createDelayShot(
                            state, stateGraphics, pos, delay).velocity = unitCurrent * speedCurrent;
                        speedCurrent += addSpeed;
                    }
                    unitCurrent = Vector2.Transform(unitCurrent, quatWideShot);
                }
                // Only the cluster direction advances, by 2π/cluster. unitCurrent is rebuilt from
                // it for the next fan.
                unit = Vector2.Transform(unit, quatRoundShot);
            }
        }

        /// <summary>
        /// <para>重力を持った敵弾を発射する。</para>
        /// <para>Fire a gravity enemy bullet.</para>
        /// </summary>
        /// <param name="pos">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity of a bullet.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度ベクトル。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void gravityShot(Vector2 pos, Vector2 velocity,
            Vector2 accelerate, int delay, nineball.state.IState stateGraphics) {
            // Same as the full overload, with CStateShotDefault.enemy as the bullet state.
            gravityShot(pos, velocity, accelerate, delay,
                CStateShotDefault.enemy, stateGraphics);
        }

        /// <summary>
        /// <para>重力を持った敵弾を発射する。</para>
        /// <para>Fire a gravity enemy bullet.</para>
        /// </summary>
        /// <param name="pos">
        /// <para>発射位置。</para>
        /// <para>A emission position.</para>
        /// </param>
        /// <param name="velocity">
        /// <para>速度ベクトル。</para>
        /// <para>Velocity of a bullet.</para>
        /// </param>
        /// <param name="accelerate">
        /// <para>加速度ベクトル。</para>
        /// <para>Accelerate.</para>
        /// </param>
        /// <param name="delay">
        /// <para>遅延フレーム数[フレーム]。</para>
        /// <para>Number of frames to delay.[frame]</para>
        /// </param>
        /// <param name="state">
        /// <para>弾に割り当てるステート。</para>
        /// <para>State assigned to each bullet.</para>
        /// </param>
        /// <param name="stateGraphics">
        /// <para>描画オブジェクトに割り当てるステート。</para>
        /// <para>State assigned to graphics object.</para>
        /// </param>
        public static void gravityShot(Vector2 pos, Vector2 velocity,
            Vector2 accelerate, int delay, nineball.state.IState state, nineball.state.IState stateGraphics) {
            // A single shot whose accelerate is the given vector as is, so any direction,
            // including a constant downward pull, can be set.
            CShot shot = CShotManager.enemy.createDelayShot(
                state, stateGraphics, pos, delay);
            shot.velocity = velocity;
            shot.accelerate = accelerate;
            // Unlike the other helpers, the limit is fixed at 10000 here rather than taken from a
            // parameter.
            shot.velocityLimit = 10000;
        }
    }
}
