/*
 * Generates, in the editor only, a vertical strip mesh of face segments between a left and a right
 * column of vertices. The right column starts higher and drops further by increase, so the strip
 * is a trapezoid. It is filled with one vertex colour and given to a mesh-mode particle renderer
 * or a MeshFilter.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyPlane : MonoBehaviour
{
    public bool flip = false;
    public Vector2 _size = new Vector2(10.0f, 10.0f);
    public float increase = 3.0f;
    public int face = 4;
	public Color color = Color.black;
    
    [SerializeField] MeshFilter m_mf = null;

    [SerializeField] ParticleSystem m_ps = null;

    [SerializeField] ParticleSystemRenderer m_psr = null;

    private void Awake()
    {
        // In play mode Awake returns at once, so no mesh is built and neither target is looked up.
        if (Application.isPlaying) return;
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

    

    public void UpdateMesh()
    {
        Mesh mesh = new Mesh();
        mesh.name = "Plane";


        // There is one vertex per row in each column. For face = 4 that is 5 rows, giving 10
        // vertices, 10 UVs, 10 colours and 24 triangle indices.
        Vector3[] vertices = new Vector3[(face + 1) * 2];
        Vector2[] uv = new Vector2[(face + 1) * 2];
		Color[] cols = new Color[(face + 1) * 2];
        int[] triangles = new int[face * 2 * 3];
		
		float y1 = _size.y;
		float y2 = _size.y + increase;
		float heightOffs = -(_size.y * 2 / face);
		// Both columns descend from +height to −height in face equal steps. For example, with
		// _size.y 10, increase 3 and face 4, the left column is 10, 5, 0, −5, −10 and the right
		// column is 13, 6.5, 0, −6.5, −13.
		float heightOffs2 = -((_size.y + increase) * 2 / face);


        for (int i = 0; i < face + 1; i++)
        {
            // Flipping swaps which column gets the taller heights, so the right side keeps y1 and
            // the left takes y2. The UVs stay the same, with left at u = 0 and right at u = 1.
            if (!flip)
            {

                vertices[i] = new Vector3(-_size.x, y1, 0);
                vertices[i + face + 1] = new Vector3(_size.x, y2, 0);
                uv[i] = new Vector2(0, 1 - ((float)i / (float)face));
                uv[i + face + 1] = new Vector2(1, 1 - ((float)i / (float)face));
            }
            else
            {
                vertices[i + face + 1] = new Vector3(_size.x, y1, 0);
                vertices[i] = new Vector3(-_size.x, y2, 0);
                uv[i + face + 1] = new Vector2(1, 1 - ((float)i / (float)face));
                uv[i] = new Vector2(0, 1 - ((float)i / (float)face));
            }
			
			cols[i] = cols[i + face + 1] = color;
			
			y1 += heightOffs;
			y2 += heightOffs2;
        }

        // Each segment i joins left rows i and i+1 with right rows i+face+1 and i+face+2 into two
        // triangles.
        for (int i = 0; i < face; i++)
        {
            if (i / 2 == 0)
            {
                triangles[i * 6] = i;
                triangles[i * 6 + 1] = i + face + 1;
                triangles[i * 6 + 2] = i + 1;

                triangles[i * 6 + 3] = i + 1;
                triangles[i * 6 + 4] = i + face + 1;
                triangles[i * 6 + 5] = i + 1 + face + 1;
            }
            else
            {
                triangles[i * 6] = i;
                triangles[i * 6 + 1] = i + face + 1;
                triangles[i * 6 + 2] = i + 1 + face + 1;

                triangles[i * 6 + 3] = i + 1;
                triangles[i * 6 + 4] = i + 0;
                triangles[i * 6 + 5] = i + 1 + face + 1;
            }
        }


        mesh.vertices = vertices;
        mesh.colors = cols;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
		mesh.Optimize();
		
        if (m_psr != null) m_psr.mesh = mesh;
        if (m_mf != null) m_mf.mesh = mesh;
    }
}
