/*
 * At start, squeezes the mesh's vertical UVs into band number tile out of nTiles equal bands.
 */
using UnityEngine;

public class UVtile : MonoBehaviour {

    MeshFilter meshFilter;
    public float nTiles;
    public int tile;

    // Use this for initialization
    void Start () {

        meshFilter = GetComponent<MeshFilter>();

        Vector2[] uv = meshFilter.mesh.uv;

        float tileSize =1 / nTiles;

        for(int i=0;i<uv.Length;i++)
        {
            // With nTiles 4 and tile 2, v 0 maps to 0.5 and v 1 maps to 0.75.
            uv[i].y = uv[i].y * tileSize + tile * tileSize;
        }

        meshFilter.mesh.uv = uv;

	}

}
