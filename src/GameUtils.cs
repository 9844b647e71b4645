using System.Collections.Generic;
using System.IO;
using UnityEngine;
using TORVILOR;

/// <summary>
/// The game's helpers: textures kept in the data folder, timecodes, language, hit tests and NGUI
/// reparenting, logs and asserts; and, as the scene's one instance, named events that one part adds
/// and another invokes.
/// </summary>
public class GameUtils : PrefabSingleton<GameUtils>
{
    readonly Dictionary<string, ED_Void> mEvents = new Dictionary<string, ED_Void>();

    #region Named events

    /// <summary>A later add under the same name replaces the handler.</summary>
    public void addEvent(string name, ED_Void handler)
    {
        mEvents[name] = handler;
    }

    public void invokEvent(string name)
    {
        ED_Void handler;
        if (mEvents.TryGetValue(name, out handler) && handler != null)
            handler();
        else
            Debug.LogWarning("GameUtils.invokEvent: nothing listens to " + name);
    }

    #endregion

    #region Textures in the data folder

    static string PersistentTexturePath(string name)
    {
        return Application.persistentDataPath + "/" + name + ".png";
    }

    /// <summary>Writes the texture as name.png in the data folder.</summary>
    public static bool SaveTextureToPersistent(Texture2D texture, string name)
    {
        if (texture == null)
            return false;
        File.WriteAllBytes(PersistentTexturePath(name), texture.EncodeToPNG());
        return true;
    }

    /// <summary>The texture saved under name, null when there is none.</summary>
    public static Texture2D GetTextureFrom(string name)
    {
        return GetTexture(PersistentTexturePath(name));
    }

    public static void RemoveTextureToPersistent(string name)
    {
        string path = PersistentTexturePath(name);
        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>The image file at path as a texture, null when there is none.</summary>
    public static Texture2D GetTexture(string path)
    {
        if (!File.Exists(path))
            return null;
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }

    #endregion

    #region Values

    /// <summary>"hh:mm:ss:ff" (or ';'-separated) at 30 frames a second, in seconds.</summary>
    public static float StringToTime(string time)
    {
        string[] f = time.Split(':', ';');
        return int.Parse(f[0]) * 3600f + int.Parse(f[1]) * 60f + int.Parse(f[2]) + int.Parse(f[3]) / 30f;
    }

    /// <summary>Whether value goes as far as limit in limit's direction.</summary>
    public static bool CompareAbs(float value, float limit)
    {
        return value * limit >= 0f && Mathf.Abs(value) >= Mathf.Abs(limit);
    }

    public static bool floatEquals(float a, float b)
    {
        return Mathf.Abs(a - b) < 0.0001f;
    }

    public static bool IsChinese()
    {
        return IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese;
    }

    #endregion

    #region Scene

    /// <summary>
    /// Whether the ray through the current touch, from the UI camera when ui is set or else the main
    /// camera, hits a collider of that name within distance. The collider is told by its name, so
    /// the layer that the caller names it on does not narrow the test.
    /// </summary>
    public static bool raycastHit(string name, bool ui, out RaycastHit hit, string layerName = null, float distance = Mathf.Infinity)
    {
        Camera camera = ui ? UICamera.mainCamera : Camera.main;
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        foreach (RaycastHit h in Physics.RaycastAll(ray, distance))
        {
            if (h.collider.name == name)
            {
                hit = h;
                return true;
            }
        }
        hit = new RaycastHit();
        return false;
    }

    public static GameObject FindNGUIGameObject(string name)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(WJNGUITools.GetActiveUIRootGameObject(), name);
    }

    /// <summary>A copy of the sprite under parent, at the sprite's place when keepPosition, with its collider when withCollider.</summary>
    public static UISprite CloneSprite(UISprite sprite, GameObject parent, bool keepPosition, bool withCollider)
    {
        UISprite clone = NGUITools.AddChild<UISprite>(parent);
        clone.name = sprite.name;
        clone.atlas = sprite.atlas;
        clone.spriteName = sprite.spriteName;
        clone.width = sprite.width;
        clone.height = sprite.height;
        clone.color = sprite.color;
        clone.depth = sprite.depth;
        clone.transform.localScale = sprite.transform.localScale;
        clone.transform.rotation = sprite.transform.rotation;
        if (keepPosition)
            clone.transform.position = sprite.transform.position;
        if (withCollider)
        {
            BoxCollider box = sprite.GetComponent<BoxCollider>();
            BoxCollider cloneBox = clone.gameObject.AddComponent<BoxCollider>();
            if (box != null)
            {
                cloneBox.center = box.center;
                cloneBox.size = box.size;
            }
            else
            {
                NGUITools.UpdateWidgetCollider(clone.gameObject);
            }
        }
        return clone;
    }

    /// <summary>Moves node under parent, in place when keepWorldPosition, with its top widget at depth.</summary>
    public static void AddChildToAnotherParent(GameObject node, GameObject parent, bool keepWorldPosition, int depth)
    {
        node.transform.SetParent(parent.transform, keepWorldPosition);
        node.layer = parent.layer;
        UIWidget top = node.GetComponent<UIWidget>();
        if (top != null)
            IncreaseZOrder(node, depth - top.depth, true);
    }

    /// <summary>Raises (or, when increase is false, lowers) the depth of every widget under go by amount.</summary>
    public static void IncreaseZOrder(GameObject go, int amount, bool increase)
    {
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            w.depth += increase ? amount : -amount;
    }

    #endregion

    #region Logs

    /// <summary>level 1 logs, 2 warns, 3 reports an error.</summary>
    public static void Log(string message, int level)
    {
        if (level >= 3)
            Debug.LogError(message);
        else if (level == 2)
            Debug.LogWarning(message);
        else
            Debug.Log(message);
    }

    public static void LogList<T>(IEnumerable<T> list, string title)
    {
        Debug.Log(title + string.Join(", ", list));
    }

    /// <summary>Logs message as an error when condition fails; returns condition.</summary>
    public static bool ASSERT(bool condition, string message)
    {
        if (!condition)
            Debug.LogError(message);
        return condition;
    }

    #endregion
}
