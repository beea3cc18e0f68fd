namespace RenriRia.CS {
	using UnityEngine;

	/// <summary>
	/// 海賊版かどうかの判定
	/// </summary>
	public class Pirated {

		/// <summary>
		/// アセットバンドルから読み込みやすいように、初期化する
		/// </summary>
		public Pirated() {
		}

        /// <summary>
        /// 正規版チェック
        /// </summary>
        /// <returns>正規版ならtrue</returns>
        public static bool checkReady() {
            // Unity reports false when it detects the app was changed after it was built. That
            // counts as not genuine.
            if (Application.genuine == false)
            {
                return false;
            }
			return true;
        }
	}
}
