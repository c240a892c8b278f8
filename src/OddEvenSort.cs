/*
 * Sorts an int array in place by odd-even transposition sort, swapping the scene cubes alongside
 * the values. Each pass first compares the pairs that start at odd indices (1 and 2, 3 and 4,
 * ...). It then compares the pairs that start at even indices (0 and 1, 2 and 3, ...), swapping
 * any pair whose left value is larger. Passes repeat until one full pass makes no swap. Every
 * compared pair is colored red and blue, ticks the step counter and waits 0.1 seconds, and
 * unswapped pairs wait another 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class OddEvenSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(OddEvenSortAlgorithm(values, cubes));
    }

    // ========== Odd Even sort ==========
    private IEnumerator OddEvenSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        int n = values.Length;
        bool sorted = false;

        // Loop until array is sorted
        while (!sorted)
        {
            // sorted is assumed true at the start of each pass and is cleared by any swap in
            // either phase. The loop therefore ends only after a pass in which every pair was
            // already in order.
            sorted = true;

            // Odd phase - compare odd index elements with even index pairs
            for (int i = 1; i < n - 1; i = i + 2)
            {
                // Change color of the pairs to compare
                Cube firstCube = cubes[i].GetComponent<Cube>();
                // The bound i < n - 1 keeps i + 1 inside the array; with fewer than three values
                // the odd phase does nothing.
                Cube secondCube = cubes[i + 1].GetComponent<Cube>();
                if (firstCube != null)
                {
                    firstCube.SetSphereColor(Color.red);
                }
                if (secondCube != null)
                {
                    secondCube.SetSphereColor(Color.blue);
                }

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);

                // If the odd-indexed element is greater than the next element, swap them
                if (values[i] > values[i + 1])
                {
                    // Only a strictly greater left value is swapped, so ties never clear sorted
                    // and cannot keep the loop running.
                    int temp = values[i];
                    values[i] = values[i + 1];
                    values[i + 1] = temp;

                    UpdateDisplay();
                    yield return Swap(cubes[i], cubes[i + 1]);
                    GameObject tempCube = cubes[i];
                    cubes[i] = cubes[i + 1];
                    cubes[i + 1] = tempCube;

                    sorted = false;
                } else
                {
                    yield return new WaitForSeconds(0.1f);
                }

                // Reset color
                if (firstCube != null)
                {
                    firstCube.ResetSphereColor();
                }
                if (secondCube != null)
                {
                    secondCube.ResetSphereColor();
                }
            }

            // Even phase - compare even index elements with odd index pairs
            for (int i = 0; i < n - 1; i = i + 2)
            {
                // Change color of the pairs to compare
                Cube firstCube = cubes[i].GetComponent<Cube>();
                // For 2,1,3, the odd phase finds 1 and 3 in order and the even phase swaps 2 and
                // 1. A second pass with no swaps then ends the loop.
                Cube secondCube = cubes[i + 1].GetComponent<Cube>();
                if (firstCube != null)
                {
                    firstCube.SetSphereColor(Color.red);
                }
                if (secondCube != null)
                {
                    secondCube.SetSphereColor(Color.blue);
                }

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);

                // If the even-indexed element is greater than the next element, swap them
                if (values[i] > values[i + 1])
                {
                    int temp = values[i];
                    values[i] = values[i + 1];
                    values[i + 1] = temp;

                    UpdateDisplay();
                    yield return Swap(cubes[i], cubes[i + 1]);
                    GameObject tempCube = cubes[i];
                    cubes[i] = cubes[i + 1];
                    cubes[i + 1] = tempCube;

                    sorted = false;
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }

                // Reset color
                if (firstCube != null)
                {
                    firstCube.ResetSphereColor();
                }
                if (secondCube != null)
                {
                    secondCube.ResetSphereColor();
                }
            }
        }

        // With zero or one value neither phase runs, and this is reached after the first pass.
        gameManager.UpdateDemoManager();
    }
}
