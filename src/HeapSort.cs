/*
 * Sorts an int array ascending by heap sort and swaps the scene cubes in step with the values. The
 * main coroutine first builds a max-heap by sifting down every parent, from the last one to the
 * root. It then repeatedly swaps the root, the largest remaining value, into the last slot of the
 * shrinking heap and sifts the new root down. Heapify compares a node with each child in turn,
 * swaps it with the larger child if needed, and recurses into that child. Every nested call is
 * started and then yielded, so steps run strictly one after another.
 */
using System.Collections;
using UnityEngine;

public class HeapSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(HeapSortAlgorithm(values, cubes));
    }

    // ========== Heap sort ==========
    private IEnumerator HeapSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        int n = values.Length;

        // Build max-heap (rearrange array)
        for (int i = n / 2 - 1; i >= 0; i--)
        {
            // The build loop starts at n / 2 - 1, the last index with a child. For n = 5 it visits
            // slot 1 and then slot 0, because slots 2 to 4 are leaves.
            yield return StartCoroutine(Heapify(values, cubes, n, i));
        }

        // One by one extract elements from max-heap
        for (int i = n - 1; i > 0; i--)
        {
            // Change color - swap first element in heap with last element in heap
            Cube rootCube = cubes[0].GetComponent<Cube>();
            Cube endCube = cubes[i].GetComponent<Cube>();
            if (rootCube != null)
            {
                rootCube.SetSphereColor(Color.red);
            }
            if (endCube != null)
            {
                endCube.SetSphereColor(Color.blue);
            }

            // This tick counts the root-to-end swap, not a comparison.
            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);

            // Move current root to the end
            int temp = values[0];
            values[0] = values[i];
            values[i] = temp;
            // The values are swapped before the animation and the cubes after it, so both arrays
            // agree before Heapify reads them.
            yield return Swap(cubes[0], cubes[i]);
            GameObject tempCube = cubes[0];
            cubes[0] = cubes[i];
            cubes[i] = tempCube;

            // Reset color
            if (rootCube != null)
            {
                rootCube.ResetSphereColor();
            }
            if (endCube != null)
            {
                endCube.ResetSphereColor();
            }
            // Slot i now holds its final value. The Heapify call below gets heap size i, so the
            // sorted tail is never revisited.
            UpdateDisplay();

            // Call max heapify on the reduced heap
            yield return StartCoroutine(Heapify(values, cubes, i, 0));
        }
        gameManager.UpdateDemoManager();
    }

    // ========== Heapify ==========
    private IEnumerator Heapify(int[] values, GameObject[] cubes, int heapSize, int rootIndex)
    {
        // Indices at or beyond heapSize belong to the sorted tail and are treated as absent
        // children.
        int largest = rootIndex; // Initialize largest as root
        int left = 2 * rootIndex + 1; // Left child
        int right = 2 * rootIndex + 2; // Right child

        // If left child is larger than root
        if (left < heapSize)
        {
            // Change color before comparison
            Cube leftCube = cubes[left].GetComponent<Cube>();
            // largest still equals rootIndex here, so this is the parent cube.
            Cube parentCube = cubes[largest].GetComponent<Cube>();
            if (leftCube != null)
            {
                leftCube.SetSphereColor(Color.blue);
            }
            if (parentCube != null)
            {
                parentCube.SetSphereColor(Color.red);
            }

            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);

            if (values[left] > values[largest])
            {
                largest = left;
            }

            // Reset color
            if (leftCube != null)
            {
                leftCube.ResetSphereColor();
            }
            if (parentCube != null)
            {
                parentCube.ResetSphereColor();
            }
        }

        // If right child is larger than largest so far
        if (right < heapSize)
        {
            // Change color before comparison
            Cube rightCube = cubes[right].GetComponent<Cube>();
            // largest may already be the left child, so the right child is compared against
            // whichever value has won so far, and the red cube marks that winner.
            Cube largestCube = cubes[largest].GetComponent<Cube>();
            if (rightCube != null)
            {
                rightCube.SetSphereColor(Color.blue);
            }
            if (largestCube != null)
            {
                largestCube.SetSphereColor(Color.red);
            }

            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);

            // Strict > keeps the parent on ties, which ends the sift-down without a swap.
            if (values[right] > values[largest])
            {
                largest = right;
            }

            // Reset color
            if (rightCube != null)
            {
                rightCube.ResetSphereColor();
            }
            if (largestCube != null)
            {
                largestCube.ResetSphereColor();
            }
        }

        // If largest is not root
        if (largest != rootIndex)
        {
            // Change color - swap element with the larger element
            Cube rootCube = cubes[rootIndex].GetComponent<Cube>();
            Cube largestCube = cubes[largest].GetComponent<Cube>();
            if (rootCube != null)
            {
                rootCube.SetSphereColor(Color.red);
            }
            if (largestCube != null)
            {
                largestCube.SetSphereColor(Color.blue);
            }

            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);

            // Swap and recursively heapify the affected subtree
            int temp = values[rootIndex];
            values[rootIndex] = values[largest];
            values[largest] = temp;
            yield return Swap(cubes[rootIndex], cubes[largest]);
            // The cubes array must be swapped before the recursive call, because that call reads
            // cubes[largest] to color the subtree root.
            GameObject tempCube = cubes[rootIndex];
            cubes[rootIndex] = cubes[largest];
            cubes[largest] = tempCube;

            // Reset color
            if (rootCube != null)
            {
                rootCube.ResetSphereColor();
            }
            if (largestCube != null)
            {
                largestCube.ResetSphereColor();
            }
            UpdateDisplay();

            // The old root value now sits at largest and may be smaller than its new children.
            // Sifting continues there until a node is no smaller than its children or has none.
            yield return StartCoroutine(Heapify(values, cubes, heapSize, largest));
        }
    }
}
