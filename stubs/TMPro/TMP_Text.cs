// Stand-in for TextMeshPro's TMP_Text: keeps its text and a simple per-character layout; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Setting the text lays it out at once into <see cref="textInfo"/> (the same object for the life of the
    /// component) and raises TMPro_EventManager.TEXT_CHANGED_EVENT.
    /// </summary>
    public class TMP_Text : MonoBehaviour
    {
        [SerializeField] protected string m_text = "";

        private TMP_TextInfo m_textInfo;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value)
                {
                    return;
                }
                m_text = value;
                ForceMeshUpdate();
                TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
            }
        }

        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null)
                {
                    ForceMeshUpdate();
                }
                return m_textInfo;
            }
        }

        /// <summary>
        /// Lays the text out again: each character one unit wide and high, lines split at '\n'.
        /// </summary>
        public void ForceMeshUpdate()
        {
            if (m_textInfo == null)
            {
                m_textInfo = new TMP_TextInfo();
            }
            m_textInfo.Layout(m_text ?? "");
        }

        /// <summary>
        /// Nothing is drawn.
        /// </summary>
        public virtual void UpdateGeometry(Mesh mesh, int index)
        {
        }
    }
}
