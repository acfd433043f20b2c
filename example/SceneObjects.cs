using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does Unity's part of loading a scene: its objects are made inactive, their scripts added and
/// their Inspector values set, and Load then activates those that the scene holds active, so each
/// script wakes with its fields in place and the whole scene is active before the first Awake. EngineHost.Frame then starts them and runs the frames.
/// </summary>
public class SceneObjects
{
    readonly List<GameObject> activeInScene = new List<GameObject>();

    public GameObject Add(string name, bool active = true, float x = 0f, float z = 0f, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, z);
        if (active)
        {
            activeInScene.Add(go);
        }
        return go;
    }

    public T Add<T>(string name, bool active = true) where T : Component, new()
    {
        return Add(name, active).AddComponent<T>();
    }

    public BoxCollider Box(GameObject go, float size, bool isTrigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = isTrigger;
        return box;
    }

    public void Load()
    {
        EngineHost.Load(activeInScene);
    }
}
