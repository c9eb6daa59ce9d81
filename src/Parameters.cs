using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every tuning value the scripts read, and the board's grid math. The board spans ±sizeBoard on x
/// and y, cut into gridCols × gridRows interest groups numbered row*gridCols+col from 0.
/// </summary>
public class Parameters : MonoBehaviour
{
    public static Parameters inst;
    public static Rect tempRect = new Rect();

    public string version = "1.0";
    public string roomHash = "cells1";
    public Camera nguiCam;

    public float sizeBoard = 20f;
    public int gridCols = 4;
    public int gridRows = 4;

    public int foodSize = 1;
    public int foodStartCount = 300;
    public float foodSpawnDelay = 0.5f;

    public int virusStartSize = 100;
    public int virusStartCount = 3;
    public float virusSpawnDelay = 5f;

    public int playerStartSize = 10;
    public int playerSizeMax = 1000;
    public float playerSpeedMin = 2f;
    public float playerSpeedMax = 10f;
    public float playerScaleMax = 20f;
    // Share of playerScaleMax by share of playerSizeMax: size 10 is 1 unit across, 1000 is 20.
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.01f, 0.05f), new Keyframe(0.1f, 0.2f), new Keyframe(1f, 1f));
    // A cell splits, or ejects ejectSize of its mass, only from these sizes on.
    public int splitSizeMin = 20;
    public int ejectSizeMin = 20;
    public int ejectSize = 5;

    public float cameraSizeMin = 8f;
    public float cameraSizeMax = 30f;
    public float cameraPortrait = 4f;

    void Awake()
    {
        inst = this;
    }

    public float GetScaleBySize(int size)
    {
        return playerScaleMax * scaleCurve.Evaluate((float)size / playerSizeMax);
    }

    /// <summary>
    /// A random point that keeps a cell of that size whole on the board.
    /// </summary>
    public Vector3 GetRandomPosition(int size)
    {
        float edge = sizeBoard - GetScaleBySize(size) * 0.5f;
        return new Vector3(Random.Range(-edge, edge), Random.Range(-edge, edge), 0f);
    }

    /// <summary>
    /// The group under the point; points off the board count for the nearest edge's group.
    /// </summary>
    public int GetGroup(Vector2 point)
    {
        return GetRow(point.y) * gridCols + GetCol(point.x);
    }

    int GetCol(float x)
    {
        return Mathf.Clamp((int)((x + sizeBoard) / (sizeBoard * 2f) * gridCols), 0, gridCols - 1);
    }

    int GetRow(float y)
    {
        return Mathf.Clamp((int)((y + sizeBoard) / (sizeBoard * 2f) * gridRows), 0, gridRows - 1);
    }

    /// <summary>
    /// Every group the rect touches, row by row.
    /// </summary>
    public int[] GetGroups(Rect rect)
    {
        List<int> groups = new List<int>();
        for (int row = GetRow(rect.yMin), rowMax = GetRow(rect.yMax); row <= rowMax; row++)
        {
            for (int col = GetCol(rect.xMin), colMax = GetCol(rect.xMax); col <= colMax; col++)
            {
                groups.Add(row * gridCols + col);
            }
        }
        return groups.ToArray();
    }

    /// <summary>
    /// The groups under the main camera's view; widened by one group on each side when asked.
    /// </summary>
    public int[] GetCameraGroups(bool widen)
    {
        Camera cam = Camera.main;
        float height = cam.orthographicSize * 2f;
        float width = height * Screen.width / Screen.height;
        if (widen)
        {
            width += sizeBoard * 4f / gridCols;
            height += sizeBoard * 4f / gridRows;
        }
        Rect view = new Rect(0f, 0f, width, height);
        view.center = cam.transform.position;
        return GetGroups(view);
    }

    public static bool CompareArrays(int[] a, int[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }
}
