/*
 * Tracks the local player's pieces in a static list, turns joystick or mouse input into a shared
 * target point, and frames the camera around all pieces. Update reads joysticDelta, which
 * JoysticController writes, and sets mousePosition, speedCoef and lastDir relative to the largest
 * piece. LateUpdate then finds the bounding rect of all pieces, sums their sizes for the score,
 * and sizes the orthographic camera from the rect's larger side. sizeAll, measured in LateUpdate,
 * sets how far the joystick target reaches in the next frame's Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances and the static helpers share one list of pieces, kept by AddPlayer
    /// and RemovePlayer.
    /// </summary>
    private static List<Player> players = new List<Player>();
    public static Vector2 mousePosition = Vector2.zero;
    public static Vector2 joysticDelta = Vector2.zero;
    public static float speedCoef = 1f; 
    public static Vector2 lastDir = Vector2.zero;
    public static Rect rect = new Rect();
    public int sizeOfPlayers;
    public GameObject board;
    public int lastScore;

    void Start()
    {
        board.transform.localScale = new Vector3(Parameters.inst.sizeBoard*2, Parameters.inst.sizeBoard*2, 1f);
    }

    public static int numPlayers
    {
        get { return players.Count; }
    }

    public static void AddPlayer(Player pl)
    {
        players.Add(pl);
        
        if (players.Count == 1)
        {
        	// The first piece added puts the target on its own position rather than at
        	// Vector2.zero.
        	mousePosition = pl.transform.position;
        }
    }
    
    public static void RemovePlayer(Player pl)
    {
        players.Remove(pl);
    }
    
    public void Delenie()
    {
        Debug.Log("Delenie");
    
        for (int i = 0, cnt = players.Count; i < cnt; i++)
        {
            players[i].GetComponent<PlayerController>().ButtonW();
        }
    }

    public void CreateMass()
    {
        Debug.Log("CreateMass");

        for (int i = 0, cnt = players.Count; i < cnt; i++)
        {
            players[i].GetComponent<PlayerController>().ButtonSpace();
        }
    }

    /// <summary>
    /// A linear scan returns the first piece with the largest size, so ties keep the earlier piece;
    /// an empty list gives null.
    /// </summary>
    Player GetMostPlayer()
    {
        if (players.Count > 0)
        {
            Player pl = players[0];
            for (int i = 1, cnt = players.Count; i < cnt; i++)
            {
                if (players[i].size > pl.size)
                {
                    pl = players[i];
                }
            }
            return pl;
        }
        return null;
    }

    Vector2 GetMassCenter()
    {
        Player pl = GetMostPlayer();
        if (pl != null)
        {
            return pl.transform.position;
        }
        return Vector2.zero;
    }

    float sizeAll;
    bool isJoystickPressed;
    bool isPress;

    void Update()
    {
        Vector2 massCenter = GetMassCenter();
        // joysticDelta is cleared at the end of this branch, so it must be written again each
        // frame to stay active.
        if (joysticDelta != Vector2.zero)
        {    
        	float length = 0f;
            speedCoef = joysticDelta.magnitude;
        	// Magnitudes of 0.2 or less put the target on the mass center at full speed; e.g.
        	// magnitude 0.5 with sizeAll 4 gives a target 2 units out at speedCoef 0.5.
        	if (speedCoef > 0.2f)
        	{
        		length = sizeAll * speedCoef;
        	}
        	else
        	{
        		speedCoef = 1f;
        	}
        	mousePosition = massCenter + joysticDelta.normalized * length;
            joysticDelta = Vector2.zero;
          	isJoystickPressed = true;
          	lastDir = (mousePosition-massCenter).normalized;
        }
        else
        {
            // When joystick input stops, the target is reset to the mass center once, so the last
            // joystick target is not kept.
            if (isJoystickPressed)
            {
                isJoystickPressed = false;
                mousePosition = massCenter;
            }
            
        	if (isPress)
        	{
                speedCoef = 1f;
                
    	    	Vector3 mouse = Input.mousePosition;
    	    	// ScreenToWorldPoint needs a depth, and z 10 sets the distance from the camera.
    	    	mouse.z = 10;
    	    	mousePosition = Camera.main.ScreenToWorldPoint(mouse);
          		lastDir = (mousePosition-massCenter).normalized;
          	}
          		
        }
    }

    public void OnPress()
    {
        isPress = true;
    }

    public void OnRelease()
    {
        isPress = false;
    }

    int lastsize = 0;

    void LateUpdate()
    {
    	RefreshCamera();
    }

    public static bool IsMinePlayer(Player pl)
    {
        for (int i = 0, cnt = players.Count; i < cnt; i++)
        {
            if (players[i] == pl)
            {
                return true;
            }
        }
        return false;
    }

    void RefreshCamera()
    {
        if (players.Count == 0)
            return;

        Player pl = players[0];
        Vector2 pos = pl.transform.position;
        // scale is used as the piece's width, so each piece spans pos plus or minus scale/2.
        float offset = pl.scale * 0.5f;
        rect = new Rect(pos.x-offset, pos.y-offset, offset*2, offset*2);
        sizeOfPlayers = pl.size;

        for (int i = 1, cnt = players.Count; i < cnt; i++)
        {
            pl = players[i];
            offset = pl.scale * 0.5f;
            pos = pl.transform.position;
            // Setting each edge keeps the opposite edge fixed, so the rect grows to enclose every
            // piece.
            rect.xMin = Mathf.Min(pos.x-offset, rect.xMin);
            rect.xMax = Mathf.Max(pos.x+offset, rect.xMax);
            rect.yMin = Mathf.Min(pos.y-offset, rect.yMin);
            rect.yMax = Mathf.Max(pos.y+offset, rect.yMax);
            sizeOfPlayers += pl.size;
        }
        
        // The label is rewritten only when the total changes.
        if (lastsize != sizeOfPlayers)
        {
            lastsize = sizeOfPlayers;
            UINewsTicker.inst.labelScore.text = lastsize.ToString();
        }

        // обновляем скор в онлайне при существенном изменении
        if (Mathf.Abs(sizeOfPlayers - lastScore) > 50)
        {
            // lastScore holds the last value sent, so a total going from 0 to 60 is sent, while
            // one going from 20 to 60 is not.
            lastScore = sizeOfPlayers;
            PhotonNetwork.player.SetScore(sizeOfPlayers);
        }

        // Update reads this on the next frame as the joystick reach.
        sizeAll = Mathf.Max(rect.size.x, rect.size.y);
        
        // calc camera size
        float sizeMin = Parameters.inst.cameraSizeMin;
        float sizeMax = Parameters.inst.cameraSizeMax;
        // Portrait screens add cameraPortrait to both camera size bounds.
        if (Screen.width < Screen.height)
        {
            sizeMin += Parameters.inst.cameraPortrait;
            sizeMax += Parameters.inst.cameraPortrait;
        }

        // Mathf.Lerp clamps t to 0..1, so once sizeAll reaches playerScaleMax the camera stays at
        // sizeMax.
        Camera.main.orthographicSize = Mathf.Lerp(sizeMin, sizeMax, sizeAll/Parameters.inst.playerScaleMax); 
        Vector3 cameraPosition = rect.center;
        // Keeping the camera's own z makes only x and y follow the rect center.
        cameraPosition.z = Camera.main.transform.position.z;
        Camera.main.transform.position = cameraPosition;
    }

}
