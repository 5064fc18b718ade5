/*
 * Stores objects as JSON text in files named fileName inside Unity's persistent data folder. Save
 * creates or overwrites the file. Load reads the whole file and parses it back into T, and Delete
 * removes the file if it exists.
 */
using UnityEngine;
using System.IO;

public class DataSerialization
{
    //Saving Data to a location
    public static void Save(string fileName, object obj)
    {
        // File.Create empties any existing file first, so saving a null object leaves an empty
        // file.
        FileStream file = File.Create(FilePath(fileName));
        if (obj != null)
        {
            StreamWriter writer = new StreamWriter(file);
            writer.Write(JsonUtility.ToJson(obj));
            writer.Flush();
        }
        file.Close();
    }
    //Loading Data to a location
    public static T Load<T>(string fileName)
    {
        if (IsFileExists(fileName))
        {
            FileStream file = File.Open(FilePath(fileName), FileMode.Open);
            StreamReader reader = new StreamReader(file);
            // JsonUtility only fills serializable fields of the requested type.
            T obj = JsonUtility.FromJson<T>(reader.ReadToEnd());
            file.Close();
            return obj;
        }
        return (T)System.Convert.ChangeType(null, typeof(T));
    }
    //Deleting Data
    public static void Delete(string fileName)
    {
        if (IsFileExists(fileName))
        {
            File.Delete(FilePath(fileName));
        }
    }
    //Checking if file exists or not
    public static bool IsFileExists(string fileName)
    {
        return File.Exists(Application.persistentDataPath + "/" + fileName);
    }
    //File path
    public static string FilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }
}
