/*
 * Provides a single GameData instance through Instance, created on first access and reused
 * afterwards.
 */
using UnityEngine;

public class GameData
{
    #region instance
    private static GameData instance = null;
    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameData();
            }
            return instance;
        }
    }
    #endregion instance   
}
