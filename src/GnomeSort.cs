/*
 * Sorts an int array in place by gnome sort and swaps the scene cubes to match. A single index
 * moves right while neighbors are in order, and steps left after swapping an out-of-order pair.
 * This carries a small value back until it meets one that is not larger. Each comparison colors
 * the left cube red and the right cube blue, ticks the step counter and waits 0.1 seconds, and the
 * game manager is notified once the index passes the end.
 */
using System.Collections;
using UnityEngine;

public class GnomeSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(GnomeSortAlgorithm(values, cubes));
    }

    // ========== Gnome sort ==========
    private IEnumerator GnomeSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        int index = 1;  // Start from the second element
        // With fewer than two values the loop body never runs and the manager is notified at once.
        int n = values.Length;

        // Index should be greater than 0
        while (index < n)
        {
            // Stepping back from index 1 reaches 0, which has no left neighbor, so the index is
            // reset to 1. For 2,1: the pair is swapped to 1,2, the index drops to 0 and is reset
            // to 1, then 1 <= 2 moves it to 2 and the loop ends.
            if (index == 0)
            {
                index = 1;
            }

            // Change color before comparison
            Cube leftCube = cubes[index - 1].GetComponent<Cube>();
            Cube currentCube = cubes[index].GetComponent<Cube>();
            if (leftCube != null)
            {
                leftCube.SetSphereColor(Color.red);
            }
            if (currentCube != null)
            {
                currentCube.SetSphereColor(Color.blue);
            }

            UpdateDisplay();
            yield return new WaitForSeconds(0.1f);

            // If the current element is in the correct position, move to the next
            if (values[index - 1] <= values[index])
            {
                // Reset color
                if (leftCube != null)
                {
                    leftCube.ResetSphereColor();
                }
                if (currentCube != null)
                {
                    currentCube.ResetSphereColor();
                }
                // Equal neighbors count as in order, so they are never swapped and keep their
                // relative order.
                index = index + 1;
            }
            else
            {
                // If the current element is out of order, swap it with the previous one
                int temp = values[index];
                values[index] = values[index - 1];
                values[index - 1] = temp;

                UpdateDisplay();
                yield return Swap(cubes[index - 1], cubes[index]);
                GameObject tempCube = cubes[index];
                cubes[index] = cubes[index - 1];
                cubes[index - 1] = tempCube;

                // Reset color
                if (leftCube != null)
                {
                    // leftCube and currentCube were fetched before the swap and still refer to the
                    // same two cubes, so both are reset even though they traded slots.
                    leftCube.ResetSphereColor();
                }
                if (currentCube != null)
                {
                    currentCube.ResetSphereColor();
                }
                // Stepping back compares the moved value with its new left neighbor.
                index = index - 1;
            }

        }
        gameManager.UpdateDemoManager();
    }

}
