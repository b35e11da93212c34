// Plain stand-ins for Unity, BepInEx and the game's classes, which can't be had here:
// only what the plug-in and its start use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o)
        {
            // Only a null reference gives false here, unlike Unity, whose operator also gives
            // false for a destroyed object.
            return (object)o != null;
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        private List<MonoBehaviour> m_components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            // The new component's name stays null here, unlike Unity, where a component reports
            // its GameObject's name.
            var component = new T();
            m_components.Add(component);
            return component;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            SoftDependency
        }

        public BepInDependency(string guid, DependencyFlags flags)
        {
        }
    }
}

public class ItemDrop : MonoBehaviour
{
}

public class CookingStation : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new List<ItemConversion>();

    public class ItemConversion
    {
        public ItemDrop m_from, m_to;
    }
}

public class Smelter : MonoBehaviour
{
    public List<ItemConversion> m_conversion = new List<ItemConversion>();

    public class ItemConversion
    {
        public ItemDrop m_from, m_to;
    }
}

public class ZNetScene : MonoBehaviour
{
    public List<GameObject> m_prefabs = new List<GameObject>();
    private Dictionary<int, GameObject> m_namedPrefabs = new Dictionary<int, GameObject>();

    private void Awake()
    {
        foreach (var prefab in m_prefabs)
            if (prefab) m_namedPrefabs[prefab.name.GetHashCode()] = prefab;
    }
}
