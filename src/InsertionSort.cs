/*
 * Sorts an int array in place by insertion sort and moves the scene cubes to match. For each index
 * from 1, the held key is compared leftward and each larger value is shifted right one slot; the
 * key is written into the gap at the end. Every shift also swaps the key cube one place left, so
 * the cubes are already in final order when the key value is written.
 */
using System.Collections;
using UnityEngine;

public class InsertionSort : Sort
{

    public GameManager gameManager;

    // ========== Run ==========
    public override void Run(int[] values, GameObject[] cubes)
    {
        DisplayAlgorithm();
        StartCoroutine(Insertion(values, cubes));
    }

    // ========== Insertion sort ==========
    private IEnumerator Insertion(int[] values, GameObject[] cubes)
    {
        PrintValues(values);

        if (values.Length != cubes.Length)
        {
            throw new System.Exception("Input lengths not equal");
        }

        // For 3,1: the key 1 sees 3 > 1, so 3 is copied to slot 1, j drops to -1, and 1 is written
        // to slot 0.
        for (int i = 1; i < values.Length; i++)
        {
            // Take current element
            int key = values[i];
            int j = i - 1;

            // keyCube is fetched once, so its red marker follows the key cube as it is swapped
            // leftward.
            Cube keyCube = cubes[i].GetComponent<Cube>();
            if (keyCube != null)
            {
                keyCube.SetSphereColor(Color.red);
            }

            // Shift elements greater than value
            while (j >= 0)
            {
                Cube jCube = cubes[j].GetComponent<Cube>();
                if (jCube != null)
                {
                    jCube.SetSphereColor(Color.blue);
                }

                UpdateDisplay();

                // Wait 0.1 seconds before comparing
                yield return new WaitForSeconds(0.1f);

                // Strict > stops at an equal value, so equal keys keep their order.
                if (values[j] > key)
                {
                    // The first shift overwrites values[i], which is why the key was copied to a
                    // local.
                    values[j + 1] = values[j];

                    // Call Swap to move the cube
                    UpdateDisplay();
                    yield return Swap(cubes[j], cubes[j + 1]);

                    // Update the cubes array to reflect the move
                    GameObject temp = cubes[j];
                    // After this swap cubes[j] holds the key cube, so the next shift moves it one
                    // slot further left.
                    cubes[j] = cubes[j + 1];
                    cubes[j + 1] = temp;

                    // Reset color
                    if (jCube != null)
                    {
                        jCube.ResetSphereColor();
                    }

                    j--;
                } else
                {
                    yield return new WaitForSeconds(0.1f);
                    if (jCube != null)
                    {
                        jCube.ResetSphereColor();
                    }
                    break; 
                }
            }

            // Insert the key at the correct position
            values[j + 1] = key;

            // Reset color
            if (keyCube != null)
            {
                keyCube.ResetSphereColor();
            }
        }
        gameManager.UpdateDemoManager();
    }
}
