/*
 * Shows cell id of a texture sheet cut into nColunas by nLinhas cells by setting the material's
 * scale and offset every frame, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UVframe : MonoBehaviour {
    public int id;
    public int  nLinhas = 1;
    public int  nColunas = 1;

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
        if (renderer.enabled)
        {
            renderer.sharedMaterials[0].SetTextureScale("_MainTex", new Vector2(1f / nColunas, 1f / nLinhas));
            // With 4 columns, 2 rows and id 5, column 5 % 4 = 1 and row 5 / 4 = 1 give offset
            // (0.25, 0.5).
            renderer.sharedMaterials[0].SetTextureOffset("_MainTex", new Vector2(1f / nColunas * (id % nColunas), 1f / nLinhas * (id / nColunas)));
        }

    }

}
