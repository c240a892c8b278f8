/*
 * Sorts an int array in place by recursive quicksort with the last element as pivot, swapping the
 * scene cubes together with the values. Run starts the top-level call on the whole range. Each
 * call partitions its range and receives the pivot's final index through a callback, since a
 * coroutine cannot return a value. It then sorts the left and right sides as nested coroutines,
 * waiting on each in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuickSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(QuickSortAlgorithm(values, cubes, 0, values.Length-1));
    }

    // ========== Quick sort ==========
    private IEnumerator QuickSortAlgorithm(int[] values, GameObject[] cubes, int low, int high)
    {
        if (low < high)
        {
            // The callback overwrites this before the recursive calls read it.
            int pivotIndex = 0;

            // partition the array and set the pivot index
            yield return StartCoroutine(Partition(values, cubes, low, high, pivot => pivotIndex = pivot));

            yield return StartCoroutine(QuickSortAlgorithm(values, cubes, low, pivotIndex - 1));
            yield return StartCoroutine(QuickSortAlgorithm(values, cubes, pivotIndex + 1, high));
        }
        
        // If last iteration, update gamemanager. Ranges of zero or one element have nothing to
        // sort, so a whole array that small is done at once.
        if (low == 0 && high == values.Length -1) gameManager.UpdateDemoManager();
    }
    
    // ========== Partition ==========
    private IEnumerator Partition(int[] values, GameObject[] cubes, int low, int high, System.Action<int> onPartitioned)
    {
        int pivot = values[high];
        // pivotCube stays red during the scan and follows the pivot into its final slot.
        Cube pivotCube = cubes[high].GetComponent<Cube>();
        if (pivotCube != null)
        {
            pivotCube.SetSphereColor(Color.red);
        }

        // i marks the end of the section holding values smaller than the pivot. It starts one
        // before low because that section begins empty.
        int i = low - 1;

        for (int j = low; j < high; j++)
        {
            Cube jCube = cubes[j].GetComponent<Cube>();
            if (jCube != null)
            {
                jCube.SetSphereColor(Color.blue);
            }
            UpdateDisplay();

            yield return new WaitForSeconds(0.1f);

            // Only strictly smaller values move left, so values equal to the pivot end up on its
            // right.
            if (values[j] < pivot)
            {
                i++;
                
                int temp = values[i];
                values[i] = values[j];
                values[j] = temp;
                yield return StartCoroutine(Swap(cubes[i], cubes[j]));
                
                // Update the cubes array to reflect the move
                GameObject tempCube = cubes[i];
                cubes[i] = cubes[j];
                cubes[j] = tempCube;
                
                UpdateDisplay();
            }

            if (jCube != null)
            {
                jCube.ResetSphereColor();
            }
        }

        // For 3,1,2 the pivot is 2. Only 1 is smaller and moves to slot 0, giving 1,3,2; the pivot
        // then swaps into slot 1, giving 1,2,3, and the callback receives 1.
        int pivotPos = i + 1;

        int pivotTemp = values[pivotPos];
        values[pivotPos] = values[high];
        values[high] = pivotTemp;

        yield return StartCoroutine(Swap(cubes[pivotPos], cubes[high]));

        GameObject tempCube2 = cubes[pivotPos];
        cubes[pivotPos] = cubes[high];
        cubes[high] = tempCube2;

        if (pivotCube != null)
        {
            pivotCube.ResetSphereColor();
        }

        onPartitioned(pivotPos);
    }
}
