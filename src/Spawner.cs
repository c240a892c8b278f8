/*
 * Instantiates one cube per shuffled value, lines them up one unit apart along x under a shared
 * parent, and gives each its value; Offset and Scale then move or resize the whole row through
 * that parent.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject cube;
    public Transform cubeParent;

    public bool flip;

    // public data
    public int[] values;
    public GameObject[] cubes;

    public void Spawn(int num, int[] shuffled)
    {
        // Minimum length
        if (num <= 2)
        {
            // Sizes below three are raised to three, so the length check needs shuffled to hold at
            // least three entries; num 2 with two entries throws.
            num = 3;
        }

        if (num != shuffled.Length)
        {
            throw new System.Exception("Lengths do not match");
        }

        // values holds the caller's array itself, not a copy.
        values = shuffled;

        cubes = new GameObject[num];

        for (int i = 0; i < num; i++)
        {
            GameObject c = Instantiate(cube);

            c.transform.position = new Vector3(i, 0, 0);

            c.transform.SetParent(cubeParent);
            
            cubes[i] = c;
            
            if (c.GetComponentInChildren<Cube>() != null)
            {
                c.GetComponentInChildren<Cube>().Initalise(values[i]);
            }
        }

        if (flip)
        {   
            // Each call with flip set turns the parent a further 180 degrees about y.
            cubeParent.transform.Rotate(0f, 180f, 0f);
        }
    }

    public void Offset(Vector3 posOffset)
    {
        // Adds to the current position, so repeated calls build up.
        cubeParent.position = cubeParent.position + posOffset;
    }

    public void Scale(Vector3 scale)
    {
        cubeParent.localScale = scale;
    }
}
