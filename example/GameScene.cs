/*
 * Build makes every object through Obj, which keeps each parentless object inactive and records in
 * roots whether it should start active. This lets the whole tree be built and every script field
 * filled before anything is switched on; Build's last step turns on the flagged roots. Components
 * go on through Add, which hands each named value to Engine.Set. Sprite, Frames, Points and Hint
 * are layouts built on Obj. The static routine field is set early in Build because every task
 * builder parents its task under routine's object and wires routine into its scripts.
 */
using System.Collections.Generic;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

// The game's scene as Unity would load it: the project's scripts placed and wired, blank sprites for art.
// Objects are made inactive and wired first, then the ones that start active are shown.
public static class GameScene
{
    /// <summary>
    /// Each parentless object, with whether it should start active; only Build's final loop reads
    /// the flag.
    /// </summary>
    private static readonly List<(GameObject go, bool active)> roots = new List<(GameObject, bool)>();
    /// <summary>
    /// Null until Build assigns it, so the task builders must only be called from Build after that
    /// assignment.
    /// </summary>
    private static Routine routine;

    public static void Build()
    {
        // Emptied first so a second Build does not switch on roots left from an earlier one.
        roots.Clear();
        Obj("Main Camera", null).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        var systems = Obj("Systems", null);
        // Starts hidden and is handed to MainMenu, which holds it from here on.
        var roomAmbience = Obj("RoomAmbience", null, active: false);
        // Hidden until the Start option's second listener sets it active.
        var window = Sprite("Window", null, active: false);
        var card = Sprite("TransitionCard", null).AddComponent<TransitionCard>();
        var menuObject = Obj("MainMenu", null);
        // Made before the menu and the tasks, which all take it as a field or as their parent.
        routine = Obj("Routine", null, active: false).AddComponent<Routine>();
        var outside = Sprite("Outside", null, active: false);
        var ambience = Obj("OutsideAmbience", null, active: false);
        ambience.AddComponent<StudioEventEmitter>();
        var outsideAmbience = ambience.AddComponent<OutsideAmbience>();

        // the menu
        var menu = Add<MainMenu>(menuObject, ("routine", routine), ("roomAmbience", roomAmbience), ("card", card));
        Add<Title>(Sprite("Title", menuObject, 0, 2.5f));
        // Two listeners run in the order given: menu.StartGame first, then the window is shown.
        Option("Start", menuObject, -1, menu.StartGame, () => window.SetActive(true));
        Option("Quit", menuObject, -2.5f, menu.QuitGame);
        Add<ReturnToMenu>(systems, ("routine", routine), ("mainMenu", menu), ("window", window), ("outside", outside));

        // the day: played by hand once, then by the tasks themselves, faster and faster
        GameObject alarm = AlarmTask("AlarmClock", false), brush = BrushTask("BrushTeeth", false), eat = EatTask("Eat", false);
        GameObject email = EmailTask("Email", false), sheep = SheepTask("CountSheep", false), dance = DanceTask("SheepDance", false);
        // Each builder call makes a separate object, so these twins share layout with the manual
        // tasks but have autoComplete true.
        GameObject autoAlarm = AlarmTask("AutoAlarmClock", true), autoBrush = BrushTask("AutoBrushTeeth", true), autoEat = EatTask("AutoEat", true);
        GameObject autoEmail = EmailTask("AutoEmail", true), autoSheep = SheepTask("AutoCountSheep", true), autoDance = DanceTask("AutoSheepDance", true);
        // The only list with the bird, which gets no twin because its timer completes it. All six
        // lists below reuse the same auto objects rather than copies.
        Engine.Set(routine, "tasks_00", new[] { alarm, brush, eat, email, sheep, dance, BirdTask() });
        Engine.Set(routine, "tasks_01", new[] { autoAlarm, autoBrush, autoEat, autoEmail, autoSheep, autoDance });
        Engine.Set(routine, "tasks_02", new[] { autoAlarm, autoBrush, autoEat, autoEmail });
        Engine.Set(routine, "tasks_03", new[] { autoAlarm, autoEmail, autoSheep });
        Engine.Set(routine, "tasks_04", new[] { autoAlarm, autoEmail });
        Engine.Set(routine, "tasks_05", new[] { autoAlarm });
        // Six counts, one for each of the six task lists set above.
        Engine.Set(routine, "loopCounts", new[] { 1, 2, 2, 2, 3, 1 });
        Engine.Set(routine, "ending", outside);
        Engine.Set(routine, "outsideTone", ambience);
        Engine.Set(routine, "snap", "event:/Snap");

        // the ending: breathing outside
        var breath = Obj("Breath", outside);
        // Breath gets 12 frames, Breath0 to Breath11, with only Breath0 shown at first.
        Add<Breath>(breath, ("breathSprites", Frames("Breath", breath, 12)), ("mainMenu", menuObject), ("outside", outside), ("outsideAmbience", ambience),
            ("torso", Sprite("Torso", breath).transform), ("head", Sprite("Head", breath, 0, 1).transform),
            ("armLeft", Sprite("ArmLeft", breath, -1).transform), ("armRight", Sprite("ArmRight", breath, 1).transform),
            ("torsoInhaleScale", 1.2f), ("headRestingY", 1), ("headInhaleY", 1.3f), ("defaultInhaleMod", 0.5f), ("inhaleIncrement", 0.25f),
            ("inhale", "event:/Breath/Inhale"), ("exhale", "event:/Breath/Exhale"));
        // It sits under outside, which starts inactive, so this 2-second timer cannot run before
        // outside is shown; when it ends it calls GoOutside.
        Add<TimedScene>(Obj("Breeze", outside), ("duration", 2), ("OnTimerComplete", Event(outsideAmbience.GoOutside)));

        // Done last, so every field set above is in place before any root turns on; roots flagged
        // false stay off for the scripts to show.
        foreach (var (go, active) in roots)
            if (active) go.SetActive(true);
    }

    private static GameObject AlarmTask(string name, bool auto)
    {
        // Each task starts inactive under the routine object.
        var task = Obj(name, routine.gameObject, active: false);
        var clock = Sprite("Clock", task);
        var button = Obj("Button", clock, 0, 1.5f);
        // The button sits 1.5 above the clock's centre; this 1.5 by 0.5 box is the area the
        // finger's tip can press.
        button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1);
        var alarmClock = Add<AlarmClock>(clock, ("time", Sprite("Time", clock, 0, 0.5f)), ("buttonUp", Sprite("ButtonUp", button)), ("buttonDown", Sprite("ButtonDown", button, active: false)),
            ("routine", routine), ("alarmSound", "event:/Alarm/Buzz"), ("buttonPress", "event:/Alarm/Button"));
        var finger = Sprite("Finger", task, 0, 3.5f);
        // upY equals the finger's start height of 3.5, and its tip sits 0.5 below the finger. minX
        // and maxX bound it to a 6-unit span around the task.
        Add<FloatingFinger>(finger, ("speed", 2), ("minX", -3), ("maxX", 3), ("upY", 3.5f), ("pressedY", 1.6f), ("collisionPoint", Obj("Tip", finger, 0, -0.5f).transform),
            ("alarmClock", alarmClock), ("autoComplete", auto));
        Add<MoveLeft>(Sprite("AlarmCloud1", task, -3, 4), ("speed", 0.3f));
        Add<MoveLeft>(Sprite("AlarmCloud2", task, 4, 3.5f), ("speed", 0.2f));
        return task;
    }

    private static GameObject BrushTask(string name, bool auto)
    {
        var task = Obj(name, routine.gameObject, active: false);
        Sprite("Teeth", task, 0, 1);
        // Two empty points at x -2 and 2 serve as the toothbrush's constraints.
        var constraints = new[] { Obj("BrushLeft", task, -2).transform, Obj("BrushRight", task, 2).transform };
        Add<Toothbrush>(Sprite("Toothbrush", task), ("numBrushes", 4), ("constraints", constraints), ("routine", routine), ("autoComplete", auto), ("horridSound", "event:/Toothbrush"));
        Hint<ClickAndDragTutorial>("DragHint", task, -1, -2, ("moveDistace", 2));
        return task;
    }

    private static GameObject EatTask(string name, bool auto)
    {
        var task = Obj(name, routine.gameObject, active: false);
        // Four frames, Chew0 to Chew3, with only Chew0 shown at first.
        Add<Eat>(task, ("eatFrames", Frames("Chew", task, 4)), ("routine", routine), ("autoComplete", auto), ("chew", "event:/Chew"));
        var prompt = Obj("Prompt", task, 4);
        // The prompt sits at x 4, its key-down sprite one unit below it and its key-up sprite one
        // unit above.
        Add<AlternatingPressTutorial>(prompt, ("keyDown", Sprite("KeyDown", prompt, 0, -1).GetComponent<SpriteRenderer>()), ("keyUp", Sprite("KeyUp", prompt, 0, 1).GetComponent<SpriteRenderer>()));
        return task;
    }

    private static GameObject EmailTask(string name, bool auto)
    {
        var task = Obj(name, routine.gameObject, active: false);
        // Points puts the left keys at x -4, -3, -2 and the right keys at 2, 3, 4, all at y -3
        // within the task.
        Add<Keyboard>(task, ("textMesh", Obj("Screen", task, 0, 2).AddComponent<TextMeshPro>()), ("textCompletionAtStart", 0.9f), ("autoTypeDelay", 0.05f),
            ("leftArm", Sprite("LeftArm", task, -2, -2).transform), ("leftArmPoints", Points("LeftKey", task, -4)),
            ("rightArm", Sprite("RightArm", task, 2, -2).transform), ("rightArmPoints", Points("RightKey", task, 2)),
            ("routine", routine), ("autoComplete", auto), ("keyPress", "event:/Key"));
        Add<Sway>(Sprite("Plant", task, 6, -1), ("swayTime", 2), ("targetSway", 10));
        return task;
    }

    private static GameObject SheepTask(string name, bool auto)
    {
        var task = Obj(name, routine.gameObject, active: false);
        // The Dream is made first because each Sheep takes it as a field.
        var dream = Add<Dream>(task, ("routine", routine), ("autoComplete", auto));
        var sheep = new Sheep[6];
        for (int i = 0; i < sheep.Length; i++)
        {
            // x cycles -4, 0, 4 and the first three sit at y 1, so sheep 4 (i = 3) lands at (-4,
            // -2): two rows of three.
            var one = Obj("Sheep" + (i + 1), task, 4 * (i % 3) - 4, i < 3 ? 1 : -2);
            var coll = one.AddComponent<CapsuleCollider>();
            coll.radius = 0.8f;
            sheep[i] = Add<Sheep>(one, ("coll", coll), ("sheepSprite", Sprite("SheepSprite" + (i + 1), one).transform), ("poof", Obj("Poof" + (i + 1), one).AddComponent<ParticleSystem>()),
                ("dream", dream), ("bleet", "event:/Sheep/Bleat"));
        }
        // Set after the loop, since the array is only full once every Sheep exists.
        Engine.Set(dream, "sheep", sheep);
        Hint<ClickTutorial>("SheepHint", task, 0, -4);
        return task;
    }

    private static GameObject DanceTask(string name, bool auto)
    {
        var task = Obj(name, routine.gameObject, active: false);
        var posts = new[] { Sprite("Post1", task).transform, Sprite("Post2", task).transform, Sprite("Post3", task).transform };
        // Three slots at x -6, 0 and 6 for the posts to move between.
        var postPositions = new[] { Obj("PostWaiting", task, -6, 1).transform, Obj("PostActive", task, 0, 1).transform, Obj("PostGone", task, 6, 1).transform };
        // The manual task asks for three swipes, its twin for one.
        Add<Thumb>(Sprite("Thumb", task, 0, -2), ("swipeUpRotation", 30), ("swipeUpDelta", 1), ("swipeUpTime", 0.3f), ("posts", posts), ("postPositions", postPositions),
            ("numSwipes", auto ? 1 : 3), ("routine", routine), ("autoComplete", auto), ("swipeSound", "event:/Swipe"));
        Hint<SwipeTutorial>("SwipeHint", task, 3, -2, ("moveDistace", 1.5f));
        Add<TutorialRotate>(Sprite("RotateHint", task, -3, -2), ("holdTime", 0.5f), ("targetRotation", 20));
        return task;
    }

    // a timed scene: it ends by itself, so later loops need no twin
    private static GameObject BirdTask()
    {
        // Built once, since only tasks_00 lists it.
        var task = Obj("WakeUpBird", routine.gameObject, active: false);
        var bird = Obj("Bird", task, 0, -1);
        bird.AddComponent<CapsuleCollider>().height = 1;
        Add<Bird>(bird, ("birdSprites", new[] { Sprite("BeakClosed", bird), Sprite("BeakOpen", bird, active: false) }), ("jumpHeight", 1), ("flippedRotation", new Vector3(0, 180, 0)),
            ("birdTweet", "event:/Bird/Tweet"));
        for (int i = 1; i <= 2; i++)
        {
            // Cloud1 sits at x -3 and Cloud2 at x 3, both at y 3.
            var cloud = Obj("Cloud" + i, task, 6 * i - 9, 3);
            cloud.AddComponent<CapsuleCollider>().radius = 1;
            Add<Cloud>(cloud, ("cloudSprites", Frames("Cloud" + i + "Frame", cloud, 3)), ("speed", 0.2f));
        }
        // This 6-second timer calls routine.CompleteTask when it ends.
        Add<TimedScene>(Obj("Timer", task), ("duration", 6), ("OnTimerComplete", Event(routine.CompleteTask)));
        Hint<ClickTutorial>("BirdHint", task, 2, -1);
        return task;
    }

    private static void Option(string name, GameObject menu, float y, params UnityAction[] onClick)
    {
        var option = Sprite(name, menu, 0, y);
        // The 3 by 1 box is what the pointer must be over for the option.
        option.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
        // The arms sprite starts hidden; the listeners are bundled into one UnityEvent.
        Add<MenuOption>(option, ("hoverSelect", Sprite(name + "Arms", option, active: false)), ("OnClick", Event(onClick)));
    }

    // a tutorial prompt with its click and release sprites
    private static void Hint<T>(string name, GameObject task, float x, float y, params (string, object)[] fields) where T : Component, new()
    {
        var hint = Obj(name, task, x, y);
        // The click sprite shows and the release sprite is hidden; both are added after the
        // caller's own fields.
        var all = new List<(string, object)>(fields) { ("clickSprite", Sprite(name + "Click", hint)), ("releaseSprite", Sprite(name + "Release", hint, active: false)) };
        Add<T>(hint, all.ToArray());
    }

    // animation frames; the first one shows
    private static GameObject[] Frames(string name, GameObject parent, int count)
    {
        var frames = new GameObject[count];
        // Names are numbered from 0, for example Chew0 to Chew3.
        for (int i = 0; i < count; i++) frames[i] = Sprite(name + i, parent, active: i == 0);
        return frames;
    }

    private static Transform[] Points(string name, GameObject parent, float x)
    {
        var points = new Transform[3];
        // Three points at x, x + 1 and x + 2, all at y -3, named from 1, for example LeftKey1 at
        // -4.
        for (int i = 0; i < points.Length; i++) points[i] = Obj(name + (i + 1), parent, x + i, -3).transform;
        return points;
    }

    private static UnityEvent Event(params UnityAction[] calls)
    {
        var unityEvent = new UnityEvent();
        // Listeners are added in the order given, which is the order they are called.
        foreach (var call in calls) unityEvent.AddListener(call);
        return unityEvent;
    }

    private static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        // Values are set in the given order, each matched to a field by the name as written. The
        // component already exists by then, which is why roots wait inactive.
        foreach (var (field, value) in fields) Engine.Set(component, field, value);
        return component;
    }

    private static GameObject Sprite(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        // The renderer is all that makes an object a sprite here; its art stays blank.
        var go = Obj(name, parent, x, y, active);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // a root (parent null) waits inactive until the scene is wired
    private static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.localPosition = new Vector3(x, y);
        if (parent == null)
        {
            // Kept off until Build's final loop, whatever active says.
            go.SetActive(false);
            roots.Add((go, active));
        }
        else
        {
            go.transform.parent = parent.transform;
            // A child's own flag is set now; it only counts once its root is switched on.
            go.SetActive(active);
        }
        return go;
    }
}
