// The host's part, which Unity does here: builds in code the objects that the game's scene holds, gives
// them their serialized fields, then runs commands from standard input, one a line, and prints the
// screen after each: left | right | up | down | swipe X1 Y1 X2 Y2 | click OBJECT METHOD [ARG] | drag DX
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Both colours go to ScoreTracker and to the carousel, and Print finds the lit dot by
    /// comparing each dot's colour with Orange, so a dot counts as lit only when its colour equals
    /// this exact value.
    /// </summary>
    private static readonly Color Gray = new Color(0.5f, 0.5f, 0.5f);
    private static readonly Color Orange = new Color(1f, 0.5f, 0f);
    private readonly Text score;
    private readonly Text best;
    private readonly RectTransform panel;
    private readonly Image[] dots;
    private readonly ScrollRectSnap carousel;

    public Host()
    {
        Engine.Reset();
        new GameObject("Main Camera").AddComponent<Camera>();
        // Swipe coordinates are screen points, and this area spans x 40 to 680 and y 320 to 960,
        // given as x, y, width, height.
        new GameObject("TouchArea").AddComponent<Collider>().screenRect = new Rect(40, 320, 640, 640);
        score = Make<Text>("Score");
        best = Make<Text>("Best");
        Image scoreBackground = Make<Image>("ScoreBackground");
        // Set reaches only private instance fields, so a public field such as ScoreText is
        // assigned directly instead.
        Add<ScoreTracker>(s =>
        {
            s.ScoreText = score;
            Set(s, "HighScoreText", best);
            Set(s, "ScoreBgImage", scoreBackground);
            Set(s, "NormalScoreColor", Gray);
            Set(s, "HighScoreColor", Orange);
        });
        Game = Add<GameManager>(g =>
        {
            // Cells Cell0 to Cell15 are in row order, four per row, which is the order that
            // GameManager.ShowBoard writes and Print reads.
            g.Cells = Enumerable.Range(0, 16).Select(i => Make<Text>("Cell" + i)).ToArray();
            g.GameOverPanel = new GameObject("GameOver");
            g.GameUI = new GameObject("GameUI");
            g.IAPButton = new GameObject("RemoveAds");
        });
        Add<InputManager>(i =>
        {
            i.maxTime = 0.5f;
            i.minSwipeDistance = 50;
        });
        Add<SoundManager>(s => s.SoundEffect = new[] { Make<AudioSource>("Effects"), Make<AudioSource>("Buttons") });
        // A null setup is allowed: the script wakes with its default field values.
        Add<GooglePlayGamesManager>(null);
        Add<IAPManager>(null);
        Add<InAppPurchaseManager>(p =>
        {
            Set(p, "storeRewards", new List<int> { 0 });
            Set(p, "storeProductsAndroid", new List<StoreProduct> { new StoreProduct { id = "noads" } });
        });
        Add<SharingManager>(null);

        panel = Make<RectTransform>("Screenshots");
        dots = Enumerable.Range(0, 3).Select(i => Make<Image>("Dot" + i)).ToArray();
        Image[] screenshots = Enumerable.Range(0, 3).Select(i =>
        {
            RectTransform screenshot = Make<RectTransform>("Screenshot" + i);
            screenshot.parent = panel;
            // Screenshot i starts at x = 250 * i, so the three sit at 0, 250 and 500 inside the
            // panel.
            screenshot.anchoredPosition = new Vector2(250 * i, 0);
            return screenshot.gameObject.AddComponent<Image>();
        }).ToArray();
        carousel = Add<ScrollRectSnap>(s =>
        {
            s.panel = panel;
            s.img = screenshots;
            s.center = Make<RectTransform>("Center");
            s.NavigationImage = dots;
            Set(s, "defaultgray", Gray);
            Set(s, "Orange", Orange);
        });
    }

    public GameManager Game { get; }

    public static void Main()
    {
        Host host = new Host();
        // The first settle lets the scripts start, so the board shows its first two tiles before
        // the first print.
        host.Settle();
        host.Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
    }

    /// <summary>
    /// Runs one command, lets the frames that follow settle and prints the screen.
    /// </summary>
    public void Run(string line)
    {
        // A blank line returns before Settle and Print, so it produces no output at all.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "left":
                case "right":
                case "up":
                case "down":
                    // With case ignored, "left" + "Arrow" parses as KeyCode.LeftArrow, and the
                    // same holds for the other three directions.
                    Input.PressKey(Enum.Parse<KeyCode>(words[0] + "Arrow", true));
                    Engine.RunFrame();
                    break;
                case "swipe":
                    // Too few coordinates throw IndexOutOfRangeException, which the catch below
                    // reports.
                    Swipe(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])), 4);
                    break;
                case "click":
                    // An unknown type name gives null, so the next line throws. An overloaded
                    // method name makes GetMethod throw AmbiguousMatchException.
                    Type type = typeof(GameManager).Assembly.GetType(words[1]);
                    MethodInfo method = type.GetMethod(words[2]);
                    // Each parameter takes the next word, converted with the invariant culture.
                    // For example, "click GameManager EnableUI false" passes false. Extra words
                    // are ignored, and a missing word throws.
                    object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[3 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    // An instance method runs on the object of that type found in the scene; a
                    // static one runs with no target.
                    method.Invoke(method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type), args);
                    break;
                case "drag":
                    // After EndDrag, the Settle below gives the carousel the frames it needs to
                    // move the panel.
                    carousel.StartDrag();
                    panel.anchoredPosition = new Vector2(panel.anchoredPosition.x + Number(words[1]), 0);
                    Engine.RunFrame();
                    carousel.EndDrag();
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e)
        {
            // A method invoked through reflection wraps its exception in
            // TargetInvocationException, so the inner message is the one worth showing.
            Console.WriteLine("Cannot run '" + line + "': " + (e.InnerException ?? e).Message);
        }
        Settle();
        Print();
    }

    /// <summary>
    /// A touch that begins at from and ends at to, frames later.
    /// </summary>
    public void Swipe(Vector2 from, Vector2 to, int frames)
    {
        // With frames = 4, Began is seen in frame 1, Moved in frames 2 to 4 and Ended in frame 5.
        Input.SetTouch(TouchPhase.Began, from);
        for (int frame = 1; frame < frames; frame++)
        {
            Engine.RunFrame();
            Input.SetTouch(TouchPhase.Moved, to);
        }
        Engine.RunFrame();
        Input.SetTouch(TouchPhase.Ended, to);
        Engine.RunFrame();
    }

    public void Settle()
    {
        // Sixty frames give animations and snapping time to finish before the screen is printed.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.RunFrame();
        }
    }

    public void Print()
    {
        for (int row = 0; row < 4; row++)
        {
            // An empty cell prints as ".", and every cell is right-aligned in six characters.
            Console.WriteLine(string.Concat(Game.Cells.Skip(row * 4).Take(4).Select(c => (c.text == string.Empty ? "." : c.text).PadLeft(6))));
        }
        Console.WriteLine("Score " + score.text + "  Best " + best.text + (Game.GameOverPanel.activeSelf ? "  GAME OVER" : string.Empty)
            + (Game.IAPButton.activeSelf ? "  [Remove ads]" : string.Empty));
        // FindIndex returns -1 when no dot is orange, so the count printed is 0 in that case and 1
        // to 3 otherwise.
        Console.WriteLine("Carousel at " + Math.Round(panel.anchoredPosition.x) + ", dot " + (Array.FindIndex(dots, d => d.color.Equals(Orange)) + 1) + " of 3 lit");
    }

    private static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A script on an inactive object, given its fields before it wakes, as a loaded scene does.
    /// </summary>
    private static T Add<T>(Action<T> setup) where T : MonoBehaviour
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T script = gameObject.AddComponent<T>();
        setup?.Invoke(script);
        gameObject.SetActive(true);
        return script;
    }

    private static void Set(object target, string field, object value)
    {
        // Only private instance fields declared on the object's own type are searched, so a wrong
        // name gives null and throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static float Number(string text)
    {
        // The invariant culture makes "1.5" parse the same under every locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
