/*
 * Serializable pair of IDs: this glyph paper's own ID and the ID it requires.
 */
using System;
using UnityEngine;

[Serializable]
public class GlyphPaperBean
{
    public int selfID;
    public int requireID;
}
