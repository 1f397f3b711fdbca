/*
 * Loads dialogue script tables from CSV text assets into shared static storage. Load parses one
 * asset through CsvParser2 and turns each line after the first into a Row, while also appending
 * every cell to a matching per-column list. Because rowList and the column lists are static, every
 * instance and any other class reads the same most recently loaded script, and the Find and
 * FindAll helpers search only that script.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Threading;
using System.Globalization;

public class CSVLoader : MonoBehaviour
{
    /// <summary>
    /// Static, and cleared and refilled in place by each Load rather than reassigned, so a
    /// reference obtained earlier shows whatever was loaded last.
    /// </summary>
    public static List<Row> rowList = new List<Row>();
    
    /// <summary>
    /// Serializable so Unity can serialize and display Row instances; every field stays a raw
    /// string, so values such as X, Y, Z or Amount must be converted by whoever reads them.
    /// </summary>
    [System.Serializable]
    public class Row
    {
        public string Type;
        public string Character;
        public string Dialogue;
        public string Command;
        public string TargetObject;
        public string Amount;
        public string Timing;
        public string Extra;
        public string Position;
        public string X;
        public string Y;
        public string Z;

        public string Lily;
        public string Nym;
        public string Vicky;
    }

    /// <summary>
    /// LoadFile expects 32 assets in a fixed order, from index 0 for StartScene to index 31 for
    /// EndScene; a route whose index is past the end of this array throws IndexOutOfRangeException.
    /// </summary>
    public TextAsset[] files;
    /// <summary>
    /// Set by Load and never set back to false, so it only reports that some file has been loaded
    /// at least once.
    /// </summary>
    private bool isLoaded;
    
    /// <summary>
    /// Column lists parallel rowList: index n in each holds the same cell as the matching field of
    /// rowList[n], which holds only because Load clears and fills all of them together.
    /// </summary>
    public static List<string> listType = new List<string>();
    public static List<string> listCharacter = new List<string>();
    public static List<string> listDialogue = new List<string>();
    public static List<string> listCommand = new List<string>();
    public static List<string> listTargetObject = new List<string>();
    public static List<string> listAmount = new List<string>();
    public static List<string> listTiming = new List<string>();
    public static List<string> listExtra = new List<string>();
    public static List<string> listPosition = new List<string>();
    public static List<string> listX= new List<string>();
    public static List<string> listY = new List<string>();
    public static List<string> listZ = new List<string>();
    public static List<string> listLily = new List<string>();
    public static List<string> listNym = new List<string>();
    public static List<string> listVicky = new List<string>();

    void Awake()
    {
        // Makes later string-number conversions on this thread culture-independent, so for example
        // float.Parse("1.5") reads a dot decimal separator whatever the player's system locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Maps a route name to a fixed index in files by exact, case-sensitive comparison; for example
    /// "Branch21_LilyWroteMusic" loads files[9]. A name matching none of the cases loads nothing
    /// and leaves the previous script and isLoaded unchanged.
    /// </summary>
    private void LoadFile(string routeName)
    {
        if(routeName == "StartScene")
        {
            Load(files[0]);
        }

        else if (routeName == "Branch1_Date")
        { Load(files[1]); }

        else if (routeName == "Branch11_ContinueDate")
        { Load(files[2]); }

        else if (routeName == "Branch111_ConfessAlien")
        { Load(files[3]); }

        else if (routeName == "Branch112_LilySerialMurderer")
        { Load(files[4]); }

        else if (routeName == "Branch12_EndDate")
        { Load(files[5]); }

        else if (routeName == "Branch121_BreakIn")
        { Load(files[6]); }

        else if (routeName == "Branch122_Wait")
        { Load(files[7]); }


        else if (routeName == "Branch2_LilyOnTheRun")
        { Load(files[8]); }

        else if (routeName == "Branch21_LilyWroteMusic")
        { Load(files[9]); }

        else if (routeName == "Branch211_TakeHerLyrics")
        { Load(files[10]); }

        else if (routeName == "Branch212_LilyLove")
        { Load(files[11]); }

        else if (routeName == "Branch22_BankRobber")
        { Load(files[12]); }

        else if (routeName == "Branch221_YouAreACop")
        { Load(files[13]); }

        else if (routeName == "Branch222_BecomeABankRobber")
        { Load(files[14]); }


        else if (routeName == "Branch3_MeetTheGang")
        { Load(files[15]); }

        else if (routeName == "Branch31_CafeWithFriends")
        { Load(files[16]); }

        else if (routeName == "Branch311_LilyConfessionAndPet")
        { Load(files[17]); }

        else if (routeName == "Branch312_YandereLily")
        { Load(files[18]); }

        else if (routeName == "Branch32_DeadLily")
        { Load(files[19]); }

        else if (routeName == "Branch321_KillTheWitnesses")
        { Load(files[20]); }

        else if (routeName == "Branch322_TurnYourselvesIn")
        { Load(files[21]); }


        else if (routeName == "Branch4_SuspiciousLily")
        { Load(files[22]); }

        else if (routeName == "Branch41_OpenBag")
        { Load(files[23]); }

        else if (routeName == "Branch411_NymxVicky")
        { Load(files[24]); }

        else if (routeName == "Branch412_VickyLove")
        { Load(files[25]); }

        else if (routeName == "Branch42_DontOpenBag")
        { Load(files[26]); }

        else if (routeName == "Branch421_MakeLilyCry")
        { Load(files[27]); }

        else if (routeName == "Branch422_SoulRitual")
        { Load(files[28]); }


        else if (routeName == "TrueEnding")
        { Load(files[29]); }

        else if (routeName == "SecretEnding")
        { Load(files[30]); }

        else if (routeName == "EndScene")
        { Load(files[31]); }
    }

    public bool IsLoaded()
    { return isLoaded; }

    /// <summary>
    /// Returns the shared list itself, not a copy, so the next Load empties and refills what the
    /// caller holds.
    /// </summary>
    public List<Row> GetRowList()
    { return rowList; }

    /// <summary>
    /// Replaces the shared script with the contents of csv: all sixteen lists are emptied first, so
    /// nothing from a previous file is kept, then rebuilt line by line.
    /// </summary>
    public void Load(TextAsset csv)
    {
        rowList.Clear();                    // empty List
        listType.Clear();
        listCharacter.Clear();
        listDialogue.Clear();
        listCommand.Clear();
        listTargetObject.Clear();
        listAmount.Clear();
        listTiming.Clear();
        listExtra.Clear();
        listPosition.Clear();
        listX.Clear();
        listY.Clear();
        listZ.Clear();
        listLily.Clear();
        listNym.Clear();
        listVicky.Clear();

        // The result is indexed as grid[line][column]; every line used below needs at least 15
        // cells, indices 0 to 14, or the assignments throw IndexOutOfRangeException.
        string[][] grid = CsvParser2.Parse(csv.text);

        // Starts at 1, so the first parsed line never becomes a Row; a file containing only that
        // line leaves every list empty.
        for (int i = 1; i < grid.Length; i++)
        {
            Row row = new Row();
            row.Type = grid[i][0];
            row.Character = grid[i][1];
            row.Dialogue = grid[i][2];
            row.Command = grid[i][3];
            row.TargetObject = grid[i][4];
            row.Amount = grid[i][5];
            row.Timing = grid[i][6];
            row.Extra = grid[i][7];
            row.Position = grid[i][8];
            row.X = grid[i][9];
            row.Y = grid[i][10];
            row.Z = grid[i][11];
            row.Lily = grid[i][12];
            row.Nym = grid[i][13];
            row.Vicky = grid[i][14];

            // Filled in the same pass as the Row, so column-list index i-1 matches rowList index
            // i-1.
            listType.Add(grid[i][0]);
            listCharacter.Add(grid[i][1]);
            listDialogue.Add(grid[i][2]);
            listCommand.Add(grid[i][3]);
            listTargetObject.Add(grid[i][4]);
            listAmount.Add(grid[i][5]);
            listTiming.Add(grid[i][6]);
            listExtra.Add(grid[i][7]);
            listPosition.Add(grid[i][8]);
            listX.Add(grid[i][9]);
            listY.Add(grid[i][10]);
            listZ.Add(grid[i][11]);
            listLily.Add(grid[i][12]);
            listNym.Add(grid[i][13]);
            listVicky.Add(grid[i][14]);

            rowList.Add(row);
        }

        isLoaded = true;        // after being loaded, declare isLoaded true
    }

    public int NumRows()
    { return rowList.Count; }

    /// <summary>
    /// Returns null instead of throwing when i is past the end, for example i = 5 with 5 rows; a
    /// negative i still throws from the list indexer.
    /// </summary>
    public Row GetAt(int i)  { if (rowList.Count <= i) return null; return rowList[i]; }

    /// <summary>
    /// Find returns the first row whose field equals the argument by ordinal, case-sensitive
    /// comparison, or null when none does; FindAll returns a new list, empty when nothing matches.
    /// Each pair below repeats this for one column.
    /// </summary>
    public Row Find_Type(string find) {return rowList.Find(x => x.Type == find);}
    public List<Row> FindAll_Type(string find) {return rowList.FindAll(x => x.Type == find);}

    public Row Find_Character(string find) { return rowList.Find(x => x.Character == find); }
    public List<Row> FindAll_Character(string find) { return rowList.FindAll(x => x.Character == find); }

    public Row Find_Dialogue(string find) { return rowList.Find(x => x.Dialogue == find); }
    public List<Row> FindAll_Dialogue(string find) { return rowList.FindAll(x => x.Dialogue == find); }

    public Row Find_Command(string find) { return rowList.Find(x => x.Command == find); }
    public List<Row> FindAll_Command(string find) { return rowList.FindAll(x => x.Command == find); }

    public Row Find_TargetObject(string find) { return rowList.Find(x => x.TargetObject == find); }
    public List<Row> FindAll_TargetObject(string find) { return rowList.FindAll(x => x.TargetObject == find); }

    public Row Find_Amount(string find) { return rowList.Find(x => x.Amount == find); }
    public List<Row> FindAll_Amount(string find) { return rowList.FindAll(x => x.Amount == find); }

    public Row Find_Timing(string find) { return rowList.Find(x => x.Timing == find); }
    public List<Row> FindAll_Timing(string find) { return rowList.FindAll(x => x.Timing == find); }

    public Row Find_Extra(string find) { return rowList.Find(x => x.Extra == find); }
    public List<Row> FindAll_Extra(string find) { return rowList.FindAll(x => x.Extra == find); }

    public Row Find_Position(string find) { return rowList.Find(x => x.Position == find); }
    public List<Row> FindAll_Position(string find) { return rowList.FindAll(x => x.Position == find); }

    public Row Find_X(string find) { return rowList.Find(x => x.X == find); }
    public List<Row> FindAll_X(string find) { return rowList.FindAll(x => x.X == find); }

    public Row Find_Y(string find) { return rowList.Find(x => x.Y == find); }
    public List<Row> FindAll_Y(string find) { return rowList.FindAll(x => x.Y == find); }

    public Row Find_Z(string find) { return rowList.Find(x => x.Z == find); }
    public List<Row> FindAll_Z(string find) { return rowList.FindAll(x => x.Z == find); }

    public Row Find_Lily(string find) { return rowList.Find(x => x.Lily == find); }
    public List<Row> FindAll_Lily(string find) { return rowList.FindAll(x => x.Lily == find); }

    public Row Find_Nym(string find) { return rowList.Find(x => x.Nym == find); }
    public List<Row> FindAll_Nym(string find) { return rowList.FindAll(x => x.Nym == find); }

    public Row Find_Vicky(string find) { return rowList.Find(x => x.Vicky == find); }
    public List<Row> FindAll_Vicky(string find) { return rowList.FindAll(x => x.Vicky == find); }
}
