namespace brarozo.thM.core {
	using System;
	using System.IO;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;

	/// <summary>
	/// 体験版 判定式
	/// </summary>
	internal static class CNitori {
		/// <summary>
		/// 体験版 判定式
		/// </summary>
		/// <param name="path">パス</param>
		internal static void activate(string path) {
			// Trial mode is on unless a file exists under path whose name is the upper-cased text
			// of the fifth key in a chain; each key is seeded from the byte sum of the one before.
			CReleaseData.trial = !File.Exists(
				Path.Combine(
					path, createKey(
					createKey(
					createKey(
					createKey(
					createKey()))))
					.ToString()
					.ToUpper()));
		}

		/// <summary>
		/// 判定式生成用
		/// </summary>
		/// <returns>判定式</returns>
		private static Guid createKey() {
			return createKey(634);
		}

		/// <summary>
		/// 判定式生成用
		/// </summary>
		/// <param name="salt">乱数のソルト</param>
		/// <returns>判定式</returns>
		private static Guid createKey(int salt) {
			var bytes = new byte[16];
			Random random = new CRandom(salt);
			// Bytes are filled from the last index down, so reversing the loop would change every
			// key in the chain.
			for (int i = bytes.Length; (i -= 1) >= 0;) {
				bytes[i] = (byte)random.Next(256);
			}
			return new Guid(bytes);
		}

		/// <summary>
		/// 判定式生成用
		/// </summary>
		/// <param name="guid">元となる判定式</param>
		/// <returns>判定式</returns>
		private static Guid createKey(Guid guid) {
			int index = 0;
			byte[] bytes = guid.ToByteArray();
			for (int i = bytes.Length; (i -= 1) >= 0;) {
				// The sum of 16 bytes is at most 16 × 255 = 4080, so it fits an int and is never
				// negative.
				index += bytes[i];
			}
			return createKey(index);
		}
	}
}
