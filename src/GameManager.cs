using UnityEngine;

/// <summary>
/// Runs the demo: plays each sort in turn on a freshly shuffled row of cubes. After the last sort
/// the demo ends and its row stays.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Spawner spawner;
    public Sort[] sorts;
    public int count = 10;

    private int current;

    void Start()
    {
        Play();
    }

    // Called by the sort that has just finished
    public void UpdateDemoManager()
    {
        if (current + 1 >= sorts.Length)
        {
            return;
        }

        foreach (GameObject cube in spawner.cubes)
        {
            Destroy(cube);
        }
        current++;
        Play();
    }

    private void Play()
    {
        spawner.Spawn(count, Shuffled(count));
        sorts[current].Run(spawner.values, spawner.cubes);
    }

    // The values 1..count in a random order
    private static int[] Shuffled(int count)
    {
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = i + 1;
        }
        for (int i = count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            (values[i], values[j]) = (values[j], values[i]);
        }
        return values;
    }
}
