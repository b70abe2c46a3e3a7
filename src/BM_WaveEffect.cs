using UnityEngine;

public class BM_WaveEffect : MonoBehaviour
{
    public float OutSize = 1.0f;
    public float InSize;
    public float Height;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Vertices are handled in pairs: even indices form an inner ring at y 0, odd ones an outer
        // ring at Height. The vertex count must be even.
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        //頂点情報をコピーして取得する
        Vector3[] newVertices = mesh.vertices;

        for (int i = 0; i < newVertices.Length; i += 2)
        {
            //方位角:ファイ の計算　i/頂点数*2π
            //2πにしておかないと綺麗な円形にならない
            float fi = (float)i / newVertices.Length * 4 * Mathf.PI;
            // Lerp clamps InSize to 0..1, so the inner radius is OutSize*InSize. For example, 2
            // and 0.5 give 1.
            newVertices[i].x = Mathf.Cos(fi) * Mathf.Lerp(0, OutSize, InSize);
            newVertices[i].y = 0;
            newVertices[i].z = Mathf.Sin(fi) * Mathf.Lerp(0, OutSize, InSize);

            newVertices[i + 1].x = Mathf.Cos(fi) * OutSize;
            newVertices[i + 1].y = Height;
            newVertices[i + 1].z = Mathf.Sin(fi) * OutSize;
        }

        //変更した頂点情報をメッシュのvertices情報に渡す
        mesh.vertices = newVertices;
    }
}
