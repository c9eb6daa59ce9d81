/*
 * Checks the game's rules against a rebuilt scene. It covers how board points map to numbered grid
 * groups, where random spawns land, how a cell's size is clamped and drives its scale, how players
 * rank by score, how joystick tilt becomes a target and a speed, how the camera rect follows this
 * client's cells, and which arriving cells are eaten. Every test that touches the board first
 * calls Scene.Start or Scene.Spawn.
 */
using System;
using UnityEngine;
using Xunit;

// The rules the game rests on: the board's grid, cell sizes, the score order, steering, the
// camera's rect and what a cell may eat.
public class RuleTests
{
    [Fact]
    public void GroupsNumberTheBoardsCellsRowByRow_ClampingPointsOffTheBoard()
    {
        Scene.Start();
        Parameters p = Parameters.inst;
        // Groups count row by row from the lower-left cell. A point past the lower-left corner
        // clamps to group 0, and one far past the upper-right clamps to the last group.
        Assert.Equal(0, p.GetGroup(new Vector2(-20f, -20f)));
        Assert.Equal(p.gridCols - 1, p.GetGroup(new Vector2(19.9f, -20f)));
        Assert.Equal(p.gridCols * p.gridRows - 1, p.GetGroup(new Vector2(100f, 100f)));
        // x = -100 clamps to column 0 while y = 0 falls in row 2, so the group is twice the column
        // count.
        Assert.Equal(2 * p.gridCols, p.GetGroup(new Vector2(-100f, 0f)));
        // These literals fit a 4 by 4 grid of 10-unit cells from -20 to 20. The 2 by 2 rect spans
        // columns 1 and 2 of rows 1 and 2, giving 5, 6, 9 and 10, and a rect off the board clamps
        // to the single group 15.
        Assert.Equal(new[] { 5, 6, 9, 10 }, p.GetGroups(new Rect(-1f, -1f, 2f, 2f)));
        Assert.Equal(new[] { 15 }, p.GetGroups(new Rect(30f, 30f, 1f, 1f)));
    }

    [Fact]
    public void CompareArraysWantsTheSameItemsInTheSameOrder()
    {
        Assert.True(Parameters.CompareArrays(new[] { 1, 2 }, new[] { 1, 2 }));
        Assert.False(Parameters.CompareArrays(new[] { 1, 2 }, new[] { 2, 1 }));
        Assert.False(Parameters.CompareArrays(new[] { 1, 2 }, new[] { 1, 2, 3 }));
    }

    [Fact]
    public void RandomPositionsKeepTheWholeCellOnTheBoard()
    {
        Scene.Start();
        Parameters p = Parameters.inst;
        // The centre may come no nearer the board's edge than half the largest cell's scale, so
        // the whole cell stays on the board.
        float edge = p.sizeBoard - p.GetScaleBySize(p.playerSizeMax) / 2f;
        for (int i = 0; i < 200; i++)
        {
            Vector3 pos = p.GetRandomPosition(p.playerSizeMax);
            Assert.InRange(pos.x, -edge, edge);
            Assert.InRange(pos.y, -edge, edge);
        }
        Assert.NotEqual(p.GetRandomPosition(1), p.GetRandomPosition(1));
    }

    [Fact]
    public void ACellsSizeIsClamped_AndItsScaleGrowsWithIt()
    {
        Scene.Start();
        Player cell = ((GameObject)UnityEngine.Object.Instantiate(Host.Prefab("PlayerJelly"))).GetComponent<Player>();
        // Size is clamped when it is set. Zero reads back as 1, and an oversized value reads back
        // as playerSizeMax with the transform at playerScaleMax.
        cell.size = 0;
        Assert.Equal(1, cell.size);
        cell.size = 100000;
        Assert.Equal(Parameters.inst.playerSizeMax, cell.size);
        Assert.Equal(Parameters.inst.playerScaleMax, cell.transform.localScale.x, 4);
        cell.size = 10;
        Assert.Equal(1f, cell.scale, 4);
        Assert.True(cell.scale < Parameters.inst.GetScaleBySize(11));
        Assert.True(cell.speed > Parameters.inst.GetScaleBySize(1));
    }

    [Fact]
    public void PlayersSortByScoreHighestFirst()
    {
        PhotonPlayer a = new PhotonPlayer { name = "a" }, b = new PhotonPlayer { name = "b" }, c = new PhotonPlayer { name = "c" };
        a.SetScore(1);
        b.SetScore(5);
        c.SetScore(3);
        PhotonPlayer[] players = { a, b, c };
        // Scores 1, 5 and 3 sort to b, c, a: highest score first.
        Array.Sort(players, new PlayerSortReverserClass());
        Assert.Equal(new[] { b, c, a }, players);
    }

    [Fact]
    public void ASmallJoystickTiltHoldsTheCell_ALargerOneSetsTheSpeedAndDistance()
    {
        Player cell = Scene.Spawn(10);
        GameObject joystick = Host.Find("Joystick");
        // A 0.1 tilt holds the cell: the speed coefficient stays 1 and the target is the cell's
        // own position.
        joystick.SendMessage("OnJoystick", new Vector2(0.1f, 0f));
        Host.Step();
        Assert.Equal(1f, GameController.speedCoef);
        Assert.Equal((Vector2)cell.transform.position, GameController.mousePosition);

        // A 0.5 tilt gives speed coefficient 0.5, a target ahead of the cell along the tilt, and
        // the unit direction in lastDir.
        joystick.SendMessage("OnJoystick", new Vector2(0.5f, 0f));
        Host.Step();
        Assert.Equal(0.5f, GameController.speedCoef);
        Assert.True(GameController.mousePosition.x > cell.transform.position.x);
        Assert.Equal(new Vector2(1f, 0f), GameController.lastDir);
    }

    [Fact]
    public void TheCameraRectBoundsAllOwnCells()
    {
        Player cell = Scene.Spawn(60);
        GameController.lastDir = new Vector2(1f, 0f);
        Scene.Get<GameController>("GameController").Delenie();
        Scene.Run(0.1f);
        Player part = GameObject.FindGameObjectsWithTag("Player")[1].GetComponent<Player>();
        Rect rect = GameController.rect;
        // The rect runs from the parent's left edge to the right-hand part's right edge, and the
        // camera sits at its centre.
        Assert.Equal(cell.transform.position.x - cell.scale / 2f, rect.xMin, 3);
        Assert.Equal(part.transform.position.x + part.scale / 2f, rect.xMax, 3);
        Assert.Equal((Vector2)Camera.main.transform.position, rect.center);
        Assert.Equal(cell.size + part.size, Scene.Get<GameController>("GameController").sizeOfPlayers);
    }

    [Fact]
    public void ACellEatsSmallerCellsOfOthers_NotBiggerOnesNorItsOwn()
    {
        Player cell = Scene.Spawn(30);
        int size = cell.size;
        GameController.lastDir = Vector2.zero;
        Scene.Get<GameController>("GameController").Delenie();
        Scene.Run(0.1f);
        Assert.Equal(2, GameController.numPlayers);
        // Splitting keeps the total: the two cells' sizes add up to the size before the split.
        Assert.Equal(size, cell.size + GameObject.FindGameObjectsWithTag("Player")[1].GetComponent<Player>().size);

        // Others' cells come in from afar, as they appear at size 1 until their first update.
        Vector2 near = (Vector2)cell.transform.position + new Vector2(0.2f, 0f), far = near + new Vector2(0f, 5f);
        cell.size = size;
        // Output captures the console, where sent RPCs are printed. Eating the size-5 cell adds
        // its 5 and tells all others to destroy it.
        string sent = Scene.Output(() => Arrive("Small", near, far, 5));
        Assert.Equal(size + 5, cell.size);
        Assert.Contains("RPC DestroyMine to all others", sent);

        // A cell of size + 6 is bigger than this one, so it is not eaten and the size stays at
        // size + 5.
        Arrive("Big", near, far, size + 6);
        Assert.Equal(size + 5, cell.size);
    }

    static void Arrive(string name, Vector2 near, Vector2 far, int size)
    {
        // The cell joins at the far point and gets 0.1 s to appear. It then moves onto the near
        // point at its real size, with half a second for the overlap to be handled.
        PhotonServer.Join(name, 0, far, size);
        Scene.Run(0.1f);
        PhotonServer.Move(name, near, size);
        Scene.Run(0.5f);
    }
}
