// Stand-in for Unity's JsonUtility: public fields by their exact names, JSON members with no field ignored, and, as Unity's
// serializer has no null for them, a list or [Serializable] class field that the JSON lacks comes back empty.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            T result = JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
            Fill_Empty(result);
            return result;
        }

        private static void Fill_Empty(object obj)
        {
            if (obj is IEnumerable items)
            {
                foreach (object item in items)
                {
                    Fill_Empty(item);
                }
                return;
            }
            foreach (FieldInfo field in obj.GetType().GetFields())
            {
                if (field.FieldType == typeof(string) || field.FieldType.IsValueType)
                {
                    continue;
                }
                if (field.GetValue(obj) == null)
                {
                    field.SetValue(obj, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
                }
                Fill_Empty(field.GetValue(obj));
            }
        }
    }
}
