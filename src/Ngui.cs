using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD's view model: PhotonController fills the load panel and the room's top ten, each Player
/// its name over its cell; the HUD's widgets show what is here.
/// </summary>
public class Ngui : MonoBehaviour
{
    public static Ngui inst;

    public LoadPanel LoadPanel = new LoadPanel();
    public ItemsPanel<ScorePanelItem> ScorePanel = new ItemsPanel<ScorePanelItem>();
    public ItemsPanel<NamePanelItem> NamePanel = new ItemsPanel<NamePanelItem>();

    void Awake()
    {
        inst = this;
    }
}

public class LoadPanel
{
    public bool Visible;
    public string LoadText = "";
}

public class ItemsPanel<T>
{
    public ItemsCollection<T> Collection = new ItemsCollection<T>();
}

public class ItemsCollection<T> : List<T>
{
    public T GetItem(int index)
    {
        return this[index];
    }
}

public class ScorePanelItem
{
    public string Name;
    public int Score;
    public bool VisibleBack;
}

/// <summary>
/// A name shown over a cell: the world position the HUD's camera places it at.
/// </summary>
public class NamePanelItem
{
    public string Name;
    public Vector3 Position;
    public Camera Cam;
}
