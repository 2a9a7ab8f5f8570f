/*
 * Checks the starmap hooks of the DSPStarNavigation plug-in. Each test starts the plug-in and runs
 * _OnInit, so the plug-in holds that test's space guide, then drives UIStarmap.OnScreenClick. A
 * right click over a star toggles that star's pin and is kept from the game. Any other click
 * reaches the game's handler, which records lastEvent.
 */
using System.Reflection;
using DSPStarNavigation;
using UnityEngine.EventSystems;
using Xunit;

public class StarNavigationTests
{
    readonly UISpaceGuide spaceGuide = new();
    readonly UIStarmap starmap = new();

    public StarNavigationTests()
    {
        Loader.Start<Plugin>();
        spaceGuide._OnInit();
    }

    PointerEventData Click(PointerEventData.InputButton button, int? hoveredStar)
    {
        // A null hoveredStar clears the hover, so the click lands on no star.
        starmap.mouseHoverStar = hoveredStar is int id ? new StarmapStar { star = new Star { id = id } } : null;
        var click = new PointerEventData { button = button };
        starmap.OnScreenClick(click);
        return click;
    }

    [Fact]
    public void InitKeepsTheSpaceGuide()
    {
        // Read by reflection from a private static field, which each new test's _OnInit
        // overwrites.
        Assert.Same(spaceGuide, typeof(Plugin).GetField("uiSpaceGuide", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
    }

    [Fact]
    public void RightClickOnAStarTogglesItsPinUnseenByTheGame()
    {
        Click(PointerEventData.InputButton.Right, 5);
        Assert.Equal([5], spaceGuide.pinnedStarIds);
        // lastEvent is still null, showing that the game's handler never ran.
        Assert.Null(starmap.lastEvent);
        Click(PointerEventData.InputButton.Right, 5);
        Assert.Empty(spaceGuide.pinnedStarIds);
        Assert.Null(starmap.focusedStar);
    }

    [Fact]
    public void OtherClicksReachTheGame()
    {
        Click(PointerEventData.InputButton.Left, 3);
        Assert.Equal(3, starmap.focusedStar.id);
        // With no star hovered, a right click is handed to the game.
        var rightClickOnNothing = Click(PointerEventData.InputButton.Right, null);
        Assert.Same(rightClickOnNothing, starmap.lastEvent);
        // An event that is not a pointer event reaches the game even with a star hovered, and pins
        // nothing.
        var notPointer = new BaseEventData();
        starmap.mouseHoverStar = new StarmapStar { star = new Star { id = 4 } };
        starmap.OnScreenClick(notPointer);
        Assert.Same(notPointer, starmap.lastEvent);
        Assert.Empty(spaceGuide.pinnedStarIds);
    }
}
