/*
 * Tests the United scene, which the constructor opens fresh for each test after the base reset.
 * The tests cover registration and a walk whose age stages change over time, events that pause
 * time and collect five inputs into a marker, and how a marker turns and scales. They also cover
 * bubbles written from a panel with name and message toggles, and the intro chosen by the template
 * saved in preferences. Every check goes through typed commands, each followed by one frame, plus
 * Engine.Run for timed steps.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnitedTests : Scene
{
    /// <summary>
    /// The inputs filled in order during an event. Index i matches panel eventSteps{i} and the
    /// marker's age, context, people, feeling and message texts.
    /// </summary>
    static readonly string[] steps = { "ageEvent", "contextEvent", "peopleEvent", "feelingEvent", "messageEvent" };

    public UnitedTests() => Open("United");

    /// <summary>
    /// Completes registration in one call, for tests that need the walk already running.
    /// </summary>
    static void Register() => Do("click UIManager Play", "type nameField Lucia", "type ageField 7", "click UIManager Register");

    [Fact]
    public void RegisterStartsAWalkThatGrowsUpAndEndsOnTheTitle()
    {
        Assert.True(Shown("intro"));
        // Registering without an age keeps the register panel open.
        Do("click UIManager Play", "type nameField Lucia", "click UIManager Register");
        Assert.True(Shown("register"));
        Do("type ageField 7", "click UIManager Register");
        Assert.True(Shown("memory"));
        Assert.False(Shown("menuParticles"));
        // Timings traced from here: ages1 replaces ages0 at 15.1 s, ages2 follows at 30.1 s, and
        // at 60.1 s the title shows with the player within one unit of endPoint.
        Engine.Run(15.1f);
        Assert.True(Shown("ages1") && !Shown("ages0"));
        Engine.Run(15);
        Assert.True(Shown("ages2") && !Shown("ages1") && !Shown("title"));
        Engine.Run(30);
        Assert.True(Shown("title") && Shown("ages2"));
        Assert.True(Vector3.Distance(Find("Player").transform.position, Find("endPoint").transform.position) < 1);
    }

    [Fact]
    public void AnAgeThatIsNotAWholeNumberLeavesTheRegisterPanel()
    {
        Do("click UIManager Play", "type nameField Lucia", "type ageField seven");
        // The failed parse of "seven" reaches the test wrapped in TargetInvocationException, and
        // the panels stay as they were.
        Assert.Throws<TargetInvocationException>(() => Do("click UIManager Register"));
        Assert.True(Shown("register"));
        Assert.False(Shown("memory"));
    }

    [Fact]
    public void AnEventStopsTheWalkTakesFiveStepsAndLeavesAMarker()
    {
        Register();
        // Two events in a row, so the second one checks that markers add up and that the fields
        // were reset.
        for (int e = 0; e < 2; e++)
        {
            Do("click UIManager NewEvent");
            // NewEvent pauses time. The position read next is therefore where the marker should
            // appear, one unit higher.
            Assert.Equal(0, Time.timeScale);
            var at = Find("Player").transform.position;
            for (int i = 0; i < steps.Length; i++)
            {
                Do("click UIManager EventSteps");
                Assert.True(Shown("eventSteps" + i));
                // Each step types "{e}{i}" before advancing. For example, e = 1 and i = 3 gives
                // "13".
                Do($"type {steps[i]} {e}{i}", "click UIManager EventSteps");
            }
            // The e-th marker found is taken as the one this pass created.
            var marker = UnityEngine.Object.FindObjectsOfType<Evento>()[e];
            // Compared through ToString, so only the formatted, rounded coordinates must match.
            Assert.Equal((at + new Vector3(0, 1, 0)).ToString(), marker.transform.position.ToString());
            Assert.Equal(new[] { e + "0", e + "1", e + "2", e + "3", e + "4" },
                new[] { marker.age, marker.context, marker.people, marker.feeling, marker.message }.Select(t => t.text));
            // After the fifth step every field is empty, memory is shown again and time runs at 1.
            Assert.All(steps, s => Assert.Equal("", Get<InputField>(s).text));
            Assert.True(Shown("memory"));
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void AMarkerFacesTheCameraAndGrowsUnderThePointer()
    {
        // Calls InstantiateEvent directly, with no walk. One frame lets the marker turn toward the
        // camera.
        Get<GameManager>("GameManager").InstantiateEvent("7", "School", "Ana", "Happy", "Hi");
        Engine.Frame();
        var marker = Find("Evento(Clone)").transform;
        // Yaw must equal 180 to two decimal places.
        Assert.Equal(180, marker.eulerAngles.y, 2);
        Assert.True(marker.eulerAngles.x < 0);
        Do("click Evento(Clone) OnPointerEnter");
        // A tenth of a second after pointer enter the scale is 1.5. After pointer exit it is back
        // to 1.
        Engine.Run(0.1f);
        Assert.Equal(1.5f, marker.localScale.x);
        Do("click Evento(Clone) OnPointerExit");
        Engine.Run(0.1f);
        Assert.Equal(1f, marker.localScale.x);
    }

    [Fact]
    public void BubblesAreWrittenFromThePanelAndShownWhenNotBlank()
    {
        var cam = Find("cam").transform;
        Do("click BubblesManager OpenBubbles");
        Assert.True(Shown("bubblePanel") && !Shown("windows0"));
        // One second after opening, the camera sits at (2.30, 3.00, -5.00). Writing or closing
        // sets x back to 0.
        Engine.Run(1);
        Assert.Equal("(2.30, 3.00, -5.00)", cam.localPosition.ToString());
        // Set directly with a line break. The expected "Helloworld" shows that the break is
        // dropped.
        Get<InputField>("messageInput").text = "Hello" + Environment.NewLine + "world";
        Do("type namesInput Lucia", "click BubblesManager WriteBubbles");
        Assert.True(Shown("darkBubble") && Shown("bubble") && Shown("windows0") && !Shown("bubblePanel"));
        Assert.Equal("Helloworld", Get<Text>("message").text);
        Assert.Equal(0, cam.localPosition.x);
        Do("click BubblesManager OpenBubbles");
        // The name typed earlier is still in the field when the panel reopens.
        Assert.Equal("Lucia", Get<InputField>("namesInput").text);
        // A blank message hides the bubble.
        Do("type messageInput  ", "click BubblesManager WriteBubbles");
        Assert.False(Shown("bubble"));
        // Closing restores windows0 and the camera just as writing does, but without writing
        // anything.
        Do("click BubblesManager OpenBubbles", "click BubblesManager CloseBubbles");
        Assert.True(Shown("windows0") && !Shown("bubblePanel"));
        Assert.Equal(0, cam.localPosition.x);
    }

    [Fact]
    public void NamesAndMessagesAreShownOrHiddenOnEveryBubble()
    {
        Do("click BubblesManager OpenBubbles", "type namesInput Lucia", "type messageInput Hi", "click BubblesManager WriteBubbles");
        // Hiding names turns nameSi into nameNo and hides darkBubble. Hiding messages does the
        // same with msgSi, msgNo and bubble.
        Do("click BubblesManager ShowHideName");
        Assert.True(Shown("nameNo") && !Shown("nameSi") && !Shown("darkBubble") && Shown("bubble"));
        Do("click BubblesManager ShowHideMessage");
        Assert.True(Shown("msgNo") && !Shown("msgSi") && !Shown("bubble"));
        Do("click BubblesManager WriteBubbles");
        // With both hidden, writing again shows neither bubble until the toggles are switched
        // back.
        Assert.False(Shown("darkBubble") || Shown("bubble"));
        Do("click BubblesManager ShowHideName", "click BubblesManager ShowHideMessage");
        Assert.True(Shown("nameSi") && Shown("msgSi") && Shown("darkBubble") && Shown("bubble"));
    }

    [Theory]
    [InlineData("FirstStep", 1)]
    [InlineData("ThisIsMe", 2)]
    [InlineData("Other", 0)]
    public void ANewFileShowsTheIntroOfItsTemplate(string template, int intro)
    {
        // The constructor opened the scene without file set to new, so no intro is shown.
        Assert.False(Shown("winIntro"));
        PlayerPrefs.SetString("file", "new");
        PlayerPrefs.SetString("plantilla", template);
        // Reopened because the intro is chosen from preferences when the scene loads.
        Open("United");
        Assert.True(Shown("winIntro") && Shown("intro" + intro));
        // Exactly one of intro0 to intro2 is shown.
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => Shown("intro" + i)));
        Do("click guia CloseIntro");
        Assert.False(Shown("winIntro") || Shown("intro" + intro));
    }
}
