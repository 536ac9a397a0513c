/*
 * Makes a TMP_Text shake: about ten times a second, each visible character is scaled by a random
 * factor between 0.95 and 1.05 about its own centre, then each line is tilted by its own random
 * angle of up to 0.25 degrees about the line's centre. Awake caches the text component, OnEnable
 * and OnDisable hook and unhook TextMeshPro's text-changed event, and Start launches the coroutine
 * that does the work. The event handler only raises a flag, and the coroutine reacts by resizing
 * its vertex buffers before its next pass.
 */
using System.Collections;
using UnityEngine;

namespace TMPro.Examples
{
    public class VertexShakeB : MonoBehaviour
    {
        /// <summary>
        /// The event handler compares against this because the text-changed event is global and
        /// reports every text object.
        /// </summary>
        TMP_Text m_TextComponent;

        /// <summary>
        /// Set by the handler and at coroutine start; while set, the next pass reallocates the
        /// per-mesh buffers, then clears it.
        /// </summary>
        bool hasTextChanged;

        public float AngleMultiplier = 1.0f;
        public float SpeedMultiplier = 1.0f;
        public float CurveScale = 1.0f;

        void Awake()
        {
            m_TextComponent = GetComponent<TMP_Text>();
        }

        void OnEnable()
        {
            // Registering here and removing in OnDisable keeps the handler active only while the
            // component is enabled.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
        }

        void OnDisable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
        }

        void Start()
        {
            StartCoroutine(AnimateVertexColors());
        }

        void ON_TEXT_CHANGED(Object obj)
        {
            if (obj == m_TextComponent)
                hasTextChanged = true;
        }


        IEnumerator AnimateVertexColors()
        {
            // Builds the mesh now so textInfo holds character, line and mesh data before the first
            // pass.
            m_TextComponent.ForceMeshUpdate();
            TMP_TextInfo textInfo = m_TextComponent.textInfo;
            Vector3[][] originalVertices = new Vector3[0][];
            hasTextChanged = true;

            while (true)
            {
                if (hasTextChanged)
                {
                    // The outer array only grows, while each inner array is rebuilt to its mesh's
                    // current vertex count so later indexes stay in range.
                    if (originalVertices.Length < textInfo.meshInfo.Length)
                        originalVertices = new Vector3[textInfo.meshInfo.Length][];

                    for (int i = 0; i < textInfo.meshInfo.Length; i++)
                    {
                        int length = textInfo.meshInfo[i].vertices.Length;
                        originalVertices[i] = new Vector3[length];
                    }
                    hasTextChanged = false;
                }

                int characterCount = textInfo.characterCount;

                // With no characters there is nothing to move, so it polls every quarter second
                // instead.
                if (characterCount == 0)
                {
                    yield return new WaitForSeconds(0.25f);
                    continue;    
                }

                // Iterating through each line
                int lineCount = textInfo.lineCount;
                Matrix4x4 matrix;

                for (int i = 0; i < lineCount; i++)
                {
                    int firstCharacterIndex = textInfo.lineInfo[i].firstCharacterIndex; // First Character of Line
                    int lastCharacterIndex = textInfo.lineInfo[i].lastCharacterIndex; // Last Character of Line

                    // Average Min and Max characters
                    Vector3 centroid = (textInfo.characterInfo[firstCharacterIndex].bottomLeft + textInfo.characterInfo[lastCharacterIndex].topRight) / 2;
                    // One random angle per line per pass, shared by all its characters, so each
                    // line tilts as a unit.
                    Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(-0.25f, 0.25f));

                    for (int c = firstCharacterIndex; c <= lastCharacterIndex; c++)
                    {
                        // Skip invisible characters
                        if (!textInfo.characterInfo[c].isVisible) continue;

                        // Each visible character owns four consecutive vertices from vertexIndex
                        // in the mesh chosen by its material index.
                        int materialIndex = textInfo.characterInfo[c].materialReferenceIndex;
                        int vertexIndex = textInfo.characterInfo[c].vertexIndex;

                        Vector3[] sourceVertices = textInfo.meshInfo[materialIndex].vertices;

                        // Midpoint of the glyph's vertices 0 and 2; subtracting it makes the scale
                        // act about the glyph itself, not the text origin.
                        Vector3 charMidBasline = (sourceVertices[vertexIndex + 0] + sourceVertices[vertexIndex + 2]) / 2;

                        // Save original.
                        originalVertices[materialIndex][vertexIndex + 0] = sourceVertices[vertexIndex + 0] - charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 1] = sourceVertices[vertexIndex + 1] - charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 2] = sourceVertices[vertexIndex + 2] - charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 3] = sourceVertices[vertexIndex + 3] - charMidBasline;

                        // A vertex 10 units from the midpoint ends between 9.5 and 10.5 units
                        // away.
                        float random = Random.Range(0.95f, 1.05f);

                        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * random);

                        originalVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 0]);
                        originalVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 1]);
                        originalVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 2]);
                        originalVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 3]);

                        originalVertices[materialIndex][vertexIndex + 0] += charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 1] += charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 2] += charMidBasline;
                        originalVertices[materialIndex][vertexIndex + 3] += charMidBasline;

                        // Translate character relative to the line's center
                        originalVertices[materialIndex][vertexIndex + 0] -= centroid;
                        originalVertices[materialIndex][vertexIndex + 1] -= centroid;
                        originalVertices[materialIndex][vertexIndex + 2] -= centroid;
                        originalVertices[materialIndex][vertexIndex + 3] -= centroid;

                        // Rotation about z pivots on the line centroid subtracted above; at 0.25
                        // degrees, a character 100 units out moves about 0.44 units.
                        matrix = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);

                        originalVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 0]);
                        originalVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 1]);
                        originalVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 2]);
                        originalVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(originalVertices[materialIndex][vertexIndex + 3]);

                        // Re-adjusting if line is rotated
                        originalVertices[materialIndex][vertexIndex + 0] += centroid;
                        originalVertices[materialIndex][vertexIndex + 1] += centroid;
                        originalVertices[materialIndex][vertexIndex + 2] += centroid;
                        originalVertices[materialIndex][vertexIndex + 3] += centroid;
                    }
                }

                // Only the buffers and meshes are written and textInfo's vertex arrays are only
                // read, so each pass starts from the laid-out positions and the shake never
                // compounds.
                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    textInfo.meshInfo[i].mesh.vertices = originalVertices[i];
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                // A tenth of a second between passes gives about ten shakes per second.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
