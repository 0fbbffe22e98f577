using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a table from Resources: one dictionary per row, keyed by the header. Whole numbers come
/// back as int, other numbers as float and everything else as string.
/// </summary>
public class CSVReader
{
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load<TextAsset>(file);
        string[] lines = data.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[] header = lines[0].Split(',');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Split(',');
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                int n;
                float f;
                if (int.TryParse(values[j], out n))
                {
                    entry[header[j]] = n;
                }
                else if (float.TryParse(values[j], out f))
                {
                    entry[header[j]] = f;
                }
                else
                {
                    entry[header[j]] = values[j];
                }
            }
            list.Add(entry);
        }
        return list;
    }
}
