/*
 * Builds a flat strip mesh in Start and assigns it to this object's MeshFilter. Vertices come in
 * left/right pairs at x = -0.5 and x = 0.5, one unit apart along z. Each pair of triangles joins
 * two consecutive pairs into a quad, and SplitMesh sets how many quads there are.
 */
using UnityEngine;

public class Create_MyLineMesh : MonoBehaviour
{
    private Mesh mesh;
    public int SplitMesh = 1;
    // Start is called before the first frame update
    void Start()
    {
        mesh = new Mesh();

        // 頂点座標
        Vector3[] vertices = new Vector3[SplitMesh * 4];

        // UV座標
        Vector2[] uv = new Vector2[SplitMesh * 4];

        //面情報
        int[] triangles = new int[6 * SplitMesh];

        int i;
        for (i = 0; i < (SplitMesh * 4); i += 2)
        {
            // The integer division i / 2 gives pair index 0, 1, 2, and so on. It is used as the z
            // position, so the pairs step one unit along z.
            vertices[i] = new Vector3(-0.5f, 0f, i / 2);
            vertices[i + 1] = new Vector3(0.5f, 0f, i / 2);

            // u runs with the pair index divided by SplitMesh, and v is 0 on the left edge and 1
            // on the right.
            uv[i] = new Vector2((float)(i / 2) / SplitMesh, 0f);
            uv[i + 1] = new Vector2((float)(i / 2) / SplitMesh, 1f);
        }

        int k = 0;
        int j = 0;

        // Each pass writes six indices for one quad. With SplitMesh = 1 that is (0,2,1) and
        // (2,3,1), over vertices at z = 0 and z = 1.
        while (k < ((SplitMesh * 2) * 3))
        {
            triangles[k] = j;
            triangles[k + 1] = 2 + j;
            triangles[k + 2] = 1 + j;

            triangles[k + 3] = 2 + j;
            triangles[k + 4] = 3 + j;
            triangles[k + 5] = 1 + j;

            k += 6;
            j += 2;
        }

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;

        //作ったメッシュをMeshFilter.sharedMeshに代入する
        GetComponent<MeshFilter>().sharedMesh = mesh;
        GetComponent<MeshFilter>().sharedMesh.name = "MyLineMesh";
    }


    // Update is called once per frame
    void Update()
    {

    }
}
