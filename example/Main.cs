// The host's part: lays out the scene the editor would hold, runs its frames and turns typed commands into clicks and text.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument, the CSV is read from src/Assets/RequiredItems.csv relative to the
        // working directory.
        GameObject canvas = Load(File.ReadAllText(args.Length > 0 ? args[0] : "src/Assets/RequiredItems.csv"));
        TextManager manager = canvas.GetComponentInChildren<TextManager>();
        // The prefab's Label is not printed, because the prefab is never parented to the canvas.
        foreach (Text label in manager.parentQuestScroller.GetComponentsInChildren<Text>())
        {
            Console.WriteLine(label.text);
        }
        Console.WriteLine(manager.right2.text);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(canvas, line));
        }
    }

    // Builds the scene on the CSV's text and runs its first frame.
    public static GameObject Load(string csv)
    {
        GameObject canvas = new GameObject("Canvas");
        // Children are added in this order, so at each stage of RunFrame, ImportExcel's methods
        // run before TextManager's.
        ImportExcel import = Child<ImportExcel>(canvas, "ImportExcel");
        import.ExcelFile = new TextAsset { text = csv };
        TextManager manager = Child<TextManager>(canvas, "TextManager");
        manager.RItems = import;
        manager.search = "";
        manager.right2 = Child<TextMeshProUGUI>(canvas, "List");
        manager.searchBar = Child<TMP_InputField>(canvas, "SearchBar");
        manager.parentQuestScroller = Child<RectTransform>(canvas, "QuestScroller").gameObject;
        // The prefab stays outside the canvas, so RunFrame never calls its components; only copies
        // placed under the canvas are run.
        manager.questTogglePrefab = new GameObject("QuestToggle");
        manager.questTogglePrefab.AddComponent<Toggle>();
        manager.questTogglePrefab.AddComponent<QuestManager>();
        Child<Text>(manager.questTogglePrefab, "Label");
        // RunFrame repeats Awake and Start until no behaviour is left unstarted, so objects
        // created during Start also start within this call.
        canvas.RunFrame();
        return canvas;
    }

    // Carries out one typed command, runs a frame and returns what the screen shows.
    public static string Command(GameObject canvas, string line)
    {
        TextManager manager = canvas.GetComponentInChildren<TextManager>();
        // Splitting at the first space only keeps the rest whole. "Search bOLT x" gives the
        // command Search and the text "bOLT x". An empty line gives the command "" and goes to the
        // default case.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string shown = null;
        switch (words[0])
        {
            case "Search":
                manager.searchBar.text = rest;
                manager.FilterList("Search");
                break;
            case "Copy":
                manager.ToClippy();
                shown = GUIUtility.systemCopyBuffer;
                break;
            case "Quest":
                // Find checks only the scroller's direct children by exact name. With no match,
                // the command just runs a frame.
                Toggle toggle = manager.parentQuestScroller.transform.Find(rest)?.GetComponent<Toggle>();
                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
                break;
            default:
                manager.FilterList(words[0]);
                break;
        }
        canvas.RunFrame();
        return shown ?? manager.right2.text;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        // Every GameObject here starts with a RectTransform. Asking for one, as for QuestScroller,
        // returns it instead of adding a second.
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }
}
