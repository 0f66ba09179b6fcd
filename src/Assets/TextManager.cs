/*
 * Builds the text of the right-hand list from the rows that ImportExcel loads. The list is either
 * grouped under each quest or merged into one alphabetical material list with summed quantities.
 * Start collects the distinct quest names, creates one toggle per quest and renders once. Toggle
 * clicks reach QuestMan, and UI calls to FilterList or ToClippy flip a flag and rebuild the text.
 * The filter flags, the search string and each quest's completion state are shared by both list
 * builders. Each rebuild sets right2H, which Update applies to the text height every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextManager : MonoBehaviour
{

    /// <summary>
    /// One merged line of the material list. Sort orders these entries by name through CompareTo.
    /// </summary>
    [System.Serializable]
    public class cMaterial :  System.IComparable<cMaterial>
    {
        public string mName;
        public int mQuantity;
        public string mClass;
        public string mQuest;
        public cMaterial(string N, int Q, string C, string Qu)
        {
            mName = N;
            mQuantity = Q;
            mClass = C;
            mQuest = Qu;
        }

        public int CompareTo(cMaterial x)
        {
            return mName.CompareTo(x.mName);
        }
        public int CompareQuest(cMaterial x)
        {
            return mQuest.CompareTo(x.mQuest);
        }
    }

    /// <summary>
    /// When true, output is grouped by quest through TextOutput; when false, it is the merged list
    /// from matList.
    /// </summary>
    public bool byModules = true;
    /// <summary>
    /// When true, rows belonging to quests marked complete are left out of both outputs.
    /// </summary>
    public bool Modules = true;
    /// <summary>
    /// Rebuilt from scratch on every matList call.
    /// </summary>
    List<cMaterial> cMat = new List<cMaterial>();

    public Text left;
    public Text right;

    public ImportExcel RItems;
    public TextMeshProUGUI right2;
    /// <summary>
    /// Height of the list text, applied in Update.
    /// </summary>
    public float right2H;
    public string search;

    public GameObject parentQuestScroller;
    public GameObject questTogglePrefab;
    public float PQSHeight;

    public List<UniqueQuest> UniqueQuestObjs = new List<UniqueQuest>();
    
    public TMP_InputField searchBar;
    public bool filterNoItems;
    public bool filterNoTraders;
    public bool filterNoModules;
    /// <summary>
    /// Holds the same names in the same order as UniqueQuestObjs, so index i refers to the same
    /// quest in both.
    /// </summary>
    string[] Uniques;
    /// <summary>
    /// Line count that TextOutput uses to size the text: it starts at one per quest, and
    /// ItemsForQuest adds one per item line.
    /// </summary>
    int iRowCount;

    // Start is called before the first frame update
    void Start()
    {
        // Must run before genQuestToggles, which creates its toggles from the UniqueQuestObjs list
        // filled here.
        Uniques = UniqueQuests(RItems);



        genQuestToggles();
        filterNoItems = false;
        filterNoTraders = false;
        filterNoModules = false;
        byModules = true;
        // "Start" matches no case in FilterList, so this call only renders the first list.
        FilterList("Start");
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so a height computed during a rebuild appears without any further
        // call.
        right2.rectTransform.sizeDelta = new Vector2(right2.rectTransform.sizeDelta.x, right2H);
        
        parentQuestScroller.GetComponent<RectTransform>().sizeDelta = new Vector2(parentQuestScroller.GetComponent<RectTransform>().sizeDelta.x, PQSHeight);

    }

    /// <summary>
    /// Keeps the order in which each quest is first seen. It also adds a UniqueQuest per name and
    /// sets the scroller height to 15 per quest, so 8 quests give 120.
    /// </summary>
    string[] UniqueQuests(ImportExcel RI)
    {
        List<string> temp = new List<string>();
        for (int i = 0; i < RI.RequiredItems.Count; i++)
        {

            if (!temp.Contains(RI.RequiredItems[i].Quest))
            {
                temp.Add(RI.RequiredItems[i].Quest);
                UniqueQuestObjs.Add(new UniqueQuest(RI.RequiredItems[i].Quest));
            }
        }
        PQSHeight = UniqueQuestObjs.Count * 15;
        return temp.ToArray();
    }

    /// <summary>
    /// Returns the quest name followed by one indented "-name - quantity" line per row that passes
    /// the filters. Callers detect "no items" by comparing the result's length with the name's
    /// length. Rows whose class contains "Requirement" are never listed.
    /// </summary>
    string ItemsForQuest(ImportExcel RI, string Q)
    {
        string temp = Q;
        for (int i = 0; i < RI.RequiredItems.Count; i++)
        {
            if (RI.RequiredItems[i].Quest == Q && !RI.RequiredItems[i].ItemClass.Contains("Requirement"))
            {
                
                if (filterNoTraders && RI.RequiredItems[i].ItemClass.Contains("Trader"))
                {
                    continue;
                }
                if (filterNoModules && RI.RequiredItems[i].ItemClass.Contains("Module"))
                {
                    continue;
                }
                // NoItems keeps only rows whose class mentions Trader or Module.
                if (filterNoItems && !(RI.RequiredItems[i].ItemClass.Contains("Trader") || RI.RequiredItems[i].ItemClass.Contains("Module")))
                {
                    continue;
                }
                // Case-insensitive substring match on either the item name or the quest name; an
                // empty search matches every row.
                if (RI.RequiredItems[i].ItemName.ToUpper().Contains(search.ToUpper()) || RI.RequiredItems[i].Quest.ToUpper().Contains(search.ToUpper()))
                {
                    temp += ("\n" + " \t " + "-" + RI.RequiredItems[i].ItemName + " - " + RI.RequiredItems[i].ItemQuantity);
                    iRowCount++;
                }
                
               
                
            }
        }

        return temp;
    }
    
    /// <summary>
    /// Index 0 of Uniques is skipped in both branches, so the first quest read is never listed.
    /// </summary>
    string TextOutput(ImportExcel RI, TextMeshProUGUI Txt)
    {
        iRowCount = Uniques.Length;
        string list = "";

        Debug.Log("this");


        for (int i = 1; i < Uniques.Length; i++)
        {
            if (Modules)
            {

                
                // Names in UniqueQuestObjs are distinct, so at most one e matches and each quest
                // is appended at most once.
                for (int e = 1; e < Uniques.Length; e++)
                {
                    if (UniqueQuestObjs[e].findQuest(Uniques[i]) && !UniqueQuestObjs[e].isQuestComplete())
                    {
                        Debug.Log("2." + UniqueQuestObjs[e].QuestComplete);
                        // If no item line was appended, the result equals the quest name; for
                        // example, "Q1" returns length 2, so the quest is skipped.
                        if (ItemsForQuest(RI, Uniques[i]).Length !=  Uniques[i].Length)
                        {
                            list += ItemsForQuest(RI, Uniques[i]) + "\n";
                        }

                    }
                }
                
            } else
            {
                if (ItemsForQuest(RI, Uniques[i]).Length != Uniques[i].Length)
                {
                    list += ItemsForQuest(RI, Uniques[i]) + "\n";
                }
            }
        }
        // The height is the row count times the font size; for example, 20 rows at size 14 give
        // 280. The text is then moved down by that height.
        right2H = iRowCount * Txt.fontSize;
        right2.transform.position = new Vector3(right2.transform.position.x, -right2H, 0);
        return list;
    }

    /// <summary>
    /// Merges rows with equal item names across quests into one entry with summed quantities. For
    /// example, Bolts 3 in one quest and Bolts 5 in another become "Bolts - 8". Row 0 is skipped.
    /// </summary>
    string matList(ImportExcel RI, TextMeshProUGUI Txt)
    {
        cMat.Clear();
        string list = "";


        for (int i = 1; i < RI.RequiredItems.Count; i++)
        {
           
            
            if (Modules)
            {
                if (isQuestcompleted(RI.RequiredItems[i].Quest)) continue;
            }
            if (filterNoTraders && RI.RequiredItems[i].ItemClass.Contains("Trader"))
            {
                continue;
            }
            if (filterNoModules && RI.RequiredItems[i].ItemClass.Contains("Module"))
            {
                continue;
            }
            if (filterNoItems && !(RI.RequiredItems[i].ItemClass.Contains("Trader") || RI.RequiredItems[i].ItemClass.Contains("Module")))
            {
                continue;
            }
            if (RI.RequiredItems[i].ItemName.ToUpper().Contains(search.ToUpper()) || RI.RequiredItems[i].Quest.ToUpper().Contains(search.ToUpper()))
            {
                bool updated = false;
                int entryIndex = 0;
                for (int j = 0; j < cMat.Count; j++)
                {
                    
                    if (cMat[j].mName == RI.RequiredItems[i].ItemName)
                    {
                        updated = true;
                        entryIndex = j;
                       
                        
                    }
                }
                if (!updated)
                {
                    // Names containing "Level" never create an entry, so they never appear in this
                    // list.
                    if (!RI.RequiredItems[i].ItemName.Contains("Level"))
                    {
                        int quantity = 0;
                        // A quantity that does not parse as an integer counts as 0.
                        int.TryParse( RI.RequiredItems[i].ItemQuantity,out quantity);
                        cMat.Add(new cMaterial(RI.RequiredItems[i].ItemName, quantity, RI.RequiredItems[i].ItemClass, RI.RequiredItems[i].Quest));
                    }

                } else
                {
                    int quantity = 0;
                    int.TryParse( RI.RequiredItems[i].ItemQuantity,out quantity);
                    cMat[entryIndex].mQuantity += quantity;
                }
             
            }




        }
        cMat.Sort();
        foreach (cMaterial m in cMat)
        {
            list += m.mName + " - " + m.mQuantity.ToString() + "\n";
        }
        // Sized by the number of merged entries rather than by the number of rows read.
        right2H = cMat.Count * Txt.fontSize;
        right2.transform.position = new Vector3(right2.transform.position.x, -right2H, 0);
        return list;
    }

    /// <summary>
    /// Each known name flips one flag, and "Search" copies the input field's text. Any other name
    /// changes nothing, and the list is rebuilt in every case.
    /// </summary>
    public void FilterList(string sFilter)
    {
        switch (sFilter)
        {
            case "NoItems":
                filterNoItems = !filterNoItems;
                break;
            case "NoTraders":
                filterNoTraders = !filterNoTraders;
                break;
            case "NoModules":
                filterNoModules = !filterNoModules;
                break;
            case "Grouped":
                byModules = !byModules;
                break;
            case "Search":
                search = searchBar.text;
                break;
            case "Modules":
                Modules = !Modules;
                break;
        }
        if (!byModules)
        {
            right2.text = matList(RItems, right2);
        }
        else
        {
            right2.text = TextOutput(RItems, right2);
        }
        
    }
    /// <summary>
    /// Builds the same text as the current view and copies it to the system clipboard through
    /// TextEditor. Building it also recomputes right2H and moves the text, just as a normal rebuild
    /// does.
    /// </summary>
    public void ToClippy()
    {
        TextEditor t = new TextEditor();
        if (!byModules)
        {
            t.text = matList(RItems, right2);
        }
        else
        {
            t.text = TextOutput(RItems, right2);
        }
        
        t.SelectAll();
        t.Copy();
    }
    /// <summary>
    /// Toggle objects are named after their quests, so the name sent by QuestManager matches
    /// QuestName here. The matching quest's completion is flipped, then the current view is
    /// rebuilt.
    /// </summary>
    public void QuestMan(string Questn)
    {

        for (int i = 0; i < UniqueQuestObjs.Count; i++)
        {
            if (Questn == UniqueQuestObjs[i].QuestName){
                UniqueQuestObjs[i].QuestComplete = !UniqueQuestObjs[i].QuestComplete;
                Debug.Log("1." + UniqueQuestObjs[i].QuestComplete);
            }
            Debug.Log(Questn + " " + UniqueQuestObjs[i].QuestName);

        }
        if (!byModules)
        {
            right2.text = matList(RItems, right2);
        }
        else
        {
            right2.text = TextOutput(RItems, right2);
        }
    }


    private void genQuestToggles () 
    { 
        // Starts at 1, so the first quest gets no toggle, matching the index-0 skips in the list
        // builders. Each toggle gets this manager so its clicks reach QuestMan.
        for (int i = 1; i < UniqueQuestObjs.Count; i++)
        {
            GameObject ToggleNew = Instantiate (questTogglePrefab, parentQuestScroller.transform);
            ToggleNew.name = UniqueQuestObjs[i].QuestName;
            ToggleNew.GetComponentInChildren<Text>().text = ToggleNew.name;
            ToggleNew.GetComponent<QuestManager>().TManager = this;

        }
    }

    /// <summary>
    /// Skips index 0, and a name that is not found counts as not completed.
    /// </summary>
    private bool isQuestcompleted(string q)
    {
        for (int i = 1; i < UniqueQuestObjs.Count; i++)
        {
            if (UniqueQuestObjs[i].QuestName == q)
            {
                return UniqueQuestObjs[i].QuestComplete;
            }
        }
        return false;
    }
    /// <summary>
    /// Distinct quest name paired with the completion flag toggled from the UI.
    /// </summary>
    public class UniqueQuest
    {
        public string QuestName; public bool QuestComplete;

        public UniqueQuest(string q, bool qc)
        {
            QuestName = q; QuestComplete = qc;
        }
        public UniqueQuest(string q)
        {
            QuestName = q; QuestComplete = false;
        }
        public bool isQuestComplete(){
            return QuestComplete;
        }
        public bool findQuest (string q){
            if (QuestName == q)
            {
                return true;
            }
            return false;
        }
    }
}
