using System.Collections;
using UnityEngine;

/// <summary>
/// Animates selection sort: the smallest remaining value is found and swapped into slot i.
/// </summary>
public class SelectionSort : Sort
{
    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(Selection(values, cubes));
    }

    // ========== Selection sort ==========
    private IEnumerator Selection(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        // Check if both arrays have the same length
        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        // The loop stops at Length - 1 because the last slot is filled by elimination.
        for (int i = 0; i < values.Length - 1; i++)
        {
            int minIndex = i;

            // Change color for candidate smallest element
            Cube candidateCube = cubes[i].GetComponent<Cube>();
            if (candidateCube != null)
            {
                candidateCube.SetSphereColor(Color.red);
            }

            // Find the index of the smallest element
            for (int j = i + 1; j < values.Length; j++)
            {
                // Change color for array to be compared
                Cube compareCube = cubes[j].GetComponent<Cube>();
                if (compareCube != null)
                {
                    compareCube.SetSphereColor(Color.blue);
                }

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);

                // A strict < keeps the first of several equal minimums. Selection sort still is
                // not stable, because the long-range swap can reorder equal values.
                if (values[j] < values[minIndex])
                {
                    // Reset color for candidate smallest element
                    Cube minCube = cubes[minIndex].GetComponent<Cube>();
                    if (minCube != null)
                    {
                        minCube.ResetSphereColor();
                    }

                    minIndex = j;

                    // Change color for candidate smallest element
                    Cube newMinCube = cubes[minIndex].GetComponent<Cube>();
                    if (newMinCube != null)
                    {
                        newMinCube.SetSphereColor(Color.red);
                    }
                }

                // Reset color for array to be compared, unless it has just become the candidate
                if (compareCube != null && j != minIndex)
                {
                    compareCube.ResetSphereColor();
                }
            }

            // Swap if a new smallest element is found
            if (minIndex != i)
            {
                int temp = values[i];
                values[i] = values[minIndex];
                values[minIndex] = temp;
                yield return StartCoroutine(Swap(cubes[i], cubes[minIndex]));

                GameObject tempCube = cubes[i];
                cubes[i] = cubes[minIndex];
                cubes[minIndex] = tempCube;

                // Reset color for the smallest element, which now sits in slot i
                Cube minCube = cubes[i].GetComponent<Cube>();
                if (minCube != null)
                {
                    minCube.ResetSphereColor();
                }

                UpdateDisplay();
            }

            // Reset color for final candidate smallest element
            if (candidateCube != null)
            {
                // After a swap, candidateCube refers to the cube that moved to minIndex. Its
                // highlight is cleared wherever it now sits.
                candidateCube.ResetSphereColor();
            }
        }
        gameManager.UpdateDemoManager();
    }
}
