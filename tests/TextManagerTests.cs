/*
 * Checks TextManager by sending Program's typed commands to a scene built from a six-row CSV,
 * comparing each returned screen with the expected text. xUnit makes a new instance for every
 * test, so each test gets its own scene from Program.Load. GUIUtility.systemCopyBuffer is static,
 * so it is shared between tests.
 */
using UnityEngine;
using Xunit;

public class TextManagerTests
{
    /// <summary>
    /// Strength Level 2 is the only Requirement row, and it appears in neither expected text.
    /// </summary>
    const string Csv = "Quest,Item,Quantity,Class\nVents,Bolts,2,Item\nVents,Prapor,LL1,Trader\nVents,Stash Level 1,1,Module\nVents,Strength Level 2,1,Requirement\nLavatory,Bolts,3,Item\nLavatory,Hose,x,Item\n";
    const string Grouped = "Vents\n \t -Bolts - 2\n \t -Prapor - LL1\n \t -Stash Level 1 - 1\nLavatory\n \t -Bolts - 3\n \t -Hose - x\n";
    /// <summary>
    /// Bolts sums to 2 + 3 = 5, while Hose's x and Prapor's LL1 are not numbers and count as 0;
    /// Stash Level 1 is left out.
    /// </summary>
    const string Materials = "Bolts - 5\nHose - 0\nPrapor - 0\n";

    GameObject canvas = Program.Load(Csv);

    TextManager Manager
    {
        get { return canvas.GetComponentInChildren<TextManager>(); }
    }

    [Fact]
    public void LoadsEveryRowOfTheCsv()
    {
        ImportExcel import = canvas.GetComponentInChildren<ImportExcel>();
        // Seven because the header line counts as a row, which is also why index 2 holds the
        // second data line.
        Assert.Equal(7, import.RequiredItems.Count);
        Assert.Equal(new[] { "Vents", "Prapor", "LL1", "Trader" }, new[] { import.RequiredItems[2].Quest, import.RequiredItems[2].ItemName, import.RequiredItems[2].ItemQuantity, import.RequiredItems[2].ItemClass });
    }

    [Fact]
    public void StartShowsTheListByQuestWithAToggleForEach()
    {
        Assert.Equal(Grouped, Manager.right2.text);
        Assert.Equal(new[] { "Vents", "Lavatory" }, Manager.parentQuestScroller.GetComponentsInChildren<UnityEngine.UI.Text>().ConvertAll(label => label.text));
        Assert.True(Manager.right2H > 0);
        Assert.Equal(Manager.right2H, Manager.right2.rectTransform.sizeDelta.y);
        Assert.Equal(Manager.PQSHeight, Manager.parentQuestScroller.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void GroupedSumsTheMaterialsByName()
    {
        Assert.Equal(Materials, Program.Command(canvas, "Grouped"));
        // Grouped switches views, so the second call goes back to the by-quest list.
        Assert.Equal(Grouped, Program.Command(canvas, "Grouped"));
    }

    [Fact]
    public void FiltersLeaveOutTheirClassAndToggleBack()
    {
        Assert.Equal("Vents\n \t -Prapor - LL1\n \t -Stash Level 1 - 1\n", Program.Command(canvas, "NoItems"));
        // Each filter toggles, so the repeated call restores items before NoModules is tested.
        Program.Command(canvas, "NoItems");
        Assert.Equal("Vents\n \t -Bolts - 2\n \t -Prapor - LL1\nLavatory\n \t -Bolts - 3\n \t -Hose - x\n", Program.Command(canvas, "NoModules"));
        Program.Command(canvas, "NoModules");
        Program.Command(canvas, "Grouped");
        // In the materials view, NoTraders drops Prapor and leaves only the Item totals.
        Assert.Equal("Bolts - 5\nHose - 0\n", Program.Command(canvas, "NoTraders"));
    }

    [Fact]
    public void SearchMatchesItemOrQuestInEitherCase()
    {
        Assert.Equal("Vents\n \t -Bolts - 2\nLavatory\n \t -Bolts - 3\n", Program.Command(canvas, "Search bOLT"));
        Assert.Equal("Lavatory\n \t -Bolts - 3\n \t -Hose - x\n", Program.Command(canvas, "Search lavat"));
        Assert.Equal(Grouped, Program.Command(canvas, "Search"));
    }

    [Fact]
    public void CopyPutsTheShownListOnTheClipboard()
    {
        Program.Command(canvas, "Grouped");
        Assert.Equal(Materials, Program.Command(canvas, "Copy"));
        Assert.Equal(Materials, GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void ADoneQuestIsHiddenUntilClickedAgainOrModulesIsOff()
    {
        Assert.Equal("Lavatory\n \t -Bolts - 3\n \t -Hose - x\n", Program.Command(canvas, "Quest Vents"));
        // With Vents done, only Lavatory's Bolts 3 and Hose 0 are summed.
        Assert.Equal("Bolts - 3\nHose - 0\n", Program.Command(canvas, "Grouped"));
        // Turning Modules off brings the Vents rows back. Clicking Quest Vents a second time
        // unmarks it, so the full totals remain.
        Assert.Equal(Materials, Program.Command(canvas, "Modules"));
        Program.Command(canvas, "Modules");
        Assert.Equal(Materials, Program.Command(canvas, "Quest Vents"));
    }
}
