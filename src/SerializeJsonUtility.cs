/*
 * Turns a JSON array into a typed list with JsonFx, giving an empty list for null or empty input
 * instead of parsing it.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class SerializeJsonUtility
{
    /// <summary>
    /// json转换为对象列表
    /// </summary>
    public static List<T> JsonToClasseList<T>(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return new List<T>();
        }
        return JsonReader.Deserialize<List<T>>(json);
    }
}
