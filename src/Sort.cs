/*
 * Base MonoBehaviour shared by the sort visualizers. It holds the algorithm name and a step
 * counter shown in two text fields, checks both cubes and runs their swap animation through the
 * swapper, and logs the input values.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Sort : MonoBehaviour
{
    [SerializeField] public Swapper swapper;

    [SerializeField] public TextMeshProUGUI algorithmDisplay;
    [SerializeField] public TextMeshProUGUI stepDisplay;

    public string algorithmName;
    public int steps;

    // API to be used by other scripts
    public virtual void Run(int[] values, GameObject[] cubes)
    {
    }

    public virtual void DisplayAlgorithm()
    {
        algorithmDisplay.text = algorithmName;
    }

    public void UpdateDisplay()
    {
        // Subclasses call this once per comparison and, in places, before a swap, so the count
        // also includes some swaps.
        steps++;
        stepDisplay.text = "\nComparison: " + steps.ToString();
    }
    
    /// <summary>
    /// Subclass coroutines yield this directly, so they wait until SwapPositions finishes before
    /// updating their cube arrays. A null cube throws instead of animating.
    /// </summary>
    public IEnumerator Swap(GameObject objectA, GameObject objectB)
    {
        if (objectA != null && objectB != null)
        {
            yield return StartCoroutine(swapper.SwapPositions(objectA, objectB, 1.5f));
        }
        else
        {
            throw new System.Exception("Input object is null");
        }
    }

    public void PrintValues(int[] values)
    {
        if (values != null)
        {
            Debug.Log(algorithmName + " " + string.Join(" ", values));
        }
        else
        {
            throw new System.Exception("Input array is null");
        }
    }
}
