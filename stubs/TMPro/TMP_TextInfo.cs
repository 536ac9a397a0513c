// Stand-in for TextMeshPro's text-info types: per-character, per-line and mesh data of a laid-out text.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public int lineCount;
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        /// <summary>
        /// A single mesh whatever the text, where TextMeshPro keeps one entry per material or font
        /// asset used.
        /// </summary>
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { mesh = new Mesh(), vertices = new Vector3[0] } };

        /// <summary>
        /// Character c of line l spans x c..c+1, y -l..-l+1; each visible (non-space) character has a
        /// quad of four vertices (bottom-left, top-left, top-right, bottom-right) in the one mesh.
        /// A line ends after its '\n'.
        /// </summary>
        internal void Layout(string text)
        {
            characterCount = text.Length;
            characterInfo = new TMP_CharacterInfo[text.Length];
            var lines = new List<TMP_LineInfo>();
            var vertices = new List<Vector3>();
            int line = 0, column = 0, lineStart = 0;
            for (int c = 0; c < text.Length; c++)
            {
                // Each character is a unit square at its column and line, where TextMeshPro places
                // glyphs from font metrics, point size and spacing.
                var bottomLeft = new Vector3(column, -line, 0f);
                var topRight = new Vector3(column + 1, 1 - line, 0f);
                var visible = !char.IsWhiteSpace(text[c]);
                characterInfo[c] = new TMP_CharacterInfo
                {
                    isVisible = visible,
                    bottomLeft = bottomLeft,
                    topRight = topRight,
                    vertexIndex = visible ? vertices.Count : 0,
                    materialReferenceIndex = 0
                };
                if (visible)
                {
                    vertices.Add(bottomLeft);
                    vertices.Add(new Vector3(bottomLeft.x, topRight.y, 0f));
                    vertices.Add(topRight);
                    vertices.Add(new Vector3(topRight.x, bottomLeft.y, 0f));
                }
                column++;
                if (text[c] == '\n' || c == text.Length - 1)
                {
                    lines.Add(new TMP_LineInfo { firstCharacterIndex = lineStart, lastCharacterIndex = c });
                    line++;
                    column = 0;
                    lineStart = c + 1;
                }
            }
            lineInfo = lines.ToArray();
            lineCount = lineInfo.Length;
            meshInfo[0].vertices = vertices.ToArray();
            meshInfo[0].mesh.vertices = vertices.ToArray();
        }
    }

    public struct TMP_CharacterInfo
    {
        public bool isVisible;
        public int vertexIndex;
        public int materialReferenceIndex;
        public Vector3 bottomLeft;
        public Vector3 topRight;
    }

    public struct TMP_LineInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
    }

    public struct TMP_MeshInfo
    {
        public Mesh mesh;
        public Vector3[] vertices;
    }
}
