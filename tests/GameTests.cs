using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests
{
    private const string Email = "Hi Oliver,\n\nCould I book a meeting with you next Wednesday?\n\nPlease let me know ASAP\n\n Thanks,\nBradatro.";

    /// <summary>
    /// These helpers throw when the object isn't shown, since Seen then gives null.
    /// </summary>
    private static float Alpha(string name) => Player.Seen(name).GetComponent<SpriteRenderer>().color.a;

    private static float X(string name) => Player.Seen(name).position.x;

    private static float Y(string name) => Player.Seen(name).position.y;

    private static float Z(string name) => Player.Seen(name).eulerAngles.z;

    /// <summary>
    /// Multiline anchors count only whole lines, so "+Time" does not also count "+TimeX"; escaping
    /// keeps the slashes, colons and dots literal.
    /// </summary>
    private static int Count(string output, string line) => Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;

    [Fact]
    public void Menu_ShowsAndFadesInThenStartsTheRoutine()
    {
        using var player = new Player();
        Assert.NotNull(Player.Seen("RoomAmbience"));
        // The card stays opaque at 1.9 s, is about half clear at 3.4 s and clear by 5.1 s.
        player.Do("wait 1.9");
        Assert.Equal(1, Alpha("TransitionCard"));
        player.Do("wait 1.5");
        Assert.Equal(0.5f, Alpha("TransitionCard"), 1);
        player.Do("wait 1.7");
        Assert.Equal(0, Alpha("TransitionCard"), 3);

        Assert.Contains("+StartArms", player.Do("hover Start"));
        Assert.Contains("-StartArms", player.Do("move 5 -1"));

        string clicked = player.Do("click Start");
        // Just after the click the button is shrunk; it is back to full size by 0.35 s, but the
        // routine only comes at 0.5 s.
        Assert.InRange(Player.Seen("Start").localScale.x, 0.5f, 0.9f);
        Assert.DoesNotContain("Routine", clicked + player.Do("wait 0.35"));
        Assert.Equal(1, Player.Seen("Start").localScale.x, 2);
        string started = player.Do("wait 0.15");
        Assert.Contains("-MainMenu", started);
        Assert.Contains("+Routine", started);
        Assert.NotNull(Player.Seen("AlarmClock"));
    }

    [Fact]
    public void Quit_EndsTheGameAfterItsDelay()
    {
        using var player = new Player();
        // The quit lands between 0.4 s and 0.5 s after the click.
        player.Do("click Quit", "wait 0.4");
        Assert.False(player.Host.Quit);
        player.Do("wait 0.1");
        Assert.True(player.Host.Quit);
    }

    [Fact]
    public void Routine_PlaysEachListItsLoopCountsThenTheEnding()
    {
        using var player = new Player();
        string played = player.PlayTo("Outside") + player.Watch(30);

        // Only Routine, Outside and objects under Routine are kept. The filter needs Routine still
        // shown after the run, or Find is called on null.
        var shown = Regex.Matches(played, @"^\+(\w+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value)
            .Where(name => name == "Routine" || name == "Outside" || Player.Seen("Routine").Find(name) != null).ToArray();
        string[] first = { "AutoAlarmClock", "AutoBrushTeeth", "AutoEat", "AutoEmail", "AutoCountSheep", "AutoSheepDance" };
        // After the hand-played day come ten automatic loops of 6, 6, 4, 4, 3, 3, 2, 2, 2 and 1
        // tasks; each loop drops tasks from the end of the list.
        string[] expected = new[] { "Routine", "BrushTeeth", "Eat", "Email", "CountSheep", "SheepDance", "WakeUpBird" }
            .Concat(first).Concat(first)
            .Concat(first.Take(4)).Concat(first.Take(4))
            .Concat(new[] { "AutoAlarmClock", "AutoEmail", "AutoCountSheep", "AutoAlarmClock", "AutoEmail", "AutoCountSheep" })
            .Concat(new[] { "AutoAlarmClock", "AutoEmail", "AutoAlarmClock", "AutoEmail", "AutoAlarmClock", "AutoEmail" })
            .Concat(new[] { "AutoAlarmClock", "Outside" }).ToArray();
        Assert.Equal(expected, shown);
        Assert.Equal(1, Count(played, "sound: event:/Snap"));
        Assert.Contains("+OutsideAmbience", played);

        // each later task played itself: its sounds came once more a loop
        Assert.Equal(1 + 10, Count(played, "sound: event:/Alarm/Button"));
        // Eat is in four loops (6, 6, 4, 4) at four chews each, on top of the four played by hand.
        Assert.Equal(4 + 4 * 4, Count(played, "sound: event:/Chew"));
        // Six bleats by hand, then CountSheep is in four loops (6, 6, 3, 3).
        Assert.Equal(6 + 4 * 6, Count(played, "sound: event:/Sheep/Bleat"));
        // Three swipes by hand, and SheepDance is in only the two six-task loops.
        Assert.Equal(3 + 2, Count(played, "sound: event:/Swipe"));
    }

    [Fact]
    public void Escape_MidTaskReturnsToTheMenu()
    {
        using var player = new Player();
        player.PlayTo("BrushTeeth");
        string escaped = player.Do("key Escape");
        Assert.Contains("-Routine", escaped);
        Assert.Contains("-Window", escaped);
        Assert.Contains("+MainMenu", escaped);
        Assert.Null(Player.Seen("BrushTeeth"));
    }

    [Fact]
    public void AlarmClock_BuzzesUntilTheFingerPressesItsButton()
    {
        using var player = new Player();
        Assert.Contains("sound: event:/Alarm/Buzz", player.StartGame());
        // 0.65 s is 39 frames, enough for one blink of Time and one buzz.
        string flashing = player.Watch(0.65f);
        Assert.Equal(1, Count(flashing, "-Time"));
        Assert.Equal(1, Count(flashing, "+Time"));
        Assert.Equal(1, Count(flashing, "sound: event:/Alarm/Buzz"));

        // away from the button the finger only goes down and up again
        Assert.True(Mathf.Abs(X("Finger")) > 2);
        // Away from the button the press still takes the finger down to 1.6 at 0.4 s and back to
        // 3.5 by 1.2 s.
        string missed = player.Do("key Space", "wait 0.4");
        Assert.Equal(1.6f, Y("Finger"), 3);
        missed += player.Do("wait 0.8");
        Assert.Equal(3.5f, Y("Finger"), 3);
        Assert.DoesNotContain("ButtonDown", missed);
        Assert.Contains("sound: event:/Alarm/Buzz", missed);

        // The finger keeps moving sideways, so the test waits until it is within 1 of the button.
        player.Until(() => Mathf.Abs(X("Finger")) < 1);
        string pressed = player.Do("key Space", "wait 0.15");
        Assert.Contains("+ButtonDown", pressed);
        Assert.Contains("-ButtonUp", pressed);
        Assert.Contains("sound: event:/Alarm/Button", pressed);
        Assert.NotNull(Player.Seen("Time"));
        // The clock leaves between 0.15 s and 0.45 s after the press.
        string next = player.Do("wait 0.3");
        Assert.DoesNotContain("Buzz", next);
        Assert.Contains("-AlarmClock", next);
        Assert.Contains("+BrushTeeth", next);
    }

    [Fact]
    public void Toothbrush_FollowsTheDragBetweenItsBoundsAndCountsEachReach()
    {
        using var player = new Player();
        player.PlayTo("BrushTeeth");
        string brushed = player.Do("down", "move -4 0");
        // A drag to -4 stops at the bound of -2, and going further does not count as another
        // reach.
        Assert.Equal(-2, Player.Seen("Toothbrush").localPosition.x, 3);
        Assert.Contains("sound: event:/Toothbrush", brushed);
        player.Do("move -6 0");
        Assert.Equal(-2, Player.Seen("Toothbrush").localPosition.x, 3);
        // This is only the third reach, so the task is still shown.
        player.Do("move 4 0", "move -4 0", "wait 0.3");
        Assert.NotNull(Player.Seen("BrushTeeth"));
        Assert.Contains("-BrushTeeth", player.Do("move 4 0", "wait 0.3"));
    }

    [Fact]
    public void Eat_ChewsDownThenUpAndPromptsTheNextKey()
    {
        using var player = new Player();
        player.PlayTo("Eat");
        Assert.False(Player.Seen("KeyUp").GetComponent<SpriteRenderer>().enabled);
        string chewed = player.Do("key DownArrow", "wait 0.2");
        Assert.Contains("sound: event:/Chew", chewed);
        Assert.Contains("+Chew3", chewed);
        Assert.Contains("-KeyDown", chewed);
        Assert.Contains("+KeyUp", chewed);
        // A second Down in a row neither chews nor counts; the keys must alternate.
        Assert.DoesNotContain("Chew", player.Do("key DownArrow", "wait 0.2"));
        player.Do("key UpArrow", "wait 0.2", "key DownArrow", "wait 0.2");
        Assert.NotNull(Player.Seen("Eat"));
        Assert.Contains("-Eat", player.Do("key UpArrow", "wait 0.3"));
    }

    [Fact]
    public void Keyboard_TypesTheEmailAKeyAtATimeWithEachArmInTurn()
    {
        using var player = new Player();
        player.PlayTo("Email");
        var screen = Player.Seen("Screen").GetComponent<TextMeshPro>();
        // The screen starts with the first 92 characters, and each typed key adds the next one
        // whatever letter is typed. The 12 keys here finish the email.
        Assert.Equal(Email.Substring(0, 92), screen.text);
        Assert.Contains("sound: event:/Key", player.Do("type x", "wait 0.2"));
        Assert.Equal(Email.Substring(0, 93), screen.text);
        Assert.Contains(Player.Seen("LeftArm").position.ToString(), new[] { "LeftKey1", "LeftKey2", "LeftKey3" }.Select(key => Player.Seen(key).position.ToString()));
        // Arrow keys and mouse presses type nothing.
        Assert.DoesNotContain("Key", player.Do("key UpArrow", "key LeftArrow", "down", "up"));
        Assert.Equal(Email.Substring(0, 93), screen.text);
        player.Do("type y", "wait 0.2");
        Assert.Contains(Player.Seen("RightArm").position.ToString(), new[] { "RightKey1", "RightKey2", "RightKey3" }.Select(key => Player.Seen(key).position.ToString()));
        player.Do("type abcdefghij");
        Assert.Equal(Email, screen.text);
        Assert.Contains("-Email", player.Do("wait 0.3"));
    }

    [Fact]
    public void Dream_CountsEachSheepOnceAndPoofsTheRestAtTheCount()
    {
        using var player = new Player();
        player.PlayTo("CountSheep");
        // Sheep6 wobbles now and then, and it is level again within 0.4 s.
        player.Until(() => Z("Sheep6") != 0);
        Assert.NotEqual(0, Z("Sheep6"));
        player.Do("wait 0.4");
        Assert.Equal(0, Z("Sheep6"), 3);

        string poofed = player.Do("click Sheep1", "wait 0.2");
        Assert.Contains("sound: event:/Sheep/Bleat", poofed);
        Assert.Contains("+Poof1", poofed);
        Assert.Equal(0, Player.Seen("SheepSprite1").localScale.x, 3);
        // A sheep that has already poofed gives no second bleat.
        Assert.DoesNotContain("Bleat", player.Do("click Sheep1"));
        player.Do("click Sheep2", "click Sheep3", "wait 0.3");
        Assert.NotNull(Player.Seen("CountSheep"));
        string counted = player.Do("click Sheep4", "wait 0.3");
        // The fourth sheep reaches the count. The three bleats all come in this step.
        Assert.Equal(3, Count(counted, "sound: event:/Sheep/Bleat"));
        Assert.Contains("-CountSheep", counted);
    }

    [Fact]
    public void Thumb_SwipesThePostsOnAQuickUpwardDrag()
    {
        using var player = new Player();
        player.PlayTo("SheepDance");
        string[] posts = { "Post1", "Post2", "Post3" };
        string active = posts.Single(post => X(post) == 0);
        // An upward drag of 0.5 is too small to swipe, so the thumb stays level.
        string small = player.Do("move 0 0", "down", "move 0 0.5", "wait 0.5", "up", "wait 0.2");
        Assert.DoesNotContain("Swipe", small);
        Assert.Equal(0, Z("Thumb"));

        Assert.Contains("sound: event:/Swipe", player.Do("move 0 0", "down", "move 0 2", "wait 0.3"));
        Assert.Equal(30, Z("Thumb"), 3);
        Assert.Equal(6, X(active), 3);
        // After a swipe another post takes the middle, so exactly one is always at 0.
        Assert.Single(posts, post => X(post) == 0);
        player.Do("up", "wait 0.2");
        Assert.Equal(0, Z("Thumb"), 3);
        // With the swipe above, this makes three swipes, which ends the task.
        player.Swipe();
        Assert.NotNull(Player.Seen("SheepDance"));
        Assert.Contains("-SheepDance", player.Swipe() + player.Do("wait 0.1"));
    }

    [Fact]
    public void Bird_JumpsAndFlipsOnAClickAndCloudsMorph()
    {
        using var player = new Player();
        player.PlayTo("WakeUpBird");
        string tweeted = player.Do("click Bird", "wait 0.2");
        Assert.Contains("sound: event:/Bird/Tweet", tweeted);
        Assert.Contains("+BeakOpen", tweeted);
        Assert.True(Y("Bird") > -1);
        // Clicks while the bird is in the air are ignored.
        Assert.DoesNotContain("Tweet", player.Do("click Bird"));
        player.Do("wait 1");
        // The bird lands at -1 turned round, and it can tweet again.
        Assert.Equal(-1, Y("Bird"), 3);
        Assert.Equal(180, Player.Seen("Bird").eulerAngles.y, 3);
        Assert.NotNull(Player.Seen("BeakClosed"));
        Assert.Contains("Tweet", player.Do("click Bird"));

        float cloudX = X("Cloud1");
        player.Do("click Cloud1", "wait 0.2");
        Assert.NotNull(Player.Seen("Cloud1Frame2"));
        player.Do("click Cloud1", "wait 0.2");
        Assert.NotNull(Player.Seen("Cloud1Frame0"));
        Assert.True(X("Cloud1") > cloudX);
        // The bird task ends by itself, with no more input.
        Assert.Contains("-WakeUpBird", player.Do("wait 4.5"));
    }

    [Fact]
    public void Breath_InAndOutThriceThenBackToTheMenu()
    {
        using var player = new Player();
        player.PlayTo("Outside");
        player.Until(() => Player.Seen("Outside") != null);
        Assert.Contains("sound: Outside = 1", player.Do("wait 2.1"));

        // A tap of 0.1 s is too short to start a breath.
        string early = player.Do("down", "wait 0.1", "up", "wait 0.5");
        Assert.DoesNotContain("Exhale", early);
        Assert.NotNull(Player.Seen("Breath0"));
        string exhaled = "";
        for (int breath = 1; breath <= 3; breath++)
        {
            // Holding for 1.5 s finishes the inhale: frame 7, torso scaled to 1.2, head at 1.3.
            Assert.Contains("sound: event:/Breath/Inhale start", player.Do("down", "wait 1.5"));
            Assert.NotNull(Player.Seen("Breath7"));
            Assert.Equal(1.2f, Player.Seen("Torso").localScale.x, 2);
            Assert.Equal(1.3f, Y("Head"), 2);
            // a click while breathing out leaves the exhale to finish
            exhaled = player.Do("up", "wait 0.1", "down", "up") + player.Watch(1);
            Assert.Contains("sound: event:/Breath/Exhale start", exhaled);
            Assert.Contains("+Breath11", exhaled);
            Assert.Equal(breath == 3, exhaled.Contains("+MainMenu"));
            if (breath < 3) Assert.NotNull(Player.Seen("Breath4"));
        }
        Assert.Contains("sound: Outside = 0", exhaled);
        Assert.Contains("-OutsideAmbience", exhaled);
        Assert.Contains("-Outside", exhaled);
    }

    [Fact]
    public void PromptsAndAmbientMotion_LoopAsTheirCodeSays()
    {
        using var player = new Player();
        player.Do("wait 4");
        // The title tilts to -6 at 4 s and is back to 0 at 8 s.
        Assert.Equal(-6, Z("Title"), 1);
        player.Do("wait 4");
        Assert.Equal(0, Z("Title"), 1);

        player.StartGame();
        float cloudX = X("AlarmCloud1");
        player.Do("wait 1");
        // The cloud drifts left by 0.3 each second.
        Assert.Equal(cloudX - 0.3f, X("AlarmCloud1"), 2);

        player.Until(() => Mathf.Abs(X("Finger")) < 1);
        player.Do("key Space");
        player.Until(() => Player.Seen("DragHint") != null);
        player.Do("wait 1");
        // The hint is at 1 after 1 s, at -1 after 2 s and at 1 again after 3.5 s.
        Assert.Equal(1, X("DragHint"), 1);
        player.Do("wait 1");
        Assert.Equal(-1, X("DragHint"), 1);
        player.Do("wait 1.5");
        Assert.Equal(1, X("DragHint"), 1);

        player.BrushTeeth();
        player.Eat();
        player.Until(() => Player.Seen("Plant") != null);
        player.Do("wait 2");
        Assert.Equal(10, Z("Plant"), 1);
        player.Do("wait 2");
        Assert.Equal(0, Z("Plant"), 0);

        player.TypeEmail();
        string hinted = player.Watch(0.6f);
        // The sheep hint plays twice in 0.6 s.
        Assert.Equal(2, Count(hinted, "+SheepHintRelease"));
        Assert.Equal(2, Count(hinted, "+SheepHintClick"));

        player.CountSheep();
        player.Until(() => Player.Seen("SwipeHint") != null);
        Assert.Equal(0, Z("RotateHint"));
        string swiped = player.Do("wait 0.5");
        Assert.Equal(20, Z("RotateHint"));
        swiped += player.Do("wait 0.7");
        Assert.Equal(0, Z("RotateHint"));
        Assert.Equal(-0.5f, Y("SwipeHint"), 1);
        swiped += player.Watch(2.2f);
        Assert.Contains("+SwipeHintRelease", swiped);
        Assert.Equal(-2, Y("SwipeHint"), 1);
        Assert.Contains("+SwipeHintClick", player.Do("wait 0.5"));
    }
}
