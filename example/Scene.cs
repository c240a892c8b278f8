using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the scenes as the Unity scenes would hold them, setting fields the way the engine's
/// scene loading sets them.
/// </summary>
public static class Scene
{
    public static readonly string[] SortNames =
    {
        "SelectionSort", "InsertionSort", "QuickSort", "HeapSort", "ShellSort",
        "GnomeSort", "OddEvenSort", "CycleSort", "StoogeSort", "WeaveSort",
    };

    // The demo: a GameManager wired to a Spawner, a Swapper, the two texts and the sorts
    public static GameManager Sorting(int count, params string[] sortNames)
    {
        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.cube = CubePrefab();
        spawner.cubeParent = new GameObject("Cubes").transform;

        Swapper swapper = new GameObject("Swapper").AddComponent<Swapper>();
        TextMeshProUGUI algorithmDisplay = new GameObject("Algorithm").AddComponent<TextMeshProUGUI>();
        TextMeshProUGUI stepDisplay = new GameObject("Steps").AddComponent<TextMeshProUGUI>();

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.spawner = spawner;
        gameManager.count = count;
        gameManager.sorts = new Sort[sortNames.Length];

        GameObject sorts = new GameObject("Sorts");
        for (int i = 0; i < sortNames.Length; i++)
        {
            Sort sort = (Sort)sorts.AddComponent(typeof(Sort).Assembly.GetType(sortNames[i], true));
            sort.algorithmName = sortNames[i];
            sort.swapper = swapper;
            sort.algorithmDisplay = algorithmDisplay;
            sort.stepDisplay = stepDisplay;
            Set(sort, "gameManager", gameManager);
            gameManager.sorts[i] = sort;
        }
        return gameManager;
    }

    // A cube with Cube on its root, a label and a sphere child
    public static GameObject CubePrefab()
    {
        GameObject cube = new GameObject("Cube");
        Cube component = cube.AddComponent<Cube>();
        GameObject label = new GameObject("Label");
        label.transform.SetParent(cube.transform);
        GameObject sphere = new GameObject("Sphere");
        sphere.transform.SetParent(cube.transform);
        Set(component, "label", label.AddComponent<TextMeshPro>());
        Set(component, "sphere", sphere.AddComponent<Renderer>());
        return cube;
    }

    // The dropdown sample: a text and two dropdowns set to the given values
    public static DropdownSample Dropdown(int withoutPlaceholder, int withPlaceholder, out TextMeshProUGUI text)
    {
        GameObject canvas = new GameObject("Canvas");
        DropdownSample sample = canvas.AddComponent<DropdownSample>();
        text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        TMP_Dropdown without = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        TMP_Dropdown with = new GameObject("Dropdown with placeholder").AddComponent<TMP_Dropdown>();
        without.value = withoutPlaceholder;
        with.value = withPlaceholder;
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", without);
        Set(sample, "dropdownWithPlaceholder", with);
        return sample;
    }

    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
