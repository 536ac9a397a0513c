/*
 * Exposes a GlyphPaperBean set in the Inspector as a read-only property.
 */
using UnityEngine;

public class GlyphPaperComponent : MonoBehaviour
{
    [SerializeField]
    GlyphPaperBean glyphPaperBean;

    public GlyphPaperBean GlyphPaperBean { get { return glyphPaperBean; } }
}
