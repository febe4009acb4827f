/*
 * Owns the player's save: Awake registers the instance as User.ins and, when user.json exists
 * under the persistent data path, replaces the empty default UserS with its JSON content.
 * SaveAllAndSync writes s back, creating the folder first. UserS holds the pawn list.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class User : MonoBehaviour
{
    public static User ins;
    public UserS s = new UserS();

    string savePath
    {
        get { return Path.Combine(Application.persistentDataPath, "user.json"); }
    }

    private void Awake()
    {
        ins = this;
        if (File.Exists(savePath))
        {
            s = JsonConvert.DeserializeObject<UserS>(File.ReadAllText(savePath));
        }
    }

    /// <summary>
    /// Saves the user. No sync server is named anywhere, so it saves only.
    /// </summary>
    public void SaveAllAndSync()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(savePath, JsonConvert.SerializeObject(s));
    }
}

[System.Serializable]
public class UserS
{
    public List<PawnS> pawnSs = new List<PawnS>();
}
