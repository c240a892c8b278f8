using System.Collections;
using UnityEngine;

/// <summary>
/// Animates Shell sort: an insertion sort is run over elements that are gap apart, with the gap
/// halved each round until it reaches 1.
/// </summary>
public class ShellSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(ShellSortAlgorithm(values, cubes));
    }

    // ========== Shell sort ==========
    private IEnumerator ShellSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        int n = values.Length;

        // Initial gap, whereby the gap is halved after each iteration
        int gap = n / 2;

        while (gap > 0)
        {
            // Perform insertion sort for the partial list that will be created from the gap
            for (int i = gap; i < n; i++)
            {
                int key = values[i];
                GameObject keyCube = cubes[i];
                Cube keyCubeComponent = keyCube.GetComponent<Cube>();
                if (keyCubeComponent != null)
                {
                    // Change color of the cube - element to be inserted
                    keyCubeComponent.SetSphereColor(Color.red);
                }

                int j = i;

                while (j >= gap)
                {
                    // Change color for sorted section and element to be sorted
                    Cube comparedCube = cubes[j - gap].GetComponent<Cube>();
                    if (comparedCube != null)
                    {
                        comparedCube.SetSphereColor(Color.blue);
                    }
                    UpdateDisplay();
                    yield return new WaitForSeconds(0.1f);

                    // A strict > stops at equal values, which limits the number of moves. Shell
                    // sort is still not stable across different gaps.
                    if (values[j - gap] > key)
                    {
                        // The values shift toward i while the cubes are swapped pairwise, so the
                        // key's cube moves to j - gap and ends at the slot where key is written.
                        values[j] = values[j - gap];

                        yield return Swap(cubes[j], cubes[j - gap]);

                        GameObject tempCube = cubes[j];
                        cubes[j] = cubes[j - gap];
                        cubes[j - gap] = tempCube;

                        if (comparedCube != null)
                        {
                            comparedCube.ResetSphereColor();
                        }
                        
                        j = j - gap;

                    } else
                    {
                        if (comparedCube != null)
                        {
                            comparedCube.ResetSphereColor();
                        }
                        break;
                    }
                }

                // Place the element to its final position
                values[j] = key;

                // Reset cube color
                if (keyCubeComponent != null)
                {
                    keyCubeComponent.ResetSphereColor();
                }
            }

            gap = gap / 2;
        }
        gameManager.UpdateDemoManager();
    }
}
