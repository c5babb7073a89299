using UnityEngine;

namespace Game.Logic {
    /// <summary>
    /// Keeps the user's consent to the privacy terms in PlayerPrefs.
    /// </summary>
    public class PrivacyManager {

        private static readonly string agreedKey = "PrivacyAgreed";

        public bool IsAgreed() {
            return PlayerPrefs.GetInt(agreedKey, 0) == 1;
        }

        public void SaveAgreed() {
            PlayerPrefs.SetInt(agreedKey, 1);
        }
    }

}
