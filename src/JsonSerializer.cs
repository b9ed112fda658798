using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Turns the model classes into JSON and back, as Unity serializes them: public fields and
/// [SerializeField] private fields under their own names, never properties.
/// </summary>
public static class JsonSerializer
{
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldContractResolver()
    };

    public static string Serialize(Type type, object value)
    {
        return JsonConvert.SerializeObject(value, type, settings);
    }

    /// <summary>
    /// Returns null for text that cannot be read as the given type.
    /// </summary>
    public static object Deserialize(Type type, string serializedState)
    {
        try
        {
            return JsonConvert.DeserializeObject(serializedState, type, settings);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private class FieldContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        members.Add(field);
                    }
                }
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = true;
            return property;
        }
    }
}
