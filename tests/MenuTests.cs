/*
 * Tests the menu scene. Each test gets a freshly loaded scene 0 and presses UI handlers by name,
 * such as vehicleSelection.NextVehicle, sometimes after setting a slider value with set. It then
 * checks UIMANAGER panels, the SoundManager sources and saved PlayerPrefs keys. Level and Stars
 * map a level number to its button in the level grid, which has ten buttons per panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this load follows GameTest's reset of
    /// PlayerPrefs and input and runs one frame.
    /// </summary>
    public MenuTests()
    {
        Load(0);
    }

    [Fact]
    public void SplashGivesWayToTheMainMenu()
    {
        // Load has already run 0.02 s. The splash is still up at 1.42 s and gone by 1.52 s,
        // leaving the main menu as the current panel.
        Assert.True(ui.splash.activeSelf);
        Run("wait 1.4");
        Assert.True(ui.splash.activeSelf);
        Run("wait 0.1");
        Assert.False(ui.splash.activeSelf);
        Assert.Same(ui.MainMenuPanel, ui.currentActivePanel);
    }

    [Fact]
    public void MainMenuOpensBusSelectionAndDialogs()
    {
        Run("MainMenuScipt.PlayClicked");
        Assert.False(ui.MainMenuPanel.activeSelf);
        Assert.True(ui.VehicleSelectionPanel.activeSelf);
        Assert.Same(ui.VehicleSelectionPanel, ui.currentActivePanel);

        Run("MainMenuScipt.Exit");
        Assert.True(ui.ExitDialoge.activeSelf);
        Run("MainMenuScipt.ExitNo");
        Assert.False(ui.ExitDialoge.activeSelf);

        Run("MainMenuScipt.SettingBtn");
        Assert.True(ui.settingDialoge.activeSelf);
        Run("MainMenuScipt.SettingClose");
        Assert.False(ui.settingDialoge.activeSelf);
    }

    [Fact]
    public void SettingsSaveEachChoice()
    {
        GameSettings settings = Get<GameSettings>();
        // These are the defaults with empty PlayerPrefs: GOOD quality and a sound slider at 1.
        Assert.Equal("GOOD", settings.graphicQualityText.text);
        Assert.Equal(1, settings.soundSlider.value);

        Run("GameSettings.GoodQuality", "set SoundSlider 0", "GameSettings.SetSoundValue");
        Assert.True(settings.soundInActive.activeSelf);
        Assert.False(settings.soundActive.activeSelf);
        Assert.Equal(0, SoundManager.instance.source1.volume);

        Run("set MusicSlider 0", "GameSettings.SetMusicValue");
        Assert.True(settings.musicInActive.activeSelf);
        Assert.Equal(0, SoundManager.instance.source2.volume);
        Run("set MusicSlider 0.7", "GameSettings.SetMusicValue");
        Assert.True(settings.musicActive.activeSelf);
        Assert.Equal(0.7f, SoundManager.instance.source2.volume);

        Run("set TiltSlider 0.4", "GameSettings.TiltSensitivity");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("tiltsens"));

        // From an unset key, the first toggle saves 2 and the second saves 1.
        Run("GameSettings.TransmissionControl");
        Assert.Equal(2, PlayerPrefs.GetInt("transmission"));
        Run("GameSettings.TransmissionControl");
        Assert.Equal(1, PlayerPrefs.GetInt("transmission"));

        Run("GameSettings.BestQuality");
        Assert.Equal("BEST", settings.graphicQualityText.text);
        Run("GameSettings.AverageQuality");
        Assert.Equal("AVERAGE", settings.graphicQualityText.text);
        // The test expects AVERAGE to save Quality 0, and source1 to record exactly one play
        // across every handler call in this test.
        Assert.Equal(0, PlayerPrefs.GetInt("Quality"));
        Assert.Single(SoundManager.instance.source1.played);
    }

    [Fact]
    public void SavedSettingsOutliveARestart()
    {
        // Load(0) runs without the constructor's reset, so the slider, icon, volume and quality
        // text must all come back from the saved PlayerPrefs.
        Run("set SoundSlider 0", "GameSettings.SetSoundValue", "GameSettings.BestQuality");
        Load(0);
        GameSettings settings = Get<GameSettings>();
        Assert.Equal(0, settings.soundSlider.value);
        Assert.True(settings.soundInActive.activeSelf);
        Assert.Equal(0, SoundManager.instance.source1.volume);
        Assert.Equal("BEST", settings.graphicQualityText.text);
    }

    [Fact]
    public void BrowsingWrapsAndShowsEachBus()
    {
        // Bus 0 has no paint button; bus 1 is locked at 1000.
        Assert.False(ui.paintbtn.activeSelf);
        Run("vehicleSelection.NextVehicle");
        Assert.Equal(1, PlayerPrefs.GetInt("CarID"));
        Assert.True(ui.vehiclelock.activeSelf);
        Assert.Equal("1000", ui.vehicleprice.text);
        Assert.True(ui.paintbtn.activeSelf);
        Assert.Equal("Bus1", Get<vehicleSelection>().camTarget.target.parent.name);
        // One second later, both bars must sit at most 0.03 above bus 1's entries in SpeedBarValue
        // and SteerBarValue.
        Run("wait 1");
        Assert.InRange(ui.SpeedBar.fillAmount, ui.SpeedBarValue[1], ui.SpeedBarValue[1] + 0.03f);
        Assert.InRange(ui.SteerBar.fillAmount, ui.SteerBarValue[1], ui.SteerBarValue[1] + 0.03f);

        // Three more steps from bus 1 reach index 4, which wraps to 0; one step back from 0 wraps
        // to 3. Only the bus that is shown carries the Player tag.
        Run("vehicleSelection.NextVehicle", "vehicleSelection.NextVehicle", "vehicleSelection.NextVehicle");
        Assert.Equal(0, PlayerPrefs.GetInt("CarID"));
        Assert.False(ui.vehiclelock.activeSelf);
        Assert.False(ui.paintbtn.activeSelf);
        Run("vehicleSelection.PrevVehicle");
        Assert.Equal(3, PlayerPrefs.GetInt("CarID"));
        Assert.Equal("Player", ui.vehicle.transform.GetChild(3).tag);
        Assert.Equal("Untagged", ui.vehicle.transform.GetChild(0).tag);
    }

    [Fact]
    public void BuyingTakesThePriceOrWarns()
    {
        // Two videos at 500 each give 1000, exactly bus 1's price, so buying leaves Cash at 0. Bus
        // 2 then cannot be afforded, and its lock key stays 0.
        Run("vehicleSelection.RewardVideo", "vehicleSelection.RewardVideo", "vehicleSelection.NextVehicle", "vehicleSelection.BuyBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle1lock"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("0", ui.cashtext.text);
        Assert.False(ui.vehiclelock.activeSelf);
        Assert.True(ui.ConratulationDialoge.activeSelf);

        Run("vehicleSelection.NextVehicle", "vehicleSelection.BuyBtn");
        Assert.True(ui.cashWaringDialoge.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle2lock"));
    }

    [Fact]
    public void PlayOpensModesOnlyForAnUnlockedBus()
    {
        // Play straight after PlayClicked opens no mode panel. After a 0.5 s wait, the locked bus
        // 1 raises the lock dialog, and the unlocked bus 0 opens mode selection.
        Run("MainMenuScipt.PlayClicked", "vehicleSelection.Play");
        Assert.False(ui.ModeSelectionPanel.activeSelf);
        Run("wait 0.5", "vehicleSelection.NextVehicle", "vehicleSelection.Play");
        Assert.True(ui.lockDialog.activeSelf);
        Assert.Equal("Unlock this car to Play.", ui.lockDialogText.text);

        Run("vehicleSelection.lockedOKBtn", "vehicleSelection.PrevVehicle", "vehicleSelection.Play");
        Assert.False(ui.lockDialog.activeSelf);
        Assert.True(ui.ModeSelectionPanel.activeSelf);
        Assert.False(ui.VehicleSelectionPanel.activeSelf);

        // Backing out of both panels returns to the main menu as the current panel.
        Run("ModeSelection.Back", "vehicleSelection.Back");
        Assert.True(ui.MainMenuPanel.activeSelf);
        Assert.Same(ui.MainMenuPanel, ui.currentActivePanel);
    }

    [Fact]
    public void FreeCashNeedsAReadyVideo()
    {
        Run("vehicleSelection.RewardVideo");
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("500", ui.toatalCashtext.text);

        // Load and wait are split so that rewardedVideoReady is cleared before the new scene runs
        // its first frame. With no video ready, the button is hidden and the cash stays at 500.
        Run("load 0");
        AdsManager.instance.rewardedVideoReady = false;
        Run("wait 0.02", "vehicleSelection.RewardVideo");
        Assert.False(ui.getFreeCash[0].activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void UnlockAllNeedsAPaidStoreAndLasts()
    {
        // While PurchaseHandler.paid is false, as GameTest resets it, opening the store, buying
        // and restoring unlock nothing.
        Run("vehicleSelection.Store", "PurchaseHandler.BuyProductID unlock_all_buses", "PurchaseHandler.RestorePurchases");
        Assert.Equal(0, PlayerPrefs.GetInt("UnLockAll"));
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle3lock"));
        Assert.True(ui.UnLockAllBtn[0].activeSelf);

        // Once payment succeeds, another product id still leaves bus 3 locked; unlock_all_buses
        // saves all four locks as 1. The reload afterwards shows the unlock lasts.
        PurchaseHandler.paid = true;
        Run("PurchaseHandler.BuyProductID another_product");
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle3lock"));
        Run("PurchaseHandler.BuyProductID unlock_all_buses");
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(1, PlayerPrefs.GetInt("vehicle" + i + "lock")));
        Assert.False(ui.UnLockAllBtn[0].activeSelf);
        Assert.True(ui.ConratulationDialoge.activeSelf);

        Load(0);
        Assert.False(ui.UnLockAllBtn[0].activeSelf);
        Run("vehicleSelection.NextVehicle");
        Assert.False(ui.vehiclelock.activeSelf);
    }

    [Fact]
    public void ModesAndLevelsAreChosenAndShown()
    {
        Run("ModeSelection.SetChallengeMode");
        Assert.Equal(2, PlayerPrefs.GetInt("Modes"));
        Assert.True(ui.challengeModeActive.activeSelf);
        Assert.False(ui.easyModeActive.activeSelf);

        // CarLevelNum 3 opens levels 1 to 3 and leaves 4 locked. Three stars on level 1 and one on
        // level 2 show as all three and as only the first.
        PlayerPrefs.SetInt("Mode2CarLevelNum", 3);
        PlayerPrefs.SetInt("Mode2level1Stars", 3);
        PlayerPrefs.SetInt("Mode2level2Stars", 1);
        Run("ModeSelection.Play");
        Assert.True(ui.levelSelectionPanel.activeSelf);
        Assert.True(Stars(1).All(s => s));
        Assert.Equal(new[] { true, false, false }, Stars(2));
        Assert.False(Level(3).FindChild("lock").gameObject.activeSelf);
        Assert.True(Level(4).FindChild("lock").gameObject.activeSelf);

        Run("LevelSelectionScript.LevelSelect 4");
        Assert.True(ui.lockDialog.activeSelf);
        // Picking level 3 saves ID 2, one less than the number, and turns only level 3's label
        // green.
        Run("LevelSelectionScript.LevelSelect 3");
        Assert.Equal(2, PlayerPrefs.GetInt("Mode2CarLevelID"));
        Assert.Equal(Color.green, Level(3).GetChild(0).GetComponent<Text>().color);
        Assert.Equal(Color.white, Level(1).GetChild(0).GetComponent<Text>().color);

        // In easy mode the challenge keys do not apply, so level 2 is locked and level 1 has no
        // stars.
        Run("LevelSelectionScript.BackClicked", "ModeSelection.SetEasyMode", "ModeSelection.Play");
        Assert.True(ui.easyModeActive.activeSelf);
        Assert.True(Level(2).FindChild("lock").gameObject.activeSelf);
        Assert.Equal(new[] { false, false, false }, Stars(1));

        // There are two panels: NextPanel goes 0, 1, 0, and PrevPanel wraps from 0 back to 1.
        Run("LevelSelectionScript.NextPanel");
        Assert.True(ui.levels[1].activeSelf);
        Assert.False(ui.levels[0].activeSelf);
        Run("LevelSelectionScript.NextPanel");
        Assert.True(ui.levels[0].activeSelf);
        Run("LevelSelectionScript.PrevPanel");
        Assert.True(ui.levels[1].activeSelf);

        Run("LevelSelectionScript.Start");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Get<ParkingManager>());
    }

    [Fact]
    public void ThePickerOpensOnTheChosenLevelsPanel()
    {
        // The Mode1 keys are set while Modes is left unset, and the picker is expected to use
        // them. ID 12 is level 13, found on panel (13-1)/10 = 1.
        PlayerPrefs.SetInt("Mode1CarLevelNum", 14);
        PlayerPrefs.SetInt("Mode1CarLevelID", 12);
        Run("ModeSelection.Play");
        Assert.True(ui.levels[1].activeSelf);
        Assert.Equal(Color.green, Level(13).GetChild(0).GetComponent<Text>().color);

        Run("LevelSelectionScript.PrevPanel", "LevelSelectionScript.LevelSelect 5");
        Assert.Equal(Color.white, Level(13).GetChild(0).GetComponent<Text>().color);
        Assert.Equal(Color.green, Level(5).GetChild(0).GetComponent<Text>().color);

        // Level 15 is beyond the 14 that are open. After 11 is picked, the highlight is on 11 and
        // not on 5.
        Run("LevelSelectionScript.NextPanel", "LevelSelectionScript.LevelSelect 15", "LevelSelectionScript.LevelSelect 11");
        Assert.Equal(Color.white, Level(5).GetChild(0).GetComponent<Text>().color);
        Assert.Equal(Color.green, Level(11).GetChild(0).GetComponent<Text>().color);
    }

    [Fact]
    public void TheRadioCyclesThroughItsClips()
    {
        // Five calls cycle through three clips and wrap back to radio1. With music at 0, a sixth
        // call adds no play.
        string[] played = Enumerable.Range(0, 5).Select(i =>
        {
            Run("SoundManager.RadioSounds");
            return SoundManager.instance.source1.clip.name;
        }).ToArray();
        Assert.Equal(new[] { "radio1", "radio2", "radio3", "radio1", "radio2" }, played);

        Run("set MusicSlider 0", "GameSettings.SetMusicValue", "SoundManager.RadioSounds");
        Assert.Equal(5, SoundManager.instance.source1.played.Count);
    }

    [Fact]
    public void TheArrowIsRemovedInTheGarage()
    {
        // After 0.1 s in the garage, no object named Arrow remains in the engine's list.
        Run("wait 0.1");
        Assert.Null(Engine.objects.Find(o => o.name == "Arrow"));
    }

    /// <summary>
    /// For example, level 13 is child (13-1)%10 = 2 of panel (13-1)/10 = 1.
    /// </summary>
    static Transform Level(int n)
    {
        return ui.levels[(n - 1) / 10].transform.GetChild((n - 1) % 10);
    }

    /// <summary>
    /// This gives the active flags of the three stars under the level's stars child, in child
    /// order.
    /// </summary>
    static bool[] Stars(int n)
    {
        Transform stars = Level(n).FindChild("stars");
        return new[] { 0, 1, 2 }.Select(i => stars.GetChild(i).gameObject.activeSelf).ToArray();
    }
}
