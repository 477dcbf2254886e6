/*
 * Loads six CSV tables into static lookup dictionaries and turns their rows into typed records.
 * LoadDataAll or LoadData reads a table through CSVReader.ReadForDictionary and stores it under
 * its KEY's enum name. The Get...Data methods then find a row by its numeric ID and convert named
 * columns with the invariant-culture parse helpers. All state is static, so one load serves every
 * caller, and a table must be loaded before its getter or GetListCount can see it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class CSVData : MonoBehaviour
{
    /// <summary>
    /// Each member's name is also the table's path suffix and the key its table is stored under, so
    /// renaming a member changes which file is read.
    /// </summary>
    public enum KEY
    {
        Chance,
        ChanceEquipment,
        ChanceShield,
        Ring,
        Neck,
        Boss,
    }
   
    /// <summary>
    /// Prefix joined to the KEY name to form each table path, so KEY.Ring gives "CSV/Table/WK Table
    /// - Ring".
    /// </summary>
    private static string path = "CSV/Table/WK Table - ";

    /// <summary>
    /// Each dictionary holds at most one entry, keyed by its KEY name, whose value maps a row key
    /// to that row's column-name-to-cell map.
    /// </summary>
    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> ChanceList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> ChanceEquipmentList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> ChanceShieldList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> RingList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> NeckList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
    private static Dictionary<string, Dictionary<string, Dictionary<string, object>>> BossList = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

    /// <summary>
    /// Loads every table in KEY order, and calling it again replaces each stored table with a fresh
    /// read.
    /// </summary>
    public static void LoadDataAll()
    {        
        LoadData(KEY.Chance);
        LoadData(KEY.ChanceEquipment);
        LoadData(KEY.ChanceShield);
        LoadData(KEY.Ring);
        LoadData(KEY.Neck);
        LoadData(KEY.Boss);
    }

    public static void LoadData(KEY key)
    {
        string index = key.ToString();

        // Each case writes to the dictionary for its own KEY, so a new KEY member needs a case
        // here or LoadData does nothing for it.
        switch (key)
        {
            case KEY.Chance:
                ChanceList[index]= CSVReader.ReadForDictionary(path + index);
                break;
            case KEY.ChanceEquipment:
                ChanceEquipmentList[index] = CSVReader.ReadForDictionary(path + index);
                break;
            case KEY.ChanceShield:
                ChanceShieldList[index] = CSVReader.ReadForDictionary(path + index);
                break;
            case KEY.Neck:
                NeckList[index] = CSVReader.ReadForDictionary(path + index);               
                break;            
            case KEY.Ring:
                RingList[index] = CSVReader.ReadForDictionary(path + index);
                break;           
            case KEY.Boss:
                BossList[index] = CSVReader.ReadForDictionary(path + index);
                break;            
        }        
        
    }   

    /// <summary>
    /// Returns the row count of a stored table, or -1 when LoadData has not stored it yet, which
    /// keeps an unloaded table apart from one stored with 0 rows.
    /// </summary>
    public static int GetListCount(KEY key)
    {
        switch (key)
        {
            case KEY.Chance:
                if (ChanceList.ContainsKey(KEY.Chance.ToString()))
                {                    
                    return ChanceList[KEY.Chance.ToString()].Count;                    
                }                    
                break;
            case KEY.ChanceEquipment:
                if (ChanceEquipmentList.ContainsKey(KEY.ChanceEquipment.ToString()))
                {
                    return ChanceEquipmentList[KEY.ChanceEquipment.ToString()].Count;
                }
                break;
            case KEY.ChanceShield:
                if (ChanceShieldList.ContainsKey(KEY.ChanceShield.ToString()))
                {
                    return ChanceShieldList[KEY.ChanceShield.ToString()].Count;
                }
                break;          
            case KEY.Ring:
                if (RingList.ContainsKey(KEY.Ring.ToString()))
                {
                    return RingList[KEY.Ring.ToString()].Count;
                }                   
                break;
            case KEY.Neck:
                if (NeckList.ContainsKey(KEY.Neck.ToString()))
                {
                    return NeckList[KEY.Neck.ToString()].Count;
                }                   
                break;         
            case KEY.Boss:
                if (BossList.ContainsKey(KEY.Boss.ToString()))
                {
                    return BossList[KEY.Boss.ToString()].Count;
                }                    
                break;          
        }
       
        return -1;      
    }

    /// <summary>
    /// Builds a RingBase from the row whose key is the decimal text of ID, so ID 3 reads row "3".
    /// LoadData(KEY.Ring) must run first, because the indexer throws KeyNotFoundException when the
    /// table is absent, and it throws the same way for an ID with no row.
    /// </summary>
    public static RingBase GetRingData(int ID)
    {
        string index = CSVData.KEY.Ring.ToString();

        Dictionary<string, Dictionary<string, object>> csv = RingList[index];        
        RingBase value = new RingBase();
        string key = ID.ToString();

        // A null stored table returns the record with only the defaults RingBase gives it, ID
        // included.
        if (csv != null)
        {
            value.ID = ID;
            value.price = ObjectToInt(csv[key]["Price"]);
            value.rate = ObjectToInt(csv[key]["Rate"]);
        }

        return value;
    }

    /// <summary>
    /// Same lookup as GetRingData, but for the Boss table, reading its HP, Attack and Reward
    /// columns as integers.
    /// </summary>
    public static BossBase GetBossData(int ID)
    {
        string index = CSVData.KEY.Boss.ToString();

        Dictionary<string, Dictionary<string, object>> csv = BossList[index];
        BossBase value = new BossBase();
        string key = ID.ToString();

        if (csv != null)
        {
            value.ID = ID;
            value.HP = ObjectToInt(csv[key]["HP"]);
            value.Attack = ObjectToInt(csv[key]["Attack"]);            
            value.Reward = ObjectToInt(csv[key]["Reward"]);
        }

        return value;
    }

    public static NeckBase GetNeckData(int ID)
    {
        string index = CSVData.KEY.Neck.ToString();
        // Unlike the other getters, an unloaded Neck table yields null instead of throwing, so
        // callers must check the result.
        if (!NeckList.ContainsKey(index))
            return null;

        Dictionary<string, Dictionary<string, object>> csv = NeckList[index];
        NeckBase value = new NeckBase();
        string key = ID.ToString();

        if (csv != null)
        {
            value.ID = ID;
            value.price = ObjectToInt(csv[key]["Price"]);
            value.rate = ObjectToInt(csv[key]["Rate"]);
        }

        return value;
    }
    
    /// <summary>
    /// Reads the Chance column as a float. GetChanceEquipmentData and GetChanceShieldData repeat
    /// this for their own tables and return the same ChanceData type.
    /// </summary>
    public static ChanceData GetChanceData(int ID)
    {
        string index = CSVData.KEY.Chance.ToString();

        Dictionary<string, Dictionary<string, object>> csv = ChanceList[index];
        ChanceData value = new ChanceData();
        string key = ID.ToString();

        if (csv != null)
        {
            value.ID = ID;
            value.Chance = ObjectToFloat(csv[key]["Chance"]);
        }

        return value;
    }

    public static ChanceData GetChanceEquipmentData(int ID)
    {
        string index = CSVData.KEY.ChanceEquipment.ToString();

        Dictionary<string, Dictionary<string, object>> csv = ChanceEquipmentList[index];
        ChanceData value = new ChanceData();
        string key = ID.ToString();

        if (csv != null)
        {
            value.ID = ID;
            value.Chance = ObjectToFloat(csv[key]["Chance"]);
        }

        return value;
    }

    public static ChanceData GetChanceShieldData(int ID)
    {
        string index = CSVData.KEY.ChanceShield.ToString();

        Dictionary<string, Dictionary<string, object>> csv = ChanceShieldList[index];
        ChanceData value = new ChanceData();
        string key = ID.ToString();

        if (csv != null)
        {
            value.ID = ID;
            value.Chance = ObjectToFloat(csv[key]["Chance"]);
        }

        return value;
    }

    /// <summary>
    /// Parses a cell as an int. When that gives 0, it falls back to a float parse and truncates the
    /// result toward zero.
    /// </summary>
    private static int ObjectToInt(object obj)
    {
        int value = 0;

        // TryParse leaves 0 on failure, so a failed parse and a literal "0" look alike here.
        // NumberStyles.Integer accepts surrounding spaces and a sign, but not a decimal point.
        int.TryParse(obj.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);

        // Handles cells such as "2.5", which the integer parse rejects. The float parse gives 2.5
        // and the cast gives 2, while "-1.9" gives -1. Text that neither parse accepts stays 0.
        if (value == 0)
        {
            float fvalue = 0;
            if (float.TryParse(obj.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out fvalue))
            {
                value = (int)fvalue;
            }
        }

        return value;
    }

    /// <summary>
    /// The invariant culture reads "0.25" as 0.25 whatever the device locale, and unparseable text
    /// gives 0.
    /// </summary>
    private static float ObjectToFloat(object obj)
    {
        float value = 0;
        float.TryParse(obj.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }

    /// <summary>
    /// Invariant-culture long parse that returns 0 for unparseable text.
    /// </summary>
    private static long ObjectToLong(object obj)
    {
        long value = 0;
        long.TryParse(obj.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }
}
