/*
 * Checks the rules that the end-to-end jobs rest on: Level1's replies to answers given as three
 * numeric card ids, the slot and tray layout, and the saved progress. Game.Level builds a level
 * directly, and each local Say passes an Ans to GetDialogue on that same instance, so the room's
 * state carries from one call to the next until a new level is built. Card ids follow the Ans
 * values used here, such as 0 for I, 3 for move, 2 for door, 6 for table and 10 for rod.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on: Level1's answers, the slots and the tray, the progress file.</summary>
public class RuleTests
{
    [Fact]
    public void RefusedMovesLeaveTheRoomAsItWas()
    {
        var level = Game.Level(chinese: false);
        var output = new StringWriter();
        // Console output is captured so that table_moved can be shown absent after the refused
        // table moves.
        System.Console.SetOut(output);
        string Say(int left, int middle, int right) => level.GetDialogue(new Ans(left, middle, right));

        // Once the rod leans on the table, every later attempt to move the table is refused.
        Assert.Equal("I move the rod to the table, and stand it against the edge of the table.", Say(10, 3, 6));
        Assert.StartsWith("I can't move the table to the door. The rod is relying on the table", Say(6, 3, 2));
        Assert.StartsWith("I can't move the table. The table is supporting the rod", Say(6, 3, 7));
        Assert.StartsWith("I can't move the table to the rod. The table is supporting the rod", Say(6, 3, 10));
        Assert.StartsWith("I can't move the table to my side. The table is supporting the rod", Say(6, 3, 0));
        Assert.DoesNotContain("table_moved", output.ToString());
        // The rod still leans on the table, and the table has not come to the window.
        Assert.StartsWith("When I am climbing the rod, the rod slides off the table", Say(0, 8, 10));
        // The window is still out of reach because the table never moved.
        Assert.Equal("Window is too high, I am not able to go up there...", Say(0, 3, 7));

        // A rod only beside the player leans on nothing, so the table cannot fix it for climbing.
        level = Game.Level(chinese: false);
        Assert.Equal("I move the rod to my side.", Say(10, 3, 0));
        Assert.Equal("I can't move the table to the rod, the rod needs to rely on something first.", Say(6, 3, 10));
        Assert.StartsWith("I climbed the rod using my hands; but the rod had nothing to support it", Say(0, 8, 10));
        Assert.StartsWith("The ceiling is too high", Say(0, 5, 11));
    }

    [Fact]
    public void TheRodRefusalsNameWhereThePlayerStandsInEnglish()
    {
        var level = Game.Level(chinese: false);
        string Say(int left, int middle, int right) => level.GetDialogue(new Ans(left, middle, right));

        // Moving the table to the window first lets the player stand on it.
        Say(6, 3, 7);
        Assert.Equal("I stepped on the table and reached to the window, now what?...", Say(0, 3, 7));
        Assert.Equal("I can't move the rod, I am standing on the table!", Say(10, 3, 7));
        // Set-up answers whose replies are not checked; after them the climb succeeds and the rod
        // refusal names climbing instead of the table.
        Say(0, 3, 6);
        Say(10, 3, 2);
        Say(6, 3, 10);
        Assert.StartsWith("I have climbed the rod", Say(0, 8, 10));
        Assert.Equal("I can't move the rod, I am climbing the rod!", Say(10, 3, 7));
    }

    [Fact]
    public void AnAnswerGivesItsCardsOnlyTheFirstTime()
    {
        Game.Start();
        Game.EnterLevel();
        Game.Say("I", "move", "door");
        Game.Say("I", "move", "room");
        // Repeating an answer gives a different reply, and the answer is marked text_displayed.
        Assert.Equal("我走到門前面，這不是自動門...。", Game.Say("I", "move", "door"));
        Assert.True(Game.Get<Level1>("game").GetValidAns(new Ans(0, 3, 2)).text_displayed);
    }

    [Fact]
    public void TheSameCardsInOtherSlotsAreNoAnswer()
    {
        var output = Game.Start();
        Game.EnterLevel();
        Game.Run("click room", "wait 1", "click move", "wait 1", "click I", "wait 1");
        Assert.Equal(new[] { 1, 3, 0 }, card.slot_inserted);
        Assert.Equal("", Game.Get<Text>("dialog").text);
        Assert.False(new Ans(0, 3, 1).Same(new Ans(1, 3, 0)));
        // Clearing the captured text ensures type_writer comes from the next answer only.
        output.GetStringBuilder().Clear();

        Assert.Equal("...我本來就被困在這密室。", Game.Say("I", "move", "room"));
        Assert.Contains("sound: type_writer", output.ToString());
    }

    [Fact]
    public void TheTrayWrapsInto700WideRowsAndReflowsWhenACardLeaves()
    {
        Game.Start();
        Game.EnterLevel();
        Game.Say("I", "move", "door");
        Game.Run("click door", "wait 1", "click move", "wait 1", "click I", "wait 1");
        Assert.Equal(new Vector3(238, -72), Game.Position("move"));
        Assert.Equal(new Vector3(-312, -132), Game.Position("I"));

        Game.Run("click room", "wait 1");
        Assert.Equal(new Vector3(-266, -72), Game.Position("inspect"));
        Assert.Equal(new Vector3(240, -72), Game.Position("I"));
    }

    [Fact]
    public void ACardReturnsToTheTrayAfterARowFilledExactly()
    {
        Game.Start();
        Game.Run("click level1", "wait 1", "click enter");
        // Widths with which the second row ends exactly at 700 once I has left the tray.
        float[] widths = { 100, 290, 390, 280 };
        // The widths are set before the tray is laid out, which happens only after the space and
        // the wait.
        for (int id = 0; id < widths.Length; id++)
            Initialized_Game.card_list[id].GetComponent<RectTransform>().sizeDelta = new Vector2(widths[id], 50);
        Game.Run("key space", "wait 3.5", "click I", "wait 1");
        Assert.Equal(Game.Position("slot1"), Game.Position("I"));

        Game.Run("click I", "wait 1");
        Assert.Equal(new Vector3(-292, -192), Game.Position("I"));
        Assert.Equal(-1, card.slot_inserted[0]);
    }

    [Fact]
    public void OnlyASavedLevelOneUnlocksChapterTwoAndTheFileIsKept()
    {
        // A saved level of 2 keeps the lock, and starting the game leaves the stored 2 untouched.
        Game.Start(savedLevel: 2);
        Assert.Contains("level2_lock", Player.Show());
        Assert.Equal(2, Game.SavedLevel);
    }
}
