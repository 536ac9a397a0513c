// Stand-in for UnityEngine.TextAsset: the text of a file under Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        /// <summary>
        /// Keeps the BOM trim in text below; whether Unity strips a BOM is not settled by this
        /// code.
        /// </summary>
        private readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

        public override string ToString() => text;
    }
}
