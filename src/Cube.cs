using TMPro;
using UnityEngine;

/// <summary>
/// Sits on the root of the cube prefab: keeps the value the cube stands for, writes it on the label
/// and colours the sphere to highlight the cube.
/// </summary>
public class Cube : MonoBehaviour
{
    [SerializeField] private TextMeshPro label;
    [SerializeField] private Renderer sphere;

    public int value;

    private Color originalColor;

    void Awake()
    {
        // Taken when the cube is created, since the sorts colour a cube in the frame it is spawned
        // in. The prefab itself wakes before its sphere is set.
        if (sphere != null)
        {
            originalColor = sphere.material.color;
        }
    }

    public void Initalise(int value)
    {
        this.value = value;
        label.text = value.ToString();
    }

    public void SetSphereColor(Color color)
    {
        sphere.material.color = color;
    }

    public void ResetSphereColor()
    {
        sphere.material.color = originalColor;
    }
}
