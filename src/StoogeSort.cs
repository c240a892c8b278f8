/*
 * Sorts an int array by stooge sort and moves the scene cubes to match. Each call swaps its end
 * values if they are out of order. For ranges longer than two, it then sorts the first two thirds,
 * the last two thirds and the first two thirds again as nested coroutines. n carries the full
 * array length, so only the call that covers the whole array notifies the game manager.
 */
using System.Collections;
using UnityEngine;

public class StoogeSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(StoogeSortAlgorithm(values, cubes, 0, values.Length - 1, cubes.Length));
    }

    // ========== Stooge sort ==========
    private IEnumerator StoogeSortAlgorithm(int[] values, GameObject[] cubes, int l, int h, int n)
    {
        // The length check repeats on every recursive call.
        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }
        
        // Change color before comparison
        if (values[l] > values[h])
        {
            Cube leftCube = cubes[l].GetComponent<Cube>();
            Cube rightCube = cubes[h].GetComponent<Cube>();
            if (leftCube != null)
            {
                leftCube.SetSphereColor(Color.red);
            }
            if (rightCube != null)
            {
                rightCube.SetSphereColor(Color.blue);
            }
            
            // The counter and pause happen only when the ends are swapped, so in-order end pairs
            // are not counted.
            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);
            
            // Swap elements
            (values[l], values[h]) = (values[h], values[l]);
            yield return Swap(cubes[l], cubes[h]);
            (cubes[l], cubes[h]) = (cubes[h], cubes[l]);
            
            // Reset color
            if (leftCube != null)
            {
                leftCube.ResetSphereColor();
            }
            if (rightCube != null)
            {
                rightCube.ResetSphereColor();
            }
        }

        // Divide the array if there are more than 2 elements
        if (h - l + 1 > 2)
        {
            // t is a third of the range, rounded down. For five elements at 0 to 4, t is 1 and the
            // three calls cover 0 to 3, 1 to 4 and 0 to 3.
            int t = (h - l + 1) / 3;

            // Sort first 2/3 elements
            yield return StartCoroutine(StoogeSortAlgorithm(values, cubes, l, h - t, n));

            // Sort last 2/3 elements
            yield return StartCoroutine(StoogeSortAlgorithm(values, cubes, l + t, h, n));

            // Recursively sort the first 2/3 elements
            yield return StartCoroutine(StoogeSortAlgorithm(values, cubes, l, h - t, n));
        }

        // Update game manager if initial call
        if (l == 0 && h == n - 1) gameManager.UpdateDemoManager();
    }
}
