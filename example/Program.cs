using System;
using System.Linq;
using TMPro;
using UnityEngine;

// Does the engine's part: builds a scene, plays it and prints what the screen shows.
//   example [count] [sort names...]   the sorting demo (default 10 cubes, all ten sorts)
//   example dropdown A B              the dropdown sample, its button clicked
if (args.Length > 0 && args[0] == "dropdown")
{
    DropdownSample sample = Scene.Dropdown(int.Parse(args[1]), int.Parse(args[2]), out TextMeshProUGUI text);
    sample.OnButtonClick();
    Console.WriteLine(text.text);
    return;
}

int count = args.Length > 0 ? int.Parse(args[0]) : 10;
string[] sortNames = args.Length > 1 ? args[1..] : Scene.SortNames;
GameManager gameManager = Scene.Sorting(count, sortNames);
PlayerLoop.Run();

Sort shown = gameManager.sorts[0];
Console.WriteLine(shown.algorithmDisplay.text);
Console.WriteLine(shown.stepDisplay.text);
var row = (gameManager.spawner.cubes ?? new GameObject[0]).OrderBy(cube => cube.transform.position.x);
Console.WriteLine("Cubes: " + string.Join(" ", row.Select(cube => cube.GetComponentInChildren<TextMeshPro>().text)));
