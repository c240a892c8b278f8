/*
 * Sorts values in ascending order as an animated coroutine, repeating two passes, one comparing
 * neighbors and one comparing entries two apart, until a round makes no swap. Each swap changes
 * values and cubes in step, so cubes[i] keeps showing values[i]. The compared pair is highlighted,
 * with 0.1 second pauses around each comparison. Run starts the coroutine and returns at once, and
 * gameManager is told only when sorting ends.
 */
using System.Collections;
using UnityEngine;

public class WeaveSort : Sort
{
    public GameManager gameManager;

    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(WeaveSortAlgorithm(values, cubes));
    }

    IEnumerator WeaveSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        // With fewer than three entries the distance-two pass never runs, and with fewer than two
        // neither pass runs, so swapped stays false and a single round ends the loop.
        int n = values.Length;
        bool swapped;

        // For [3,1,2] the neighbor pass makes [1,3,2] and then [1,2,3], the distance-two pass
        // finds 1 < 3, and a second round with no swaps ends the loop.
        do
        {
            swapped = false;

            // Pass for [0,1]
            for (int i = 0; i < n - 1; i++)
            {
                // The Cube references are taken before any swap, so the color resets below go back
                // to these same two cubes even after their array slots change.
                Cube cube1 = cubes[i].GetComponent<Cube>();
                Cube cube2 = cubes[i + 1].GetComponent<Cube>();

                if(cube1 != null)
                    cube1.SetSphereColor(Color.red);

                if (cube2 != null)
                    cube2.SetSphereColor(Color.blue);

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);

                if (values[i] > values[i + 1])
                {

                    int temp = values[i];
                    values[i] = values[i + 1];
                    values[i + 1] = temp;

                    UpdateDisplay();
                    // values is already swapped here, so UpdateDisplay shows the new order before
                    // the coroutine waits on the Swap animation.
                    yield return Swap(cubes[i], cubes[i + 1]);

                    GameObject tempObj = cubes[i];
                    cubes[i] = cubes[i + 1];
                    cubes[i + 1] = tempObj;
                    swapped = true;
                }

                if (cube1 != null)
                    cube1.ResetSphereColor();

                if (cube2 != null)
                    cube2.ResetSphereColor();

                yield return new WaitForSeconds(0.1f);
            }

            // Pass for [0,2]
            for (int i = 0; i < n - 2; i++)
            {
                Cube cube1 = cubes[i].GetComponent<Cube>();
                Cube cube2 = cubes[i + 2].GetComponent<Cube>();

                if (cube1 != null)
                    cube1.SetSphereColor(Color.red);

                if (cube2 != null)
                    cube2.SetSphereColor(Color.blue);

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);

                if (values[i] > values[i + 2])
                {

                    int temp = values[i];
                    values[i] = values[i + 2];
                    values[i + 2] = temp;

                    UpdateDisplay();
                    yield return Swap(cubes[i], cubes[i + 2]);

                    GameObject tempObj = cubes[i];
                    cubes[i] = cubes[i + 2];
                    cubes[i + 2] = tempObj;
                    swapped = true;
                }

                if (cube1 != null)
                    cube1.ResetSphereColor();

                if (cube2 != null)
                    cube2.ResetSphereColor();

                yield return new WaitForSeconds(0.1f);
            }
        }
        while (swapped);

        // Reached only after a round in which neither pass swapped.
        gameManager.UpdateDemoManager();
    }
}
