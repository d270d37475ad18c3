/*
 * Builds a five-vertex mesh and assigns it, with the given material, to this object's MeshFilter
 * and MeshRenderer. Start draws it once with five values of 0.5. DrawPentagon can be called again
 * later, and each call replaces the shared mesh.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class UIPentagon : MonoBehaviour
{
    public MeshFilter meshFilter;
    public MeshRenderer meshRender;
    public Material material;

    public Transform[] largePoints;
    public Transform[] smallPoints;

    void Start()
    {
        List<float> radio = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            radio.Add(0.5f);
        }
        DrawPentagon(radio);
    }

    public void DrawPentagon(List<float> radios)
    {
        // Each array and the list need at least five entries; otherwise nothing is drawn and the
        // old mesh stays.
        if (largePoints.Length < 5 || smallPoints.Length < 5 || radios.Count < 5)
            return;
        Mesh mesh = new Mesh();
        mesh.name = "Pentagon";

        Vector3[] newVertices = new Vector3[5];

        for (int i = 0; i < 5; i++)
        {
            // Vertex i gets x and y each drawn at random from 0 to i, so vertex 0 always sits at
            // the origin.
            newVertices[i] = new Vector3(Random.Range(0.0f, 1.0f * i), Random.Range (0.0f, 1.0f * i), 0.0f);
        }

        mesh.vertices = newVertices;

        mesh.uv = new Vector2[]{
            new Vector2 (0.0f, 0.0f),
            new Vector2 (0.0f, 1.0f),
            new Vector2 (1.0f, 0.0f),
            new Vector2 (1.0f, 1.0f),
            new Vector2 (1.0f, 0.0f)
        };

        // Three triangles fan out from vertex 0 over the ring 1-2-3-4.
        mesh.triangles = new int[]{
            0, 1, 2,
            0, 2, 3,
            0, 3, 4
        };

        mesh.RecalculateNormals();

        meshFilter.sharedMesh = mesh;
        meshRender.sharedMaterial = material;
    }
}
