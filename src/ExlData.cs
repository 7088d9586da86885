using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A data table: tab-separated text, the first line the column names, one row a line. A column
/// whose values are all whole numbers holds ints, one whose values are all numbers holds floats,
/// any other holds strings. A row's id is its first column.
/// </summary>
public class ExlData
{
    private List<string> fieldNames = new List<string>();
    private List<ExlRow> rows = new List<ExlRow>();
    private Dictionary<string, ExlRow> rowsByKey = new Dictionary<string, ExlRow>();

    public ExlData(string text)
    {
        List<string[]> lines = new List<string[]>();
        foreach (string line in text.Replace("\r", string.Empty).Split('\n'))
        {
            if (line.Trim().Length > 0)
            {
                lines.Add(line.Split('\t'));
            }
        }
        fieldNames.AddRange(lines[0]);
        for (int column = 0; column < fieldNames.Count; column++)
        {
            bool allInt = true;
            bool allNumber = true;
            for (int i = 1; i < lines.Count; i++)
            {
                string value = Cell(lines[i], column);
                int intValue;
                float floatValue;
                allInt &= int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue);
                allNumber &= float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
            }
            for (int i = 1; i < lines.Count; i++)
            {
                if (rows.Count < i)
                {
                    rows.Add(new ExlRow());
                }
                string value = Cell(lines[i], column);
                object field = value;
                if (allInt)
                {
                    field = int.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (allNumber)
                {
                    field = float.Parse(value, CultureInfo.InvariantCulture);
                }
                rows[i - 1].FieldList.Add(field);
            }
        }
        foreach (ExlRow row in rows)
        {
            rowsByKey[row.FieldList[0].ToString()] = row;
        }
    }

    private static string Cell(string[] line, int column)
    {
        return column < line.Length ? line[column].Trim() : string.Empty;
    }

    /// <summary>
    /// The column number of a column name; false when the table has no such column.
    /// </summary>
    public bool GetFieldByName(string name, out int index)
    {
        index = fieldNames.IndexOf(name);
        return index >= 0;
    }

    /// <summary>
    /// The row whose first column is id, or null.
    /// </summary>
    public ExlRow GetRowById(int id)
    {
        return GetRowByKey(id.ToString());
    }

    /// <summary>
    /// The value in a column of the row whose first column is id; null when there is no such row.
    /// </summary>
    public object GetField(int id, int column)
    {
        ExlRow row = GetRowById(id);
        return row == null ? null : row.GetRowField(column);
    }

    public ExlRow GetRowByKey(string key)
    {
        ExlRow row;
        rowsByKey.TryGetValue(key, out row);
        return row;
    }

    /// <summary>
    /// The row at a 0-based index, or null outside the table.
    /// </summary>
    public ExlRow GetRowByIndex(int index)
    {
        if (index < 0 || index >= rows.Count)
        {
            return null;
        }
        return rows[index];
    }

    public int GetRowCount()
    {
        return rows.Count;
    }
}
