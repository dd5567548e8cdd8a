using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as Unity's scene file would: objects, components, tags and inspector
/// references, with blank placeholder art named after its role. A prefab is an object kept out of
/// the scene (Engine.Prefab).
/// </summary>
public static partial class Scenes
{
    public static void Build(int index)
    {
        if (index == 0)
        {
            Menu();
        }
        else if (index == 1)
        {
            SinglePlayer();
        }
        else if (index == 2)
        {
            Multiplayer();
        }
    }

    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform, false);
        }
        return g;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        return Obj(name, parent, components.Concat(new[] { typeof(RectTransform) }).ToArray());
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Picture(GameObject parent, string name, string sprite = null)
    {
        GameObject g = Ui(name, parent, typeof(Image));
        g.GetComponent<Image>().sprite = new Sprite(sprite ?? name);
        return g;
    }

    /// <summary>An object shown by a sprite named after it.</summary>
    static GameObject Body(string name, params Type[] components)
    {
        GameObject g = Obj(name, null, components.Concat(new[] { typeof(SpriteRenderer) }).ToArray());
        g.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
        return g;
    }

    static GameObject Btn(GameObject parent, string name, UnityAction click)
    {
        GameObject g = Picture(parent, name);
        g.AddComponent<Button>().onClick.AddListener(click);
        return g;
    }

    static GameObject Hide(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }
}
