/*
 * Keeps one instance of each UI panel under this object, keyed by the GameObject's name. Awake
 * registers every existing child and closes it. A panel that is not a child is loaded from
 * Resources/UI and instantiated on its first request. GetUI activates a panel and reorders it
 * among its siblings; under a Canvas the last sibling draws over the others.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }
    internal Canvas Canvas
    {
        get
        {
            return GetComponent<Canvas>();
        }
    }
    Dictionary<string, GameObject> loadedUI = new Dictionary<string, GameObject>();
    private void Awake()
    {
        // Only the first UIManager becomes Instance; a later one still registers its own children
        // but cannot be reached through Instance.
        if (instance == null)
        {
            instance = this;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            string name = transform.GetChild(i).gameObject.name;
            if (!loadedUI.ContainsKey(name))
            {
                LoadUI(name);
                CloseUI(name);
            }
        }
    }
    AUIBase LoadUI(string name)
    {
        if (!loadedUI.ContainsKey(name))
        {
            GameObject uiGO;
            if (transform.Find(name) == null)
            {
                // The instance is renamed to the key, removing Unity's "(Clone)" suffix, so later
                // transform.Find(name) calls still find it.
                uiGO = Resources.Load<GameObject>("UI/" + name);
                if (uiGO != null)
                {
                    uiGO = Instantiate(uiGO, transform);
                    uiGO.name = name;
                }
            }
            else
            {
                uiGO = transform.Find(name).gameObject;
            }

            if (uiGO != null)
            {
                loadedUI.Add(name, uiGO);
            }
            else
            {
                return null;
            }
        }
        // Returns null if the panel has no AUIBase component.
        return loadedUI[name].GetComponent<AUIBase>();
    }

    // 获得
    internal AUIBase GetUI(string name)
    {
        AUIBase ui = LoadUI(name);
        // For a name that is neither a child nor a resource, LoadUI adds no entry, so this lookup
        // throws KeyNotFoundException.
        if (!loadedUI[name].activeInHierarchy)
        {
            loadedUI[name].SetActive(true);
        }
        // Moving the panel first places it behind its siblings; the onTop overload then moves it
        // last so it draws over them.
        loadedUI[name].transform.SetAsFirstSibling();
        return ui;
    }

    internal bool IsOpend(string name)
    {
        try
        {
            // An unregistered name throws KeyNotFoundException here, and the catch turns that into
            // false.
            return loadedUI[name].activeInHierarchy;
        }
        catch
        {
            return false;
        }
    }
    // 获得 并置顶
    internal AUIBase GetUI(string name, bool onTop)
    {
        AUIBase ui = GetUI(name);
        if (onTop)
        {
            loadedUI[name].transform.SetAsLastSibling();
        }
        return ui;
    }

    internal void CloseUI(string name)
    {
        if (loadedUI.ContainsKey(name))
            loadedUI[name].GetComponent<AUIBase>().Close();
    }
}
