/*
 * Draws the assigned mesh at the origin every frame on layer "_3D".
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public Mesh mesh;
    public Material material;

    public void Update()
    {
        Graphics.DrawMesh(this.mesh, Vector3.zero, Quaternion.identity, material, LayerMask.NameToLayer("_3D"));
    }
}
