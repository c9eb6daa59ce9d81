/*
 * xUnit tests drive the game through helpers that set up a scene (Scene.Start, InRoom, Spawn),
 * advance game time (Scene.Run, Host.Step) and script other players and server messages
 * (PhotonServer.Join, Move, Rpc). Each test then checks scene objects, network state and HUD
 * panels. Each starts with one setup call before reading shared singletons such as
 * PhotonController.inst and Parameters.inst.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's own: rooms, food, viruses, cells, camera, HUD and syncing.
public class GameTests
{
    /// <summary>
    /// Only active objects tagged Player are searched, since FindGameObjectsWithTag skips inactive
    /// ones. Each is expected to carry a PhotonView with an owner, and null comes back when no
    /// owner name matches.
    /// </summary>
    static Player Cell(string owner)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
            if (go.GetComponent<PhotonView>().owner.name == owner) return go.GetComponent<Player>();
        return null;
    }

    [Fact]
    public void Connects_CreatesARoomOfThisVersion_AndFindsItAgainAfterADisconnect()
    {
        Scene.Start();
        // The load text is read before any time has passed, and the panel must be hidden once the
        // six seconds have run.
        Assert.Equal("Connecting to server...", Ngui.inst.LoadPanel.LoadText);
        Scene.Run(6f);
        string room = PhotonNetwork.room.name;
        Assert.StartsWith(Parameters.inst.roomHash + "_", room);
        Assert.False(Ngui.inst.LoadPanel.Visible);

        // Ann gives the room a second player. The same room name and two players after the
        // disconnect show the client came back into that room, not a new one.
        PhotonServer.Join("Ann", 0);
        Scene.Run(0.1f);
        PhotonController.inst.Disconnect();
        Scene.Run(10f);
        Assert.Equal(room, PhotonNetwork.room.name);
        Assert.Equal(2, PhotonNetwork.playerList.Length);
    }

    [Fact]
    public void MasterSpawnsFood_SendsItToAJoiner_ShowsWhatIsNearTheCamera_AndRemovesWhatIsEaten()
    {
        Scene.Spawn(10);
        // The count is only a lower bound, so the exact spawn count may change without failing the
        // test.
        Assert.True(PhotonController.inst.food.Count > 290);
        Assert.Contains("RPC CreateInitFood to Ann: float[", Scene.Output(() => { PhotonServer.Join("Ann", 0); Scene.Run(0.1f); }));

        int[] seen = Parameters.inst.GetCameraGroups(false);
        HashSet<int> shown = new HashSet<int>();
        foreach (Transform food in PhotonController.inst.transform)
            shown.Add(food.GetComponent<Player>().foodIndex);
        int near = 0;
        foreach (KeyValuePair<int, int> food in PhotonController.inst.food)
        {
            // Food keys and values are positions times 1000. Key 2500 with value -1200 gives (2.5,
            // -1.2), whose group must be among the camera's for the food to need a shown child.
            if (Array.IndexOf(seen, Parameters.inst.GetGroup(new Vector2(food.Key, food.Value) / 1000f)) < 0) continue;
            Assert.Contains(food.Key, shown);
            near++;
        }
        // This proves the loop checked at least one food rather than passing on none.
        Assert.True(near > 0);

        Player eaten = PhotonController.inst.transform.GetChild(0).GetComponent<Player>();
        eaten.DeleteMine();
        Scene.Run(0.1f);
        Assert.False(PhotonController.inst.food.ContainsKey(eaten.foodIndex));
        // The eaten food must leave the food map and be destroyed, and == null counts a destroyed
        // object as null.
        Assert.True(eaten == null);
    }

    [Fact]
    public void VirusesAreSpawnedAtTheStart_AndToppedUpToSix()
    {
        Scene.InRoom();
        Assert.Equal(Parameters.inst.virusStartCount, GameObject.FindGameObjectsWithTag("Virus").Length);
        // Three spawn delays plus a margin reach six. One more delay leaving six shows that six is
        // a ceiling.
        Scene.Run(Parameters.inst.virusSpawnDelay * 3f + 0.5f);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Virus").Length);
        Scene.Run(Parameters.inst.virusSpawnDelay);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Virus").Length);
    }

    [Fact]
    public void StartDialogOpensInARoomWithoutACell_KeepsTheName_AndPlaySpawnsTheCell()
    {
        Scene.InRoom();
        Assert.True(UIController.inst.startDialog.isActiveAndEnabled);
        Scene.Get<UILabel>("NameInput").text = "Bob";
        // The Play button is clicked through an OnClick message, so the name typed into NameInput
        // must be saved and a cell created.
        Host.Find("Play").SendMessage("OnClick");
        Scene.Run(1f);
        Assert.Equal("Bob", PhotonNetwork.playerName);
        Assert.Single(PhotonController.inst.players);
        Assert.Equal("Bob", Ngui.inst.NamePanel.Collection.GetItem(0).Name);
        Assert.False(UIController.inst.startDialog.isActiveAndEnabled);
    }

    [Fact]
    public void ThePointerSteersTheCellWhilePressed_AndItStopsAtTheLastTarget()
    {
        Player cell = Scene.Spawn(10);
        Vector3 start = cell.transform.position;
        GameController game = Scene.Get<GameController>("GameController");
        game.OnPress();
        Input.mousePosition = new Vector3(960f, 320f, 0f);
        Scene.Run(0.5f);
        game.OnRelease();
        // The pointer at (960, 320) must steer the cell straight right. It gains more than 2 in x,
        // and y stays equal to three decimals.
        Assert.True(cell.transform.position.x > start.x + 2f);
        Assert.Equal(start.y, cell.transform.position.y, 3);

        Scene.Run(3f);
        Vector3 stopped = cell.transform.position;
        Scene.Run(1f);
        // Assert.Equal on Vector3 uses the struct's default Equals, not its tolerant ==. The cell
        // must not move at all in that second.
        Assert.Equal(stopped, cell.transform.position);
    }

    [Fact]
    public void TheJoystickSteersTheCell_AndLettingGoStopsIt()
    {
        Player cell = Scene.Spawn(10);
        Vector3 start = cell.transform.position;
        // Fifteen frames of straight-up joystick input must lift the cell over one unit with x
        // unchanged.
        for (int i = 0; i < 15; i++)
        {
            Host.Find("Joystick").SendMessage("OnJoystick", new Vector2(0f, 1f));
            Host.Step();
        }
        Assert.True(cell.transform.position.y > start.y + 1f);
        Assert.Equal(start.x, cell.transform.position.x, 3);

        // After 0.1 s without input the cell must already be still.
        Scene.Run(0.1f);
        Vector3 stopped = cell.transform.position;
        Scene.Run(1f);
        Assert.Equal(stopped, cell.transform.position);
    }

    [Fact]
    public void SplittingHalvesACellBigEnough_AndLeavesOneTooSmallWhole()
    {
        Player cell = Scene.Spawn(40);
        int size = cell.size;
        Scene.Get<GameController>("GameController").Delenie();
        Scene.Run(0.1f);
        Assert.Equal(2, GameController.numPlayers);
        Player part = GameObject.FindGameObjectsWithTag("Player")[1].GetComponent<Player>();
        // The new part gets the rounded-down half and the old cell keeps the rest. Size 41 gives
        // 20 and 21. Index 1 is the second Player object in Host.objects order.
        Assert.Equal(size / 2, part.size);
        Assert.Equal(size - size / 2, cell.size);

        // Both cells are pushed below splitSizeMin, so a second split must leave the count at two.
        cell.size = part.size = Parameters.inst.splitSizeMin - 1;
        Scene.Get<GameController>("GameController").Delenie();
        Scene.Run(0.1f);
        Assert.Equal(2, GameController.numPlayers);
    }

    [Fact]
    public void EjectingMassShrinksACellBigEnough_AndPutsFoodAheadOfIt()
    {
        Player cell = Scene.Spawn(40);
        int size = cell.size;
        GameController.lastDir = new Vector2(1f, 0f);
        Scene.Get<GameController>("GameController").CreateMass();
        Assert.Equal(size - Parameters.inst.ejectSize, cell.size);
        // The food lands one cell scale ahead along lastDir and is keyed by its x times 1000. An x
        // of 1.25 with scale 0.5 gives key 1750.
        Vector2 ahead = (Vector2)cell.transform.position + GameController.lastDir * cell.scale;
        Assert.True(PhotonController.inst.food.ContainsKey((int)(ahead.x * 1000)));

        // Below ejectSizeMin, ejecting must leave the size untouched.
        cell.size = Parameters.inst.ejectSizeMin - 1;
        Scene.Get<GameController>("GameController").CreateMass();
        Assert.Equal(Parameters.inst.ejectSizeMin - 1, cell.size);
    }

    [Fact]
    public void EatingFoodGrowsTheCell_AndAnEatenCellIsDestroyedAndTheDialogReopens()
    {
        Player cell = Scene.Spawn(10);
        int size = cell.size;
        Vector2 near = (Vector2)cell.transform.position + new Vector2(0.3f, 0f);
        // Food 0.3 to the right must be eaten within 0.2 s, adding 1 to the size and leaving the
        // food map.
        PhotonController.inst.photonView.RPC("CreateFood", PhotonTargets.All, near);
        Scene.Run(0.2f);
        Assert.Equal(size + 1, cell.size);
        Assert.False(PhotonController.inst.food.ContainsKey((int)(near.x * 1000)));

        UIController.inst.startDialog.CloseUI();
        Scene.Run(1f);
        // The server's DestroyMine call on the cell's view must destroy it, zero the cell count
        // and reopen the start dialog closed above.
        PhotonServer.Rpc(cell.photonView.viewID, "DestroyMine");
        Scene.Run(2f);
        Assert.True(cell == null);
        Assert.Equal(0, GameController.numPlayers);
        Assert.True(UIController.inst.startDialog.isActiveAndEnabled);
    }

    [Fact]
    public void TheCameraFollowsAndZooms_AndTheScoreLabelAndOnlineScoreFollowTheSize()
    {
        Player cell = Scene.Spawn(10);
        Camera cam = Camera.main;
        // The casts drop z, so only x and y must match exactly.
        Assert.Equal((Vector2)cell.transform.position, (Vector2)cam.transform.position);
        float small = cam.orthographicSize;
        Assert.Equal(cell.size.ToString(), Scene.Get<UILabel>("ScoreLabel").text);
        // The online score starts at 0 while the label already shows the size. After the size
        // becomes 200, both follow it and the camera zooms out.
        Assert.Equal(0, PhotonNetwork.player.GetScore());

        cell.size = 200;
        Scene.Run(0.1f);
        Assert.True(cam.orthographicSize > small);
        Assert.Equal(cell.size.ToString(), Scene.Get<UILabel>("ScoreLabel").text);
        Assert.Equal(cell.size, PhotonNetwork.player.GetScore());
    }

    [Fact]
    public void TheTopTenListsTheRoomByScore()
    {
        Scene.InRoom();
        PhotonNetwork.playerName = "Bob";
        PhotonServer.Join("Ann", 100);
        PhotonServer.Join("Cid", 500);
        Scene.Run(3.5f);
        // Cid with 500 ranks above Ann with 100 and Bob last. The fourth slot hides its back
        // because only three players are in the room.
        Assert.Equal("1. Cid", Ngui.inst.ScorePanel.Collection.GetItem(0).Name);
        Assert.Equal("2. Ann", Ngui.inst.ScorePanel.Collection.GetItem(1).Name);
        Assert.Equal("3. Bob", Ngui.inst.ScorePanel.Collection.GetItem(2).Name);
        Assert.False(Ngui.inst.ScorePanel.Collection.GetItem(3).VisibleBack);
    }

    [Fact]
    public void NamesShowOverPlayersCells()
    {
        Scene.InRoom();
        PhotonServer.Join("Ann", 0, new Vector2(2f, 2f), 30);
        Scene.Run(0.2f);
        NamePanelItem name = Ngui.inst.NamePanel.Collection.Find(item => item.Name == "Ann");
        // Ann's name item sits on her cell's position with z at 0, and her cell has the size she
        // joined with.
        Assert.Equal(new Vector3(2f, 2f, 0f), name.Position);
        Assert.Equal(30, Cell("Ann").size);
    }

    [Fact]
    public void OwnCellsSendSizeAndPositionInTheirGroup_OthersFollowWhatArrivesAndHideWithout()
    {
        Player mine = Scene.Spawn(10);
        PhotonStream stream = new PhotonStream(true, null);
        // The serializer on a writing stream must write the size and then the 2D position, in that
        // order, and set the view's group from the position.
        Host.Call(mine.GetComponent<NetworkJelly>(), "OnPhotonSerializeView", stream, new PhotonMessageInfo());
        Assert.Equal(new object[] { mine.size, (Vector2)mine.transform.position }, stream.ToArray());
        Assert.Equal(Parameters.inst.GetGroup(mine.transform.position), mine.photonView.group);

        PhotonServer.Join("Ann", 0, new Vector2(2f, 2f), 30);
        Scene.Run(0.2f);
        PhotonServer.Move("Ann", new Vector2(3f, 2f), 40);
        Scene.Run(0.5f);
        Player ann = Cell("Ann");
        // Half a second after the move, Ann's cell is past the midpoint toward (3, 2) and takes
        // size 40.
        Assert.True(ann.transform.position.x > 2.5f);
        Assert.Equal(40, ann.size);
        Scene.Run(2f);
        // Two seconds without updates must disable her cell and hide its first child.
        Assert.False(ann.enabled);
        Assert.False(ann.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ADisconnectShowsOnTheLoadPanel_AndClosesTheDialogs()
    {
        Scene.InRoom();
        UIController.inst.mainMenu.OpenUI();
        Scene.Run(2f);
        // The Disconnect message goes to PhotonController while the main menu is open. The load
        // panel must then show the disconnect text, and both dialogs must be inactive.
        Host.Find("PhotonController").SendMessage("Disconnect");
        Scene.Run(1.5f);
        Assert.True(Ngui.inst.LoadPanel.Visible);
        Assert.Equal("Disconnect from server", Ngui.inst.LoadPanel.LoadText);
        Assert.False(UIController.inst.startDialog.gameObject.activeSelf);
        Assert.False(UIController.inst.mainMenu.gameObject.activeSelf);
    }
}
