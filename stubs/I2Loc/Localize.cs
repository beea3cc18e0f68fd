// Stands in for I2 Localization's Localize component: it holds a term and writes the term's
// translation in the current language into the UILabel on its GameObject.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        private string mTerm;

        public string Term
        {
            get { return mTerm; }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        internal void OnLocalize()
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null && mTerm != null)
            {
                label.text = LocalizationManager.GetTranslation(mTerm);
            }
        }
    }
}
