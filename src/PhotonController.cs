/*
 * Connects to Photon and finds or creates a room whose name starts with the configured room hash.
 * Once in the room it drives the shared world: the master client seeds and keeps spawning food and
 * viruses, and a score panel is refreshed. Food lives in a dictionary keyed by x*1000 with y*1000
 * as value, filled on every client by the CreateFood RPC. Only food in the camera's grid groups
 * gets GameObjects, queued in renderFood and built a few per frame. Camera group changes also
 * switch which interest groups this client receives.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PhotonController : Photon.MonoBehaviour {
    public List<GameObject> players;
    /// <summary>
    /// Maps truncated x*1000 to truncated y*1000. Two food items whose scaled x truncates to the
    /// same integer cannot coexist.
    /// </summary>
    public Dictionary<int,int> food;

    public GameObject foodPref;

    private int groupCount;
    public int foodCount;
    private bool firstConnect = true;

    private int oldCameraGroup = -1;
    private int currentCameraGroup = -1;

    private List<Vector2> renderFood = new List<Vector2>();
    /// <summary>
    /// Grid groups whose food currently has GameObjects; CreateFood queues new food only for these
    /// groups.
    /// </summary>
    private List<int> renderGroup = new List<int>();

    public static PhotonController inst {
        get;
        private set;
    }

    void Start() {
        food = new Dictionary<int, int>();
        inst = this;

        groupCount = Parameters.inst.gridCols * Parameters.inst.gridRows;
        // Connects only from a freshly created peer; later reconnects come from UpdateRoom.
        if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated) {
            PhotonNetwork.ConnectUsingSettings(Parameters.inst.version);
        }

        Ngui.inst.LoadPanel.Visible = true;
        Ngui.inst.LoadPanel.LoadText = "Connecting to server...";

        StartCoroutine(UpdateRoom());
        StartCoroutine(RenderFood());

        StartCoroutine(RefreshScore());
        Debug.Log("Send Rate "+PhotonNetwork.sendRate);
        Debug.Log("Send Rate Serialeze " + PhotonNetwork.sendRateOnSerialize);
		PhotonNetwork.sendRate = 15;
		PhotonNetwork.sendRateOnSerialize = 10;
        
    }

    IEnumerator RefreshScore()
    {
        //init
        Ngui.inst.ScorePanel.Collection.Clear();
        // Ten fixed rows are created once; the loop below only rewrites them.
        for (int i = 0; i < 10; i++)
        {
            var item = new ScorePanelItem() { Name = String.Empty, Score = -1,VisibleBack = false };
            Ngui.inst.ScorePanel.Collection.Add(item);
        }

        while (true)
        {
            // Every 3 seconds players are sorted by descending score and the top ten are written
            // as "1. name"; rows with no player are blanked and hidden.
            PhotonPlayer[] roomPlayers = PhotonNetwork.playerList;
            Array.Sort(roomPlayers, new PlayerSortReverserClass());

            int numPlayers = roomPlayers.Length;

            for (int i = 0,count = Ngui.inst.ScorePanel.Collection.Count; i < count; i++)
            {
                var item = Ngui.inst.ScorePanel.Collection.GetItem(i);
                if (i < numPlayers)
                {
                    var photonPlayer = roomPlayers[i];
                    item.Name = String.Format("{0}. {1}",i+1,photonPlayer.name);
                    item.Score = photonPlayer.GetScore();
                    item.VisibleBack = true;
                }
                else
                {
                    item.Name = String.Empty;
                    item.VisibleBack = false;
                }
            }
            yield return new WaitForSeconds(3f);
        }
    }

    IEnumerator RenderFood() {
        while (true) {
            yield return null;

            // Builds at most 10 food objects per frame from the queue, oldest first. With 25
            // queued, it builds 10, 10 and then 5 over three frames.
            var foodToRender = renderFood.ToArray();
            if (foodToRender.Length > 10) {
                for (int i = 0; i < 10; i++) {
                    var posSet = foodToRender[i];
                    renderFood.Remove(posSet);
                    // The queued vector is already scaled by 1000, so its truncated x is the same
                    // dictionary key CreateFood used.
                    CreateFoodGO(posSet, (int)posSet.x);
                }
            } else if (foodToRender.Length > 0) {
                for (int i = 0; i < foodToRender.Length; i++) {
                    var posSet = foodToRender[i];
                    renderFood.Remove(posSet);
                    CreateFoodGO(posSet, (int)posSet.x);
                }
            }
        }
    }

    public void Disconnect() {
        if (PhotonNetwork.connected) {
            PhotonNetwork.Disconnect();
        }
    }

    public void SpawnFood() {
        // Only the master client spawns, up to 400 stored food entries. The RPC goes to all,
        // including the master itself.
        if (PhotonNetwork.isMasterClient && food.Count < 400) {
            var pos = (Vector2)Parameters.inst.GetRandomPosition(Parameters.inst.foodSize);
            photonView.RPC("CreateFood", PhotonTargets.All, pos);
        }
    }

    [RPC]
    private void CreateFood(Vector2 pos) {
        // The group is taken from the unscaled position. The vector is then truncated to
        // thousandths, e.g. (1.2345, 2.5) becomes key 1234 with value 2500.
        int foodGroup = Parameters.inst.GetGroup(pos);
        pos.x = (int)(pos.x * 1000);
        pos.y = (int)(pos.y * 1000);
        if (!food.ContainsKey((int)pos.x)) {
            food.Add((int)pos.x, (int)pos.y);
            if (renderGroup.Contains(foodGroup)) { 
                renderFood.Add(pos);
            }
        }
    }
    private void CreateFoodGO(Vector2 pos,int foodIndex) {
        // Undoes the x1000 scaling, so the object sits at the truncated position, e.g. (1.234,
        // 2.5). Food objects are parented here, which lets Update find them as children.
        pos.x = pos.x / 1000;
        pos.y = pos.y / 1000;
        GameObject food_go = (GameObject)Instantiate(foodPref, pos, Quaternion.identity);
        food_go.transform.parent = transform;
        food_go.GetComponent<Player>().foodIndex = foodIndex;
    }

    [RPC]
    public void DeleteFood(float posX,float posY,int foodIndex) {
        // Food objects are found by searching a 0.1 radius around the given position for colliders
        // tagged "Food". The dictionary entry is removed by its own key.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(new Vector2(posX, posY), 0.1f);
        foreach (var hitCollider in hitColliders) {
            if (hitCollider.GetComponent<Collider2D>().tag == "Food") {
                Transform[] tran = hitCollider.GetComponentsInChildren<Transform>();
                for (int i = 0; i < tran.Length; i++) {
                    Destroy(tran[i].gameObject);
                }
                Destroy(hitCollider);
            }
        }

        if (food.ContainsKey(foodIndex)) {
            food.Remove(foodIndex);
        }
    }

    void Update() {
        //group update
        if (players.Count == 0) {
            return;
        }

        currentCameraGroup = Parameters.inst.GetGroup(Camera.main.transform.position);
        if (oldCameraGroup != currentCameraGroup) {

            oldCameraGroup = currentCameraGroup;

            // Receiving is switched off for groups 1 to groupCount-1 and then on for the camera
            // groups; group 0 is left untouched.
            for (int i = 1; i < groupCount; ++i)  {
                PhotonNetwork.SetReceivingEnabled(i, false);
            }

            int[] camGroup = Parameters.inst.GetCameraGroups(false);

            foreach (KeyValuePair<int, int> item in food) { 
                Vector2 pos = new Vector2(item.Key, item.Value);
                var posset = new Vector2();
                posset.x = pos.x / 1000;
                posset.y = pos.y / 1000;

                int foodGroup = Parameters.inst.GetGroup(posset);

                if (camGroup.Contains(foodGroup)) {
                    // Groups already in renderGroup have their objects, so only food in newly
                    // visible groups is queued. renderGroup is updated after this loop for that
                    // reason.
                    if (renderGroup.Contains(foodGroup))
                    {
                        continue;
                    }
                    renderFood.Add(pos);
                }
            }

            //removeFood
            foreach (Transform foodTransform in transform) {
                int foodGroup = Parameters.inst.GetGroup(foodTransform.position);
                if (!camGroup.Contains(foodGroup)) {

                    if (renderGroup.Contains(foodGroup)) {
                        renderGroup.Remove(foodGroup);
                    }

                    Destroy(foodTransform.gameObject);
                }
            }

            foreach (int j in camGroup) {
                if (!renderGroup.Contains(j)) {
                    renderGroup.Add(j);
                }
            }
           
            foreach (int group in camGroup) {
                PhotonNetwork.SetReceivingEnabled(group, true);
            }
		}
    }

    /// <summary>
    /// Sends the new player every stored food position as a flat array [x0, y0, x1, y1, ...] in
    /// world units.
    /// </summary>
    public void OnPhotonPlayerConnected(PhotonPlayer player) {
        Debug.Log("OnPhotonPlayerConnected: " + player);
        float[] coords = new float[food.Count * 2];
        int v = 0;
        foreach (KeyValuePair<int, int> item in food) {
            Vector2 pos = new Vector2(item.Key,item.Value);
            coords.SetValue(pos.x / 1000, v);
            coords.SetValue(pos.y / 1000, v+1);
            v += 2;
        }
        photonView.RPC("CreateInitFood", player, coords);
    }

    [RPC]
    void CreateInitFood(float[] coords) {
        // Reads the array two values at a time; a trailing unpaired value is ignored. CreateFood
        // scales each pair by 1000 again.
        for (int i = 0; i + 1 < coords.Length; i++) {
            Vector2 vec = new Vector2(coords[i], coords[i + 1]);
            i++;
            CreateFood(vec);
        }
	}

    public void SpawnVirusRandomCheck() {
        if (PhotonNetwork.isMasterClient) {
            GameObject[] viruses = GameObject.FindGameObjectsWithTag("Virus");
            // Keeps up to six viruses: one more is spawned whenever fewer than six "Virus"-tagged
            // objects exist.
            if (viruses.Length < 6)  {
                SpawnVirusRandom();
            }
        }
    }
	
    public void SpawnVirusRandom() {
        if (PhotonNetwork.isMasterClient) {
            var pos = Parameters.inst.GetRandomPosition(Parameters.inst.virusStartSize);
            SpawnVirus(pos);
        }
    }
	
    public GameObject SpawnVirus(Vector3 pos) {
        if (PhotonNetwork.isMasterClient) {

            // A scene object belongs to the room instead of a player. Non-master clients get null.
            return PhotonNetwork.InstantiateSceneObject("VirusPrefab", pos, Quaternion.identity, 0, null);
        }

        return null;
	}

	public void SpawnPlayers(int initsize = 0) {
        // Spawns only inside a room and only when this client has no player yet. An initsize of 0
        // means the configured start size.
        if (PhotonNetwork.room != null && players.Count == 0) {
            GoogleAnalyticsV3.instance.LogEvent("Game", "Spawn Player", "-", 1);

            var pos = Parameters.inst.GetRandomPosition(Parameters.inst.playerStartSize);
            var player = CreatePlayer(pos);
            // Only the locally spawned jelly gets a PlayerController.
            player.AddComponent<PlayerController>();
            if (initsize == 0) {
                player.GetComponent<Player>().size = Parameters.inst.playerStartSize;
            } else {
                player.GetComponent<Player>().size = initsize;
            }
        }
	}

    public GameObject CreatePartOfPlayer(Vector3 pos)
    {
        return PhotonNetwork.Instantiate("PlayerPart", pos, Quaternion.identity, 0);
    }

	public GameObject CreatePlayer(Vector3 pos) {
        GameObject player = PhotonNetwork.Instantiate("PlayerJelly", pos, Quaternion.identity, 0);
        players.Add(player);
		return player;
	}

    IEnumerator UpdateRoom() {
        yield return new WaitForSeconds(0.1f);
        // Every 5 seconds the room list is requested while connected; otherwise a reconnect is
        // attempted.
        while (true) {
            if (PhotonNetwork.connected) {
                PhotonNetwork.GetRoomList();
            } else {
                PhotonNetwork.ConnectUsingSettings(Parameters.inst.version);
            }
            yield return new WaitForSeconds(5f);
        }
    }

    void OnReceivedRoomListUpdate() {
        Debug.Log("OnReceivedRoomListUpdate");
        Ngui.inst.LoadPanel.LoadText = "Room List Update";
        StartCoroutine(RefreshRoomList());
    }

    public IEnumerator RefreshRoomList() {
        Ngui.inst.LoadPanel.LoadText = "Refresh Room List";
        int count = 0;
         var rooms = PhotonNetwork.GetRoomList();
         foreach (RoomInfo room in rooms) {
             // Only rooms whose name before the first '_' equals roomHash are considered.
             string[] roomParameters = room.name.Split('_');

             if (Parameters.inst.roomHash != roomParameters[0]) {
                 continue;
             }

             // Each matching room with fewer than 10 players is tried in turn, with a 2 second
             // wait to see whether the join succeeded.
             if (room.playerCount < 10)  {
                 PhotonNetwork.JoinRoom(room.name);
                 Ngui.inst.LoadPanel.LoadText = "Join to room";
                yield return new WaitForSeconds(2f);
                if (PhotonNetwork.room != null) {
                    yield break;
                }
             }
        }
         Debug.Log("Count room "+count);
        // If 3 seconds after the list no room was joined, a new one is created.
        yield return new WaitForSeconds(3f);

        if (PhotonNetwork.room == null) {
            MyCreateRoom();
        }
    }

    private void MyCreateRoom() {
        Debug.Log("MyCreateRoom");
		Ngui.inst.LoadPanel.LoadText = "Create Room";
        // The room name is roomHash, '_', a random number below 10,000,000 and "r1", so
        // RefreshRoomList can match it by prefix.
        var hash = UnityEngine.Random.Range(0, 10000000) + "r1";
        PhotonNetwork.CreateRoom(Parameters.inst.roomHash + "_" + hash);
    }

    public void OnJoinedLobby() {
        Ngui.inst.LoadPanel.LoadText = "On Joined Lobby";
        Debug.Log("OnJoinedLobby()");
    }

    public void OnMasterClientSwitched(PhotonPlayer player) {
        Debug.Log("OnMasterClientSwitched: " + player);
    }

    public void OnJoinedRoom() {
        Ngui.inst.LoadPanel.Visible = false;
        Ngui.inst.LoadPanel.LoadText = String.Empty;

        Debug.Log("OnJoinedRoom");
        // Only the master's calls in the two seed methods do anything. Repeating spawns use the
        // configured delays, and the spawn dialog is checked every second.
        SpawnFirstFood();
        InvokeRepeating("SpawnFood", Parameters.inst.foodSpawnDelay, Parameters.inst.foodSpawnDelay);
        
        SpawnFirstVirus();
        InvokeRepeating("SpawnVirusRandomCheck", Parameters.inst.virusSpawnDelay, Parameters.inst.virusSpawnDelay);

        InvokeRepeating("OpenSpawnDialog",1f,1f);
    }

    public void OpenSpawnDialog() {
        // Opens the start dialog only when this client has no player and the dialog is not already
        // showing.
        if (PhotonNetwork.room != null && players.Count == 0 && !UIController.inst.startDialog.isActiveAndEnabled) {
            UIController.inst.startDialog.OpenUI();
        }
    }

    private void SpawnFirstFood() {
        // CreateFood is called directly here, so the seeding runs only on this client. Positions
        // whose key already exists are skipped, and nothing is seeded once 100 entries exist.
        if (PhotonNetwork.isMasterClient && food.Count < 100) {
            for (int i = 0; i < Parameters.inst.foodStartCount; i++) {
                var pos = Parameters.inst.GetRandomPosition(Parameters.inst.foodSize);
                int d;
                if (food.TryGetValue((int)(pos.x * 1000), out d)) {
                    continue;
                }
                CreateFood(pos);
            }
        }
    }

    private void SpawnFirstVirus() {
		if (PhotonNetwork.isMasterClient) {
			for (int i = 0; i < Parameters.inst.virusStartCount; i++) {
				SpawnVirusRandom();
			}
		}
	}

    public void OnPhotonCreateRoomFailed() { 
        Debug.Log("OnPhotonCreateRoomFailed got called. This can happen if the room exists (even if not visible). Try another room name.");
    }

    public void OnPhotonJoinRoomFailed() {
        Debug.Log("OnPhotonJoinRoomFailed got called. This can happen if the room is not existing or full or closed.");
    }

    public void OnPhotonRandomJoinFailed() {
        Debug.Log("OnPhotonRandomJoinFailed got called. Happens if no room is available (or all full or invisible or closed). JoinrRandom filter-options can limit available rooms.");
    }

    public void OnCreatedRoom() { 
        Debug.Log("OnCreatedRoom");
    }

    public void OnDisconnectedFromPhoton() {
        Debug.Log("Disconnected from Photon.");
        // Local players and food are dropped so that a later spawn and sync start empty.
        players.Clear();
        food.Clear();
        Ngui.inst.LoadPanel.Visible = true;
        Ngui.inst.LoadPanel.LoadText = "Disconnect from server";
        if (UIController.inst.startDialog.isActiveAndEnabled) {
            UIController.inst.startDialog.CloseUI();
        }

        if (UIController.inst.mainMenu.isActiveAndEnabled) {
            UIController.inst.mainMenu.CloseUI();
        }
    }

    public void OnFailedToConnectToPhoton(object parameters) {
       Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters + " ServerAddress: " + PhotonNetwork.networkingPeer.ServerAddress);
    }

    public void OnLeftRoom() {
        Debug.Log("OnLeftRoom (local)");
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info) {
        Debug.Log("OnPhotonInstantiate "+info.sender);
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player) {
        Debug.Log("OnPlayerDisconneced: " + player);
    }

    public void OnFailedToConnectToPhoton() {
        Debug.Log("OnFailedToConnectToPhoton");
    }
    

}

/// <summary>
/// Orders players by descending score: y minus x is positive when y scores more, so y sorts first.
/// </summary>
public class PlayerSortReverserClass : System.Collections.IComparer
{
    int System.Collections.IComparer.Compare(object x, object y)
    {
        return ((y as PhotonPlayer).GetScore()) - ((x as PhotonPlayer).GetScore());
    }
}
