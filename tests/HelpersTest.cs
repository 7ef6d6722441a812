/*
 * Drives the start scene and a few hand-built objects, then checks what they leave behind: panel
 * positions, which objects survive reopening the scene, logged errors, recorded analytics events
 * and anchored positions. Each test runs its steps in order against the shared host state. After
 * each trigger it steps or runs frames, so that start-up code and started routines have acted
 * before the assertions read the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

// The start-up helpers: on the start scene, and in the few objects a level holds.
public class HelpersTest : GameTest
{
    /// <summary>
    /// Only objects active in the hierarchy with exactly this name are counted, so an inactive copy
    /// does not count; used to prove each kept object exists once after the start scene is
    /// reopened.
    /// </summary>
    static int Count(string name) => UnityHost.Objects.Count(g => g.name == name && g.activeInHierarchy);

    [Fact]
    public void StartSceneMakesOneUIRootKeepsItsObjectsAndOpensPanels()
    {
        Screen.SetResolution(1920, 1080, true); // 16:9, no close button moved for a 4:3 screen
        // Inside the callback the loading panel still sits at y 0 and the hints panel is put at
        // zero; the asserts after boot expect both moved down to -5000, the hidden position used
        // throughout these tests.
        NewsTest.Boot(null, () =>
        {
            Assert.Equal(0f, GameObject.Find("Panel-loading").transform.localPosition.y);
            GameObject.Find("Panel-Hints").transform.localPosition = Vector3.zero;
        });
        GameObject root = GameObject.Find("UIRoot"), functions = GameObject.Find("GameFunctions");
        Assert.Equal(-5000f, GameObject.Find("Panel-loading").transform.localPosition.y);
        Assert.Equal(-5000f, GameObject.Find("Panel-Hints").transform.localPosition.y);
        // On a 16:9 screen the purchase panel's close button is expected to keep x 0.
        Assert.Equal(0f, GameObject.Find("Panel-Purchase/Button-Close").transform.localPosition.x);

        // Opening and then exiting the prison intro must move its panel back down to -5000.
        GameObject.Find("Hints").SendMessage("prisonIntro");
        GameObject.Find("Panel-PrisonIntro").SendMessage("exitPrisonIntro");
        Assert.Equal(-5000f, GameObject.Find("Panel-PrisonIntro").transform.localPosition.y);

        // A menu object carrying the Test component: its second button is expected to bring up the
        // yacht big-ad panel within a second of frames.
        Make("TestMenu", null, typeof(Test)).SendMessage("testButton2");
        UnityHost.Run(1f);
        Assert.NotNull(GameObject.Find("Panel-MainMenuYachtAds/YachtBigAd"));

        // Reopening the start scene must not duplicate persistent objects: UIRoot and
        // GameFunctions stay the same instances, each listed name appears once, and no object
        // whose name ends in -KeepMe is left.
        UnityHost.Open("main");
        UnityHost.Step();
        Assert.Same(root, GameObject.Find("UIRoot"));
        Assert.Same(functions, GameObject.Find("GameFunctions"));
        foreach (string kept in new[] { "UIRoot", "GameFunctions", "Hints", "tsFacebook", "GleyAdsController", "GameNews-Persistent" })
            Assert.Equal(1, Count(kept));
        Assert.Equal(0, UnityHost.Objects.Count(g => g.name.EndsWith("-KeepMe")));

        // The first test button is expected to load the prison scene, with no errors logged along
        // the way.
        Make("TestMenu", null, typeof(Test)).SendMessage("testButton");
        UnityHost.Step();
        Assert.Equal("Prison", UnityHost.LoadedScenes.Last());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void FingerGesturesFlurryEventAndTestLog()
    {
        // The finder must find the input object under each of the three names it may carry, and
        // disabling then enabling must toggle activeSelf on that same object.
        GameObject input = Make("FingerGestures");
        enableDisableFingerGestures finder = Make<enableDisableFingerGestures>("GUI");
        foreach (string name in new[] { "FingerGestures", "_FingerGestureObj", "!!FingerGestureObj" })
        {
            input.name = name;
            Assert.Same(input, finder.findFingerGesturesObj());
            finder.disableFingerGestures();
            Assert.False(input.activeSelf);
            finder.enableFingerGestures();
            Assert.True(input.activeSelf);
        }

        // All three are made in one build, and one step runs their start-up: a FlurryEvent with a
        // name, one without a name under Parent, and a TEST component.
        UnityHost.Build(() =>
        {
            Make<FlurryEvent>("Named").eventName = "Level1-Start";
            Make("Unnamed", Make("Parent").transform, typeof(FlurryEvent));
            Make("Check", null, typeof(TEST));
        });
        UnityHost.Step();
        GameObject.Find("Named").SendMessage("registerEvent");
        // Only the named component records an event, once it receives registerEvent; the unnamed
        // one logs a single error naming its hierarchy path.
        Assert.Equal("Level1-Start", Analytics.RecordedEvents.Single());
        Assert.Equal("eventName not entered in GO: Parent/Unnamed", Assert.Single(UnityHost.Errors));
        // The TEST component is expected to write its fixed line to the log.
        Assert.Contains("XXXXXX: abcdef", UnityHost.Log);
    }

    [Fact]
    public void UIElementsAnchorToTheScreenEdgesWithTheirPadding()
    {
        // Four elements share padding, position and scale, one per anchor; after building, the
        // fourth gets OnFBX and a Size of its own.
        UI_Element[] elements = null;
        UnityHost.Build(() => elements = new[] { UI_Element._Anchor._Top_Right, UI_Element._Anchor._Bottom_Left, UI_Element._Anchor._Center, UI_Element._Anchor._Right }
            .Select(a =>
            {
                UI_Element e = Make<UI_Element>(a.ToString());
                e.Anchor = a;
                e.Padding = new UI_Element._Padding { Top = 5, Right = 6, Bottom = 7, Left = 8 };
                e.transform.localPosition = new Vector3(1f, 2f, 3f);
                e.transform.localScale = new Vector3(2f, 1f, 3f); // 20 x 30 GUI units
                return e;
            }).ToArray());
        elements[3].OnFBX = true;
        elements[3].Size = new Vector2(40f, 20f);
        UnityHost.Step();
        // Half-screen is 512 by 384. Top-right: x = 512 - 10 (half of width 20) - 6 (right
        // padding) = 496, y = 384 - 15 (half of height 30) - 5 (top padding) = 364; z stays 3.
        Assert.Equal(new Vector3(512f - 10f - 6f, 384f - 15f - 5f, 3f), elements[0].transform.localPosition);
        // Bottom-left mirrors it: x = -512 + 10 + 8 = -494, y = -384 + 15 + 7 = -362.
        Assert.Equal(new Vector3(-512f + 10f + 8f, -384f + 15f + 7f, 3f), elements[1].transform.localPosition);
        // The center anchor leaves the position untouched.
        Assert.Equal(new Vector3(1f, 2f, 3f), elements[2].transform.localPosition);
        // With OnFBX the right anchor takes its width from Size instead of scale: x = 512 - 20
        // (half of 40) - 6 = 486, while y keeps 2.
        Assert.Equal(new Vector3(512f - 20f - 6f, 2f, 3f), elements[3].transform.localPosition);
    }
}
