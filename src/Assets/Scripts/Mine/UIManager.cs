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
        return loadedUI[name].GetComponent<AUIBase>();
    }

    // 获得
    internal AUIBase GetUI(string name)
    {
        AUIBase ui;
        ui = LoadUI(name);
        if (!loadedUI[name].activeInHierarchy)
        {
            loadedUI[name].SetActive(true);
        }
        loadedUI[name].transform.SetAsFirstSibling();
        return ui;
    }

    internal bool IsOpend(string name)
    {
        try
        {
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
        AUIBase ui;
        ui = GetUI(name);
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


public class Entry : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "AnalyticsEntry"))
        {
            Application.LoadLevel("AnalyticsEntry");
        }

        if (GUI.Button(new Rect(150, 300, 500, 100), "Push"))
        {
            Application.LoadLevel("PushDemo");
        }

        if (GUI.Button(new Rect(150, 500, 500, 100), "Social"))
        {
            Application.LoadLevel("SocialDemo");
        }
    }
}

public class AnalyticsEntry : MonoBehaviour
{
    private void Start()
    {
        Umeng.Analytics.Start();
        Umeng.Analytics.SetLogEnabled(true);
    }
    private void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "Dplus"))
        {
            Application.LoadLevel("Dplus");
        }
        if (GUI.Button(new Rect(150, 300, 500, 100), "Game"))
        {
            Application.LoadLevel("Game");
        }
        if (GUI.Button(new Rect(150, 500, 500, 100), "back"))
        {
            Application.LoadLevel("UmengDemo");
        }
    }
}
