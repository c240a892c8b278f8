/*
 * Sorts an int array in place by cycle sort and moves the scene cubes so their order follows each
 * write. For each start slot, the coroutine counts how many later values are smaller than the held
 * item to find where that item belongs. It writes the item there, picks up the displaced value,
 * and repeats until the cycle returns to the start slot. Each comparison colors the start-slot
 * cube red and the compared cube blue, ticks the step counter and pauses 0.1 seconds. Each write
 * is mirrored by a Swap animation and a swap in the cubes array, and the game manager is notified
 * at the end.
 */
using System.Collections;
using UnityEngine;

public class CycleSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(CycleSortAlgorithm(values, cubes));
    }

    // ========== Cycle sort ==========
    private IEnumerator CycleSortAlgorithm(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        // The check runs only after PrintValues has logged the input, and it throws inside the
        // coroutine before any cube is recolored or moved.
        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        int n = values.Length;
        int i = 0;

        while (i < n - 1)
        {
            // item is the value carried around the cycle. values[i] is not rewritten until the
            // cycle closes back at i, while cubes[i] holds the cube for item throughout, which is
            // why cubes[i] is colored red.
            int item = values[i];
            int pos = i;
            int x = i + 1;

            // Compare the current item with the remaining items
            while (x < n)
            {
                Cube targetCube = cubes[i].GetComponent<Cube>();
                Cube sourceCube = cubes[x].GetComponent<Cube>();
                if (targetCube != null)
                {
                    targetCube.SetSphereColor(Color.red);
                }
                if (sourceCube != null)
                {
                    sourceCube.SetSphereColor(Color.blue);
                }

                UpdateDisplay();
                yield return new WaitForSeconds(0.1f);
                // Only strictly smaller values are counted, so pos ends as i plus that count. For
                // 3,1,2 with i = 0, both 1 and 2 are smaller and pos becomes 2.
                if (values[x] < item)
                {
                    pos = pos + 1;
                }

                // Reset color
                if (targetCube != null)
                {
                    targetCube.ResetSphereColor();
                }
                if (sourceCube != null)
                {
                    sourceCube.ResetSphereColor();
                }
                targetCube = null;
                sourceCube = null;

                x = x + 1;
            }

            // If the item is already at the correct position
            if (pos == i)
            {
                i = i + 1;
                continue;
            }

            // Skip over duplicates of the item
            while (item == values[pos])
            {
                // Equal values already counted in place would be overwritten, so the item goes
                // just past the run of its duplicates.
                pos = pos + 1;
            }

            // Swap the current item with the item at the correct position
            if (item != values[pos])
            {
                // item takes the displaced value, which is the next one to place. In the 3,1,2
                // example, slot 2 receives 3 and item becomes 2.
                int temp = values[pos];
                values[pos] = item;
                item = temp;
                UpdateDisplay();
                yield return Swap(cubes[i], cubes[pos]);

                GameObject tempCube = cubes[pos];
                cubes[pos] = cubes[i];
                cubes[i] = tempCube;

                // Continue rotating the cycle until we reach the original position
                while (pos != i)
                {
                    // Each round recounts from i because the held value has changed. Continuing
                    // the example, 2 finds one smaller value and goes to slot 1, then 1 finds none
                    // and lands back at slot 0, leaving 1,2,3.
                    pos = i;

                    for (int j = i + 1; j < n; j++)
                    {
                        Cube targetCube = cubes[i].GetComponent<Cube>();
                        Cube sourceCube = cubes[j].GetComponent<Cube>();
                        if (targetCube != null)
                        {
                            targetCube.SetSphereColor(Color.red);
                        }
                        if (sourceCube != null)
                        {
                            sourceCube.SetSphereColor(Color.blue);
                        }

                        UpdateDisplay();
                        yield return new WaitForSeconds(0.1f);

                        if (values[j] < item)
                        {
                            pos = pos + 1;
                        }

                        // reset color
                        if (targetCube != null)
                        {
                            targetCube.ResetSphereColor();
                        }
                        if (sourceCube != null)
                        {
                            sourceCube.ResetSphereColor();
                        }

                        targetCube = null;
                        sourceCube = null;
                    }

                    // Skip over duplicates of the item
                    while (item == values[pos])
                    {
                        pos = pos + 1;
                    }

                    // Place the item at its new correct position
                    if (item != values[pos])
                    {
                        int tempValue = values[pos];
                        values[pos] = item;
                        item = tempValue;

                        UpdateDisplay();
                        // The cubes array is swapped after the animation so cubes[pos] holds the
                        // cube for the value just written and cubes[i] holds the cube for the new
                        // item.
                        yield return Swap(cubes[i], cubes[pos]);
                        GameObject tempCube_1 = cubes[pos];
                        cubes[pos] = cubes[i];
                        cubes[i] = tempCube_1;
                    }
                }
            }

            i = i + 1; // Move to the next element
        }

        gameManager.UpdateDemoManager();
    }
}
