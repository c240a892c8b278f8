using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in is one world, so the tests take turns in it
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SortingTests
{
    [Theory]
    [InlineData("SelectionSort")]
    [InlineData("InsertionSort")]
    [InlineData("QuickSort")]
    [InlineData("HeapSort")]
    [InlineData("ShellSort")]
    [InlineData("GnomeSort")]
    [InlineData("OddEvenSort")]
    [InlineData("CycleSort")]
    [InlineData("StoogeSort")]
    [InlineData("WeaveSort")]
    public void EachSortSortsTheRowAndPutsTheColoursBack(string sortName)
    {
        // With a single sort the demo ends after it, because UpdateDemoManager returns at once
        // when current + 1 >= 1, so the sorted row stays in place for the checks.
        GameManager gameManager = Scene.Sorting(8, sortName);
        PlayerLoop.Run();

        Spawner spawner = gameManager.spawner;
        string[] sorted = Enumerable.Range(1, 8).Select(v => v.ToString()).ToArray();
        Assert.Equal(Enumerable.Range(1, 8), spawner.values);
        // The labels are read left to right by x, so the row on screen must read 1 to 8, not only
        // the values array.
        Assert.Equal(sorted, spawner.cubes.OrderBy(cube => cube.transform.position.x).Select(Label));
        // White is the material's default colour, so every highlight must have been reset by the
        // end.
        Assert.All(spawner.cubes, cube => Assert.Equal(Color.white, SphereColor(cube)));
        Assert.Equal(sortName, gameManager.sorts[0].algorithmDisplay.text);
        // The step count is whatever follows the first ": " in the text; for example "x: 12" gives
        // 12, which must be above zero.
        Assert.True(int.Parse(gameManager.sorts[0].stepDisplay.text.Split(": ")[1]) > 0);
    }

    [Fact]
    public void TheDemoPlaysEachSortOnAFreshRow()
    {
        GameManager gameManager = Scene.Sorting(5, "GnomeSort", "QuickSort");
        // One frame runs GameManager.Start, so the spawner then holds the first sort's row.
        PlayerLoop.Frame();
        GameObject[] firstRow = gameManager.spawner.cubes;
        PlayerLoop.Run();

        // UpdateDemoManager destroyed the first row before the second sort, and destroyed objects
        // compare equal to null.
        Assert.All(firstRow, cube => Assert.True(cube == null));
        Assert.All(gameManager.sorts, sort => Assert.True(sort.steps > 0));
        // Both sorts write to the same algorithm display, so it shows the sort played last.
        Assert.Equal("QuickSort", gameManager.sorts[1].algorithmDisplay.text);
        Assert.Equal(Enumerable.Range(1, 5), gameManager.spawner.values);
        Assert.All(gameManager.spawner.cubes, cube => Assert.True(cube != null));

        // A quick sort of one value is done at once and hands on to the next sort
        gameManager = Scene.Sorting(3, "QuickSort", "GnomeSort");
        // Destroying the manager's object before any frame keeps its Start from running, since
        // Frame skips destroyed behaviours; the test then chooses the first sort's input itself,
        // while UpdateDemoManager can still be called as a plain method.
        UnityEngine.Object.Destroy(gameManager.gameObject);
        gameManager.spawner.Spawn(3, new[] { 3, 1, 2 });
        gameManager.sorts[0].Run(new[] { 1 }, new[] { gameManager.spawner.cubes[0] });
        PlayerLoop.Run();
        Assert.Equal("GnomeSort", gameManager.sorts[1].algorithmDisplay.text);
    }

    [Fact]
    public void AComparisonShowsItsTwoCubesRedAndBlue()
    {
        GameManager gameManager = Scene.Sorting(4, "SelectionSort");
        // Frames are played one at a time until the first step has been counted, so the colours
        // below are those of the first comparison.
        while (gameManager.sorts[0].steps == 0)
        {
            PlayerLoop.Frame();
        }

        Assert.Equal(new[] { Color.red, Color.blue, Color.white, Color.white }, gameManager.spawner.cubes.Select(SphereColor));
        PlayerLoop.Run();

        // A smaller value found stays red as the next candidate
        gameManager = Scene.Sorting(4, "SelectionSort");
        UnityEngine.Object.Destroy(gameManager.gameObject);
        gameManager.spawner.Spawn(4, new[] { 4, 3, 2, 1 });
        gameManager.sorts[0].Run(gameManager.spawner.values, gameManager.spawner.cubes);
        while (gameManager.sorts[0].steps < 2)
        {
            PlayerLoop.Frame();
        }

        // Traced for 4 3 2 1: first index 0 (4) is red and index 1 (3) blue; 3 is smaller, so
        // index 1 turns red and index 2 blue, and index 0 goes back to white.
        Assert.Equal(new[] { Color.white, Color.red, Color.blue, Color.white }, gameManager.spawner.cubes.Select(SphereColor));
        PlayerLoop.Run();
    }

    [Fact]
    public void TooFewCubesPlayNoSort()
    {
        GameManager gameManager = null;
        string log = Logged(() =>
        {
            // The sorts' own output goes to the log too, so the last check shows that none of them
            // printed anything naming a sort.
            gameManager = Scene.Sorting(2, Scene.SortNames);
            PlayerLoop.Run();
        });

        Assert.Contains("Lengths do not match", log);
        Assert.All(gameManager.sorts, sort => Assert.Equal(0, sort.steps));
        Assert.DoesNotContain("Sort", log);
    }

    [Fact]
    public void TheSpawnerLaysOutFlipsMovesAndScalesTheRow()
    {
        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.cube = Scene.CubePrefab();
        spawner.cubeParent = new GameObject("Cubes").transform;

        spawner.Spawn(4, new[] { 3, 1, 4, 2 });
        Assert.Equal(new[] { "3", "1", "4", "2" }, spawner.cubes.Select(Label));
        // Cubes keep the given order and are placed one unit apart from x = 0.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector3(i, 0, 0)), spawner.cubes.Select(cube => cube.transform.position));

        spawner.flip = true;
        spawner.Spawn(4, new[] { 3, 1, 4, 2 });
        Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector3(-i, 0, 0)), spawner.cubes.Select(cube => cube.transform.position));

        spawner.Offset(new Vector3(0, 1, 0));
        spawner.Scale(new Vector3(2, 2, 2));
        // Traced for the cube at x = -3: it ends at x = -6 while y is 1, as the expected row
        // shows.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector3(-2 * i, 1, 0)), spawner.cubes.Select(cube => cube.transform.position));

        Exception mismatch = Assert.Throws<Exception>(() => spawner.Spawn(3, new[] { 1, 2 }));
        Assert.Equal("Lengths do not match", mismatch.Message);
    }

    [Fact]
    public void TheSwapperTurnsTwoObjectsRoundTheirCentre()
    {
        Swapper swapper = new GameObject("Swapper").AddComponent<Swapper>();
        swapper.swapDuration = 1f;
        GameObject a = new GameObject("A");
        GameObject b = new GameObject("B");
        b.transform.position = new Vector3(2, 0, 0);

        swapper.StartSwap(a, b);
        // 0.5 / 0.02 gives 25 frames, half of the one-second swap; both objects must then have
        // swung more than 0.9 off the x axis in z.
        for (int frame = 0; frame < 0.5f / Time.deltaTime; frame++)
        {
            PlayerLoop.Frame();
        }
        Assert.True(Math.Abs(a.transform.position.z) > 0.9f && Math.Abs(b.transform.position.z) > 0.9f);

        PlayerLoop.Run();
        Assert.Equal(new Vector3(2, 0, 0), a.transform.position);
        Assert.Equal(Vector3.zero, b.transform.position);
    }

    [Fact]
    public void SortsRefuseBadInput()
    {
        GameManager gameManager = Scene.Sorting(3, Scene.SortNames);
        UnityEngine.Object.Destroy(gameManager.gameObject);

        // QuickSort alone does not check the lengths
        string log = Logged(() =>
        {
            foreach (Sort sort in gameManager.sorts.Where(sort => !(sort is QuickSort)))
            {
                sort.Run(new int[3], new GameObject[2]);
            }
        });
        // Each of the other nine sorts must log the message once, so the count is 9.
        Assert.Equal(9, Regex.Matches(log, "Exception: Input lengths not equal").Count);

        Sort first = gameManager.sorts[0];
        // The call and its first MoveNext sit together in the lambda, so the exception is caught
        // whichever of them throws.
        Exception nullObject = Assert.Throws<Exception>(() => first.Swap(null, new GameObject("Cube")).MoveNext());
        Assert.Equal("Input object is null", nullObject.Message);
        Exception nullArray = Assert.Throws<Exception>(() => first.PrintValues(null));
        Assert.Equal("Input array is null", nullArray.Message);
    }

    [Fact]
    public void TheDropdownSampleShowsTheSelectionOrAnError()
    {
        Scene.Dropdown(1, 2, out TextMeshProUGUI text).OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);

        // A value of -1 in the dropdown with a placeholder must give the error text instead of the
        // selection.
        Scene.Dropdown(1, -1, out text).OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    private static string Label(GameObject cube) => cube.GetComponentInChildren<TextMeshPro>().text;

    /// <summary>
    /// The Renderer sits on the sphere child, and its material belongs to that renderer alone.
    /// </summary>
    private static Color SphereColor(GameObject cube) => cube.GetComponentInChildren<Renderer>().material.color;

    /// <summary>
    /// The finally block puts the console writer back even when the action throws, so later output
    /// is not lost in the capture.
    /// </summary>
    private static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
