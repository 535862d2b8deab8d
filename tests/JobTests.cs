/*
 * Plays the game end to end as a player would: each test calls Game.Start, feeds scripted clicks,
 * drags, key presses, slider moves and waits through Game.Run or Game.Say, then checks the screen
 * dump from Player.Show, named objects, or the text of the object Game.Start returned, where sound
 * lines appear. Game.Start can take a saved level, which decides whether the second chapter is
 * locked. Many asserts sample the game part way through a fade or a typing animation, so the wait
 * values are tied to the game's timings and must change with them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the start as a player would.</summary>
public class JobTests
{
    [Fact]
    public void FirstStartSavesLevelZeroAndShowsTheChineseMenuWithTheLock()
    {
        Game.Start();
        // With no saved progress the stored level reads 0, and level2_lock sits over the second
        // chapter at the same (0, -50) position.
        Assert.Equal(0, Game.SavedLevel);
        string screen = Player.Show();
        // Each expected entry is a name, a position and the shown text; "\\n" is a backslash
        // followed by n in C#, so the screen must hold those two characters, not a line break.
        foreach (string line in new[] { "title (0, 300) 文字獄", "level1 (0, 100) 第壹獄", "level2 (0, -50) 第貳獄\\n（待續）", "quit (0, -300) 出獄", "level2_lock (0, -50)" })
            Assert.Contains(line, screen);

        Game.Start(savedLevel: 1);
        // A saved level of 1 is enough to remove the lock.
        Assert.DoesNotContain("level2_lock", Player.Show());
    }

    [Fact]
    public void AChapterCardFadesInHoldsAndFadesOutAndTheLockedChapterOnlySounds()
    {
        Game.Start();
        // At 0.3 seconds after the click the card's title is still absent; at 1.8 seconds it shows
        // at (0, 200).
        Game.Run("click level1", "wait 0.3");
        Assert.DoesNotContain("甦醒", Player.Show());
        Game.Run("wait 1.5");
        Assert.Contains("title (0, 200) 甦醒", Player.Show());
        Assert.Contains("主角在一間未知的密室內醒來", Player.Show());
        // At 10.8 seconds in total the card is still up and at 13.3 level1_des is gone, so hold
        // plus fade-out ends between those two times.
        Game.Run("wait 9");
        Assert.Contains("甦醒", Player.Show());
        Game.Run("wait 2.5");
        Assert.Null(GameObject.Find("level1_des"));

        var output = Game.Start();
        // Without progress, clicking the locked chapter logs only locked_sound, never
        // camera_sound, and no level2_des appears even after 2 seconds.
        Game.Run("click level2", "wait 2");
        Assert.Contains("sound: locked_sound", output.ToString());
        Assert.DoesNotContain("camera_sound", output.ToString());
        Assert.Null(GameObject.Find("level2_des"));

        Game.Start(savedLevel: 1);
        Game.Run("click level2", "wait 2");
        Assert.Contains("title (0, 200) 逃離之後", Player.Show());
    }

    [Fact]
    public void TheChosenLanguageChangesTheMenuAndTheLevel()
    {
        Game.Start();
        // The language is switched before the chapter is picked; the English description uses size
        // 25 against 32 for Chinese.
        Game.Run("click english", "click level1", "wait 2");
        Assert.Equal("Prison of Word", Game.Get<Text>("title").text);
        Assert.Equal("English", Game.Get<Text>("quit").font.name);
        Assert.Equal(25, Game.Get<Text>("description").fontSize);
        Assert.Contains("title (0, 200) Awaken", Player.Show());

        Game.Run("click enter", "wait 1");
        Assert.StartsWith("\"I\" woke up", Game.Get<Text>("intro").text);
        // Space finishes the intro, 3.5 seconds lets the tray appear, and the settings labels and
        // the move card's label, held in its first child Text, are then checked in English.
        Game.Run("key space", "wait 3.5", "click settings");
        Assert.Equal("Insert:", Game.Get<Text>("insert").text);
        Assert.Equal("move to", GameObject.Find("move").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("English", Game.Get<Text>("intro").font.name);
        Assert.Equal("music volume", Game.Get<Text>("BGM_volume").text);

        Game.Start();
        // Switching back to Chinese restores the title text, the Chinese font and size 32.
        Game.Run("click english", "click chinese", "click level1", "wait 2");
        Assert.Equal("文字獄", Game.Get<Text>("title").text);
        Assert.Equal("Chinese", Game.Get<Text>("quit").font.name);
        Assert.Equal(32, Game.Get<Text>("description").fontSize);
    }

    [Fact]
    public void EnterLoadsTheLevelMainMenuReturnsAndQuitQuits()
    {
        Game.Start();
        Game.Run("click level1", "wait 1", "click enter");
        Assert.NotNull(GameObject.Find("intro"));
        // Going back to the main menu through settings removes the level's intro and shows the
        // menu title again.
        Game.Run("click settings", "click main_menu");
        Assert.Null(GameObject.Find("intro"));
        Assert.Contains("title (0, 300) 文字獄", Player.Show());
        Game.Run("click quit");
        Assert.True(Player.quit);

        Game.Start();
        // quit_game from a level's settings ends the game just as quit does from the menu.
        Game.Run("click level1", "wait 1", "click enter", "click settings", "click quit_game");
        Assert.True(Player.quit);
    }

    [Fact]
    public void TheIntroTypesWithPausesThenTheCardsTheTrayAndTheTutorialFollow()
    {
        Game.Start();
        Game.Run("click level1", "wait 1", "click enter", "wait 0.6");
        var intro = Game.Get<Text>("intro");
        Assert.Equal("「我」醒來", intro.text);
        Game.Run("wait 0.2");
        Assert.Equal("「我」醒來", intro.text);
        Assert.Null(GameObject.Find("I"));

        // Space completes the whole sentence at once.
        Game.Run("key space");
        Assert.Equal("「我」醒來發現自己被「移動到」一間「密室」，我看到一扇「門」，我要想辦法逃出。", intro.text);
        Game.Run("wait 3.5");
        string screen = Player.Show();
        // All five starting cards sit on one tray row at y -72, and the move card shows its label
        // at its own position.
        foreach (string line in new[] { "tray (0, -130)", "slot1 (-300, 100)", "plus1 (-150, 100) +", "insert (-560, 100) 輸入：",
            "I (-312, -72)", "room (-220, -72)", "door (-106, -72)", "move (32, -72)", "label (32, -72) 移動到" })
            Assert.Contains(line, screen);
        Assert.StartsWith("（拖曳", intro.text);
        // A tap on the background completes the tutorial message at once.
        Game.Run("click background");
        Assert.Equal("（拖曳文字卡片至框格內以輸入句子指令。）（輕點空白處可跳過訊息動畫）", intro.text);

        // Two quick taps skip the intro and the tutorial; the tray still fades in whole.
        Game.Start();
        Game.Run("click level1", "wait 1", "click enter", "key space", "key space", "wait 1");
        Assert.Equal(1, Game.Get<Image>("tray").color.a);
    }

    [Fact]
    public void CardsGoToTheirSlotsByClickOrDragAndComeBack()
    {
        Game.Start();
        Game.EnterLevel();
        // Each clicked card goes to a slot of its own: room to slot1, move to slot2, door to
        // slot3, while I, whose slot is already taken by room, stays at (-312, -72).
        Game.Run("click room", "wait 1", "click door", "wait 1", "click I", "wait 1", "click move", "wait 1");
        Assert.Equal(Game.Position("slot1"), Game.Position("room"));
        Assert.Equal(Game.Position("slot3"), Game.Position("door"));
        Assert.Equal(Game.Position("slot2"), Game.Position("move"));
        Assert.Equal(new Vector3(-312, -72), Game.Position("I"));

        // Clicking a slotted card sends it back to the tray, which frees slot1 for door to be
        // dragged in.
        Game.Run("click room", "wait 1", "drag door slot1", "wait 1");
        Assert.Equal(new Vector3(-220, -72), Game.Position("room"));
        Assert.Equal(Game.Position("slot1"), Game.Position("door"));
        // Dropped at (600, -450), away from any slot, door returns to the tray; with move clicked
        // back too, every slot_inserted entry is -1.
        Game.Run("drag door 600 -450", "wait 1", "click move", "wait 1");
        Assert.Equal(new Vector3(-106, -72), Game.Position("door"));
        Assert.Equal(new Vector3(32, -72), Game.Position("move"));
        Assert.Equal(new[] { -1, -1, -1 }, card.slot_inserted);
    }

    [Fact]
    public void ThreeFilledSlotsAreAnsweredAndAValidAnswerRevealsItsCards()
    {
        Game.Start();
        Game.EnterLevel(english: true);
        Game.Run("click I", "wait 1", "click move", "wait 1", "click room", "wait 0.3");
        var dialog = Game.Get<Text>("dialog");
        // 0.3 seconds after the third slot fills, the dialog has started typing but holds fewer
        // than 24 characters.
        Assert.True(dialog.text.Length is > 0 and < 24);
        Game.Run("click background");
        Assert.Equal("...I am here, right now!", dialog.text);

        Assert.Null(GameObject.Find("inspect"));
        // The inspect card does not exist before the I, move, door answer; that answer then puts
        // inspect and open into the tray at (-152, -72) and (-14, -72).
        Assert.StartsWith("I \"inspect\" this door", Game.Say("I", "move", "door"));
        Assert.Contains("label (-152, -72) inspect", Player.Show());
        Assert.Contains("label (-14, -72) open", Player.Show());

        // Cards rearranged into no answer while a valid answer types leave that answer's cards to come.
        Game.Start();
        Game.EnterLevel();
        Game.Run("click I", "wait 1", "click move", "wait 1", "click door", "wait 0.3", "click I", "wait 1", "click room", "wait 4");
        // The slots end as {1, 3, 2}, ids matching the Ans values used in RuleTests for room, move
        // and door, and inspect is still created by the 4 second mark.
        Assert.Equal(new[] { 1, 3, 2 }, card.slot_inserted);
        Assert.NotNull(GameObject.Find("inspect"));
    }

    [Fact]
    public void TheWholePuzzleOpensTheDoorSavesLevelOneAndUnlocksChapterTwo()
    {
        var output = Game.Start();
        Game.EnterLevel();
        // Sixteen answers set the room up for escape, and none of them saves progress.
        foreach (var (left, middle, right) in new[] {
            ("I", "move", "door"), ("I", "inspect", "room"), ("I", "inspect", "table"), ("I", "open", "drawer"),
            ("table", "move", "window"), ("I", "move", "window"), ("I", "open", "window"), ("I", "move", "table"),
            ("rod", "move", "door"), ("table", "move", "rod"), ("I", "climb", "rod"), ("I", "open", "ceiling"),
            ("I", "move", "table"), ("table", "move", "window"), ("rod", "move", "table"), ("I", "move", "door") })
            Game.Say(left, middle, right);
        Assert.Equal(0, Game.SavedLevel);

        // Only the final key, open, door answer plays door_opens, shows the congratulation text
        // and saves level 1.
        Assert.Equal("門打開了！我逃出去了！", Game.Say("key", "open", "door"));
        Assert.Contains("sound: door_opens", output.ToString());
        Assert.Contains("congratulation (0, 0) （第一獄完）", Player.Show());
        Assert.Equal(1, Game.SavedLevel);

        // Back on the menu the saved level has unlocked chapter two.
        Game.Run("click settings", "click main_menu");
        Assert.DoesNotContain("level2_lock", Player.Show());
        Game.Run("click level2", "wait 2");
        Assert.Contains("逃離之後", Player.Show());
    }

    [Fact]
    public void TheSettingsPanelTogglesAndTheSlidersSetTheVolumes()
    {
        var output = Game.Start();
        Game.EnterLevel();
        Game.Run("click settings");
        Assert.Contains("BGM_volume (600, 350) 背景音樂音量", Player.Show());
        Assert.Contains("quit_game (600, -30) 離開遊戲", Player.Show());
        Game.Run("slide music 0.5", "slide effects 0.25", "click settings", "click I");
        Assert.Null(GameObject.Find("setting_scroll_view"));
        Assert.Equal(0.5f, Game.Get<AudioSource>("BGM").volume);
        Assert.Contains("sound: put_back (volume 0.25)", output.ToString());
    }
}
