/*
 * Drives the menus, dialogs, widgets and effects through timed frames and checks their state after
 * each transition. Most tests open a screen by a call or a sent message, then run the scene past
 * its transition before asserting, since fades, counts and rolls advance per frame. Closing is
 * checked the same way: after it runs, each screen is expected inactive with its controls
 * disabled.
 */
using System;
using UnityEngine;
using Xunit;

// The menus, dialogs, widgets and effects.
public class UITests
{
    /// <summary>
    /// Reads a label's text, so Array.ConvertAll can turn a list of labels into strings.
    /// </summary>
    static string Text(UILabel label) { return label.text; }

    [Fact]
    public void TheMainMenuOpensWithItsTicker_MinimisesAndClosesStoppingIt()
    {
        Scene.Start();
        UIMainMenu menu = UIController.inst.mainMenu;
        menu.OpenUI();
        // 1.3 s is enough for the opening fade to reach full alpha and for the ticker to show its
        // first message.
        Scene.Run(1.3f);
        Assert.Equal(1f, menu.GetComponent<UIPanel>().alpha);
        Assert.Equal("Welcome Commander", menu.newsTicker.labelTicker.text);
        Assert.True(menu.controlsEnabled);

        // Minimising leaves the menu half visible but clears the ticker and disables the controls.
        menu.MinimiseUI();
        Scene.Run(1f);
        Assert.Equal(0.5f, menu.GetComponent<UIPanel>().alpha);
        Assert.Equal("", menu.newsTicker.labelTicker.text);
        Assert.False(menu.controlsEnabled);

        // The menu is reopened first so that closing starts from the fully open state.
        menu.OpenUI();
        Scene.Run(1.3f);
        menu.CloseUI();
        Scene.Run(1.3f);
        Assert.False(menu.gameObject.activeSelf);
        Assert.False(menu.controlsEnabled);
        Assert.Equal("", menu.newsTicker.labelTicker.text);
    }

    [Fact]
    public void TheStartDialogOpensWithoutAds_AndCloses()
    {
        Scene.Start();
        // The dialog is opened by message, as a button would open it. In this scene it shows the
        // no-ads variant and enables Play.
        Host.Find("UIController").SendMessage("OpenStartDialog");
        Scene.Run(1f);
        UIStartDialog dialog = UIController.inst.startDialog;
        Assert.True(dialog.isActiveAndEnabled);
        Assert.True(Scene.Get<UIButton>("Play").isEnabled);
        Assert.True(dialog.NoAds.gameObject.activeSelf);
        Assert.False(dialog.Ads.gameObject.activeSelf);

        dialog.CloseUI();
        Scene.Run(1f);
        Assert.False(dialog.gameObject.activeSelf);
        // Closing the dialog also disables Play, so it only works while the dialog is open.
        Assert.False(Scene.Get<UIButton>("Play").isEnabled);
    }

    [Fact]
    public void LeaderboardsListFortyRowsFormatted_HighlightingRowFour()
    {
        Scene.Start();
        UILeaderboards boards = Scene.Get<UILeaderboards>("Leaderboards");
        boards.OpenUI();
        Scene.Run(2f);
        Assert.True(boards.theList.activeInHierarchy);
        // The list holds forty rows. Row 4 sits at y = -240 and is the only highlighted row: its
        // frame uses the selected sprite, unlike row 3, and its name takes the highlight colour.
        Assert.Equal(40, boards.theList.transform.childCount);
        Assert.Equal(-240f, boards.entryList[4].transform.localPosition.y);
        UILeaderBoardListing row = boards.entryList[4].GetComponent<UILeaderBoardListing>();
        Assert.Equal("UI-SPR_ListFrame01_Selected", row.listingFrame.spriteName);
        Assert.Equal(row.highlightText, row.nameLabel.color);
        // The position and score are zero-padded to nine digits, and the time reads as hours,
        // minutes and seconds.
        Assert.Equal(new[] { "000000004", "PlayerName: 4", "x 40", "00:02:16", "000004000" },
            Array.ConvertAll(new[] { row.positionLabel, row.nameLabel, row.multiplierLabel, row.timeLabel, row.scoreLabel }, Text));
        Assert.NotEqual(row.listingFrame.spriteName, boards.entryList[3].GetComponent<UILeaderBoardListing>().listingFrame.spriteName);

        boards.CloseUI();
        Scene.Run(1f);
        Assert.False(boards.gameObject.activeSelf);
        Assert.False(boards.controlsEnabled);
    }

    [Fact]
    public void StatisticsShowsThePieOfKills_AndTheStatsBoxCountedUp()
    {
        Scene.Start();
        UIStatistics stats = UIController.inst.statistic;
        stats.OpenUI();
        Scene.Run(1f);
        // The score box alternates title and value labels, so index 1 is the best score and index
        // 5 the longest run.
        UILabel[] values = stats.scoreBox.GetComponentsInChildren<UILabel>();
        // One second in, the best score is still counting up toward 250000000 and lies between 100
        // and 150 million.
        Assert.InRange(int.Parse(values[1].text), 100000000, 150000000);
        Assert.Matches(@"^0[0-3]:[0-5][0-9]:[0-5][0-9]$", values[5].text);
        Scene.Run(2f);
        UILabel[] labels = stats.killChart.GetComponentsInChildren<UILabel>();
        Assert.Equal(new[] { "41.7%", "20.8%", "5.7%", "31.8%" }, Array.ConvertAll(labels, Text));
        // The first pie segment fills 550 of 1320, about 0.4167, which matches the first label,
        // 41.7%. The four percentages add to 100.
        Assert.Equal(550f / 1320f, stats.killChart.GetComponentsInChildren<UITexture>()[0].fillAmount, 4);
        Assert.Equal(new[] { "BEST SCORE", "250000000", "BEST MULTIPLIER", "000000500", "LONGEST RUN", "07:22:22", "GAMES PLAYED", "000000072", "TOTAL TIME PLAYED", "70:33:45" },
            Array.ConvertAll(stats.scoreBox.GetComponentsInChildren<UILabel>(), Text));
    }

    [Fact]
    public void CreditsRollInOrder_ThenTheFirstButtonClosesTheScreen()
    {
        Scene.Start();
        UICredits credits = Scene.Get<UICredits>("Credits");
        credits.OpenUI();
        Scene.Run(1.1f);
        // Each credits entry is held for about four seconds, with only one entry in the container
        // at a time, in this title order.
        foreach (string title in new[] { "Development Director", "Quality Assurance", "Art Director", "Animation", "Principle Photography", "Translation" })
        {
            Assert.Single(credits.creditsContainer.GetComponentsInChildren<UICreditsEntry>());
            Assert.Equal(title, credits.currentEntry.GetComponent<UICreditsEntry>().titleLabel.text);
            Scene.Run(4f);
        }
        Scene.Run(1f);
        Assert.False(credits.gameObject.activeSelf);
        // The true argument includes inactive children, so no entry may remain at all, not even
        // hidden.
        Assert.Empty(credits.creditsContainer.GetComponentsInChildren<UICreditsEntry>(true));
    }

    [Fact]
    public void ScreensOpenAndClose_WithTheirControlsEnabledOnlyWhileOpen()
    {
        Scene.Start();
        string[] screens = { "Achievements", "Missions", "Options", "ConfirmDialog", "Store", "Upgrades" };
        foreach (string screen in screens) Host.Find(screen).SendMessage("OpenUI");
        // At 0.2 s every screen is still mid-transition, and its controls stay off until the
        // opening finishes.
        Scene.Run(0.2f);
        foreach (string screen in screens) Assert.False(Scene.Get<UIManager>(screen).controlsEnabled);
        Scene.Run(1f);
        foreach (string screen in screens)
        {
            Assert.Equal(1f, Scene.Get<UIPanel>(screen).alpha);
            Assert.True(Scene.Get<UIButton>(screen + "Close").isEnabled);
        }
        // Each screen is closed through its own Close button's OnClick message, as a tap would
        // send it.
        foreach (string screen in screens) Host.Find(screen + "Close").SendMessage("OnClick");
        Scene.Run(1f);
        foreach (string screen in screens)
        {
            Assert.False(Host.Find(screen).activeSelf);
            Assert.False(Scene.Get<UIButton>(screen + "Close").isEnabled);
            // Closing disables both the button and its collider, so a closed screen cannot take
            // clicks.
            Assert.False(Scene.Get<BoxCollider>(screen + "Close").enabled);
        }
    }

    [Fact]
    public void WidgetsAnswerTheirControls()
    {
        Scene.Start();
        Scene.Get<UISlider>("Slider").value = 0.456f;
        // The slider value 0.456 is shown as a whole percentage, rounded to 46%.
        Assert.Equal("46%", Scene.Get<UICustomSlider>("Slider").valueLabel.text);

        UILabelButton labelButton = Scene.Get<UILabelButton>("LabelButton");
        labelButton.SendMessage("OnPress", true);
        Assert.Equal(labelButton.pressedOutline, labelButton.buttonLabel.effectColor);
        labelButton.SendMessage("OnPress", false);
        Assert.Equal(labelButton.idleOutline, labelButton.buttonLabel.effectColor);

        UIToggleButton toggle = Scene.Get<UIToggleButton>("ToggleButton");
        toggle.toggled.value = true;
        Assert.True(toggle.lightSprite.activeSelf);
        // While toggled on, the button is disabled, so the selected state cannot be pressed again,
        // and the light and selected frame show.
        Assert.False(toggle.mBtn.isEnabled);
        Assert.Equal("UI-SPR_Button05_Selected", toggle.frameSprite.spriteName);
        toggle.toggled.value = false;
        Assert.False(toggle.lightSprite.activeSelf);
        Assert.True(toggle.mBtn.isEnabled);
        Assert.Equal("UI-SPR_Button05_Idle", toggle.frameSprite.spriteName);

        UIUpgradeItem item = Scene.Get<UIUpgradeItem>("UpgradeItem");
        item.GetComponent<UIToggle>().value = true;
        // The selection sprite fades over less than 0.3 s. It is fully shown while the item is
        // selected, and the button is re-enabled on deselection.
        Scene.Run(0.3f);
        Assert.Equal(1f, item.selectionSprite.alpha);
        Assert.False(item.GetComponent<UIButton>().isEnabled);
        item.GetComponent<UIToggle>().value = false;
        Scene.Run(0.3f);
        Assert.Equal(0f, item.selectionSprite.alpha);
        Assert.True(item.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void TheRadialUnderlayFillsAndWraps_AndTheShuttersOpenAndClose()
    {
        Scene.Start();
        UIFXRadialUnderlay underlay = Scene.Get<UIFXRadialUnderlay>("RadialUnderlay");
        UITexture fill = underlay.GetComponent<UITexture>();
        Scene.Run(5f);
        // The fill tracks timer over a 20 s cycle. At 5 s it is about 0.25, and alpha fades as the
        // fill grows.
        Assert.Equal(underlay.timer / 20f, fill.fillAmount, 4);
        Assert.Equal(1f - fill.fillAmount, fill.alpha, 4);
        Assert.InRange(fill.fillAmount, 0.24f, 0.26f);
        Scene.Run(15.1f);
        // After more than 20 s in all, the timer has wrapped back below 1.
        Assert.True(underlay.timer < 1f);

        UIFXShutters shutters = UIController.inst.shutters;
        shutters.OpenShutters();
        Scene.Run(0.5f);
        // Half a second in, the shutters are partway open. By 1.1 s they have reached their full
        // 450 height.
        Assert.InRange(shutters.topShutter.height, 1, 449);
        Scene.Run(0.6f);
        Assert.Equal(450, shutters.topShutter.height);
        Assert.Equal(450, shutters.lowerShutter.height);
        shutters.CloseShutters();
        Scene.Run(1.1f);
        Assert.Equal(0, shutters.lowerShutter.height);
    }

    [Fact]
    public void EffectsTurn_TheHaloFacesTheCamera_AndDeadTimeGoes()
    {
        Scene.Start();
        Transform circle1 = Host.Find("Circle1").transform, circle2 = Host.Find("Circle2").transform, halo = Host.Find("Halo").transform;
        float y1 = circle1.localRotation.eulerAngles.y, y2 = circle2.localRotation.eulerAngles.y, z = halo.localRotation.eulerAngles.z;
        Assert.NotNull(Host.Find("DeadTime"));
        Scene.Run(2f);
        // Over 2 s the first circle turns 30 degrees, the second 4, and the halo 10 about z.
        Assert.Equal(y1 + 30f, circle1.localRotation.eulerAngles.y, 2);
        Assert.Equal(y2 + 4f, circle2.localRotation.eulerAngles.y, 2);
        Assert.Equal(z + 10f, halo.localRotation.eulerAngles.z, 2);

        halo.GetComponent<haloEffect>().billboarded = true;
        Host.Step();
        Vector3 toCamera = (Camera.main.transform.position - halo.position).normalized;
        // Once billboarded, one frame turns the halo so its forward axis points at the camera.
        Assert.True((halo.rotation * new Vector3(0f, 0f, 1f) - toCamera).magnitude < 0.01f);
        Scene.Run(1f);
        // DeadTime is there at start and is gone after about three seconds.
        Assert.Null(Host.Find("DeadTime"));
    }
}
