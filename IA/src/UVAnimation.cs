/*
 * Scrolls the texture offset of selected renderer materials each frame, and can also shift them
 * once at start by Offset. Both passes pick materials the same way, by index against
 * AffectMaterials.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class UVAnimation : MonoBehaviour {

    public Vector2 Direction = new Vector2(0, 0);
    public float Velocity = 0.0f;
    public string TextureName = "_MainTex";
    /// <summary>
    /// One flag per material slot; slots past the end of the list are left untouched.
    /// </summary>
    public List<bool> AffectMaterials = new List<bool>();
    public bool AplyOffset = false;
    public Vector2 Offset = new Vector2(0, 0);

    private Renderer m_renderer;

    // Use this for initialization
    void Start () {
        m_renderer = GetComponent<Renderer>();
        if (AplyOffset)
        {
            for (int i = 0; i < m_renderer.materials.Length; i++)
            {
                if (i < AffectMaterials.Count && AffectMaterials[i])
                {
                    Material m = m_renderer.materials[i];
                    Vector2 currentOffset = m.GetTextureOffset(TextureName);
                    currentOffset += Offset;
                    m.SetTextureOffset(TextureName, currentOffset);
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        for (int i =0; i<m_renderer.materials.Length; i++)
        {
            if (i < AffectMaterials.Count && AffectMaterials[i])
            {
                Material m = m_renderer.materials[i];
                Vector2 currentOffset = m.GetTextureOffset(TextureName);
                // Direction is normalized, so only Velocity sets the speed: for example, Direction
                // (3,4) with Velocity 0.5 moves (0.15,0.2) UV per second.
                currentOffset += Direction.normalized * Velocity * Time.deltaTime;
                m.SetTextureOffset(TextureName, currentOffset);
            }
        }
    }
}
