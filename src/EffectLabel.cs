/*
 * Builds a single-line text mesh with NGUI's static text printer and hands it to a particle
 * renderer set to mesh mode, or to a MeshFilter. Awake picks the target, then UpdateMesh runs the
 * pipeline. UpdateNGUIText loads this component's settings into the shared NGUIText state. Print
 * fills the vertex, UV and colour lists. ApplyOffset moves the vertices to the pivot using the
 * same shared state. The glow colour is stored in each vertex's normal and second UV set so a
 * shader can read it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EffectLabel : MonoBehaviour
{
    public UIFont font;
    public int mPrintedSize;
    public NGUIText.Alignment mAlignment = NGUIText.Alignment.Center;
    public UIWidget.Pivot mPivot = UIWidget.Pivot.Center;
    public int mWidth = 20000;
    public int mHeight = 1000;
    public int mSpacingX = 1;
    public int mSpacingY = 1;
	public float size = 1f;
    public Color topColor = Color.white;
    public Color bottomColor = Color.white;
    public Color glowColor = Color.white;
    public string m_text = "xxx";

	private FontStyle mFontStyle;
    private BetterList<Vector3> m_verts = new BetterList<Vector3>();
    private BetterList<Vector2> m_uvs = new BetterList<Vector2>();
    private BetterList<Color32> m_cols = new BetterList<Color32>();

    /// <summary>
    /// Assigning the current string does nothing, which avoids rebuilding the mesh. Any other value
    /// goes through SetString, which rebuilds it.
    /// </summary>
    public string Text {
        get { return m_text; }
        set 
        {
            if (m_text == value)
                return;
            SetString(value);
        }
    }

    [SerializeField] MeshFilter m_mf = null;

    [SerializeField] ParticleSystem m_ps = null;

    [SerializeField] ParticleSystemRenderer m_psr = null;
	
	/// <summary>
	/// Only one of m_psr and m_mf is filled here. That choice decides where every later UpdateMesh
	/// result is assigned. A renderer not already in mesh mode is switched to it.
	/// </summary>
	private void Awake ()
	{
        m_ps = gameObject.GetComponent<ParticleSystem>();
        if (m_ps != null)
        {
            m_psr = GetComponent<ParticleSystemRenderer>();
            if (m_psr.renderMode != ParticleSystemRenderMode.Mesh)
            {
                m_psr.renderMode = ParticleSystemRenderMode.Mesh;
            }
        }
        else
        {
            m_mf = gameObject.GetComponent<MeshFilter>();
        }
        UpdateMesh();
	}

	public void SetString(string text)
	{
		m_text = text;
        UpdateMesh();
	}

    /// <summary>
    /// Each call creates a new Mesh. The three lists are reused between calls, so they are cleared
    /// first to drop the previous text's glyphs.
    /// </summary>
    public void UpdateMesh()
    {
        Mesh mesh = new Mesh();
        mesh.name = "Font";

        m_verts.Clear();
        m_uvs.Clear();
        m_cols.Clear();

        UpdateNGUIText();

        NGUIText.tint = Color.white;
        NGUIText.Print(m_text, m_verts, m_uvs, m_cols);

        // Create the triangle indices
        int[] ind = new int[m_verts.size / 4 * 6];

        // NGUI emits four vertices per glyph quad, and each quad becomes two triangles,
        // (i,i+1,i+2) and (i+2,i+3,i). For example, 12 vertices give 3 quads and 18 indices.
        for (int i = 0, j = 0; i < m_verts.size; i += 4)
        {
            ind[j++] = i;
            ind[j++] = i + 1;
            ind[j++] = i + 2;
            ind[j++] = i + 2;
            ind[j++] = i + 3;
            ind[j++] = i;
        }

        // Pack the normals so that we can pack the glow inside them
        {
            // The glow RGB is split into a unit direction, stored in the normal, and its length,
            // stored in uv1.y, with alpha in uv1.x. For example, white glow gives a length of
            // about 1.732 and normals of about (0.577, 0.577, 0.577).
            float lenY = Mathf.Sqrt(glowColor.r * glowColor.r + glowColor.g * glowColor.g + glowColor.b * glowColor.b);
            // Black glow has zero length, so the scale becomes 0 instead of dividing by zero, and
            // the normals stay zero.
            float normOffset = (lenY > 0.00001f) ? 1f / lenY : 0f;

            Vector3 norms = Vector3.zero;
            Vector2 uvOff = Vector2.zero;

            norms.x = glowColor.r * normOffset;
            norms.y = glowColor.g * normOffset;
            norms.z = glowColor.b * normOffset;
            uvOff.x = glowColor.a;
            uvOff.y = lenY;

            Vector3[] mNorms = new Vector3[m_verts.size];
			Vector2[] mFonOff = new Vector2[m_verts.size];

			for (int i = 0; i < m_verts.size; ++i)
			{
                mNorms[i] = norms;
			    mFonOff[i] = uvOff;
			}

            // This runs while NGUIText still holds this label's settings, because ApplyOffset
            // measures the printed size from that shared state.
            ApplyOffset(m_verts);

            // NGUIText settings are static and shared, so the font is cleared once the printed size
            // is measured.
            NGUIText.bitmapFont = null;

            mesh.vertices = m_verts.ToArray();
            mesh.normals = mNorms;

            mesh.colors32 = m_cols.ToArray();
            mesh.uv = m_uvs.ToArray();
            mesh.uv1 = mFonOff;

            mesh.triangles = ind;
            mesh.RecalculateBounds();
			mesh.Optimize();
        }

        if (m_psr != null) m_psr.mesh = mesh;
        if (m_mf != null) m_mf.mesh = mesh;
    }

    public void UpdateNGUIText()
    {
		// The font size is fixed here, so the visible scale comes only from fontScale, which is
		// set to size.
		NGUIText.fontSize = 33;
        NGUIText.fontStyle = mFontStyle;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
        NGUIText.gradient = true;
        NGUIText.gradientTop = topColor;
        NGUIText.gradientBottom = bottomColor;
        NGUIText.encoding = false;
        NGUIText.premultiply = false;
        NGUIText.symbolStyle = NGUIText.SymbolStyle.Normal;
        NGUIText.maxLines = 1;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.fontScale = size;
        NGUIText.pixelDensity = 1f;

        // The font's replacement chain is followed to its end, so printing uses the last font that
        // has no replacement. With no font set, bitmapFont keeps whatever the shared state already
        // had.
        if (font != null)
        {
            NGUIText.bitmapFont = font;

            for (;;)
            {
                UIFont repl = NGUIText.bitmapFont.replacement;
                if (repl == null) break;
                NGUIText.bitmapFont = repl;
            }
        }
        // Automatic alignment is taken from the horizontal side of the pivot: left pivots align
        // left, right pivots align right, and every other pivot centres.
        if (mAlignment == NGUIText.Alignment.Automatic)
        {
            switch (mPivot)
            {
                case UIWidget.Pivot.Left:
                case UIWidget.Pivot.TopLeft:
                case UIWidget.Pivot.BottomLeft:
                    NGUIText.alignment = NGUIText.Alignment.Left;
                    break;

                case UIWidget.Pivot.Right:
                case UIWidget.Pivot.TopRight:
                case UIWidget.Pivot.BottomRight:
                    NGUIText.alignment = NGUIText.Alignment.Right;
                    break;

                default:
                    NGUIText.alignment = NGUIText.Alignment.Center;
                    break;
            }
        }
        else NGUIText.alignment = mAlignment;
        // Update has to come after all the assignments, because Print and CalculatePrintedSize
        // both read the state it prepares.
        NGUIText.Update();
    }

    public void ApplyOffset (BetterList<Vector3> verts)
    {
        Vector2 po = NGUIMath.GetPivotOffset(mPivot);

        Vector2 size = NGUIText.CalculatePrintedSize(m_text);

        float x = Mathf.Lerp(0f, -mWidth, po.x);
        // The two lerps reduce to size.y × (1 − po.y). For example, with a pivot offset of (0.5,
        // 0.5), mWidth 20000, mHeight 1000 and a printed height of 40: x = −10000, and y = 500 +
        // (−480) = 20.
        float y = Mathf.Lerp(mHeight, 0f, po.y) + Mathf.Lerp(size.y - mHeight, 0f, po.y);

        // Round to the nearest pixel
        x = Mathf.Round(x);
        y = Mathf.Round(y);

        for (int i = 0; i < verts.size; ++i)
        {
            verts.buffer[i].x += x;
            verts.buffer[i].y += y;
        }
    }
}
