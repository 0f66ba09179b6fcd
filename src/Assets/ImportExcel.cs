/*
 * Loads a CSV text asset when the object wakes and turns every four fields into one item record.
 * Fields map in order to quest, item name, quantity and class, and SKU is set to the record's
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImportExcel : MonoBehaviour {

    
    public TextAsset ExcelFile;
	
    public List<RequiredItem> RequiredItems = new List<RequiredItem>();
    public int tableSize;

    [System.Serializable]
    public class RequiredItem
    {
        public int SKU;
        public string Quest;
        public string ItemName;
        public string ItemQuantity;
        public string ItemClass;

        public RequiredItem (int s, string q, string n, string a, string c)
        {
            SKU = s;
            Quest = q;
            ItemName = n;
            ItemQuantity = a;
            ItemClass = c;
        }
    }
    private void Awake()
    {
        ReadCSV();
        
    }

    void ReadCSV()
    {
        string[] data = ExcelFile.text.Split(new string[] { ",", "\n" }, System.StringSplitOptions.None);
        // Commas and newlines both end a field, so one row must hold exactly four values. Integer
        // division drops any leftover fields; for example, 10 fields give 2 records and the last 2
        // fields are ignored.
        tableSize = data.Length / 4;
        for (int i = 0; i < tableSize; i++)
        {
            RequiredItems.Add(new RequiredItem (i, data[(i * 4) + 0], data[(i * 4) +1], data[(i * 4) +2], data[(i * 4) +3]));
        }
    }
}
