/*
 * Drives the Menu scene's swipe and scroll components with simulated mouse presses at world x
 * positions, each press taking one 0.02 s frame. Swipe only presses and releases, while Flick also
 * calls SnapScrolling.Scrolling around the release the way a ScrollRect's drag events would, so
 * the two helpers reach different components. The tests then step frames and read normalized or
 * anchored positions and active page markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 5 to 8: the menu's page swipe, snap scrolling, page buttons and slide-in.
public class ScrollTests
{
	static void Swipe(float fromX, float toX)
	{
		Play.Press(new Vector3(fromX, 0, 0), true);
		Play.Press(new Vector3(toX, 0, 0), false);
	}

	// A swipe on the snap scroll's own view: its ScrollRect's drag begins and ends around the release.
	static void Flick(float fromX, float toX)
	{
		Play.Press(new Vector3(fromX, 0, 0), true);
		Scenes.snapScrolling.Scrolling(true);
		Play.Press(new Vector3(toX, 0, 0), false);
		Scenes.snapScrolling.Scrolling(false);
	}

	[Fact]
	public void ASwipeStepsTheMenuToTheNextStop()
	{
		Play.Scene("Menu");
		ScrollRect scroll = Scenes.menuSwipe.myScrollRect;
		Swipe(2, -1);
		// One 0.02 s frame moves the position by 0.02, a rate of 1 per second, which gives 0.12
		// after five more frames; it settles at the 0.52 stop, and the bar's local x ends at 52, a
		// hundred times that stop.
		Assert.Equal(0.02f, scroll.horizontalNormalizedPosition, 3);
		Play.Frames(0.1f);
		Assert.Equal(0.12f, scroll.horizontalNormalizedPosition, 3);
		Play.Frames(1);
		Assert.Equal(0.52f, scroll.horizontalNormalizedPosition, 3);
		Assert.Equal(52, Scenes.menuSwipe.BarBlurMenu.localPosition.x, 2);
	}

	[Theory]
	[InlineData(0.52f, 1, 0f)]
	[InlineData(1f, 1, 0.52f)]
	[InlineData(0.52f, -1, 1f)]
	[InlineData(1f, -1, 1f)]
	public void TheSwipeDirectionPicksTheStop(float from, float direction, float stop)
	{
		Play.Scene("Menu");
		ScrollRect scroll = Scenes.menuSwipe.myScrollRect;
		scroll.horizontalNormalizedPosition = from;
		Swipe(0, 3 * direction);
		Play.Frames(1);
		Assert.Equal(stop, scroll.horizontalNormalizedPosition, 3);
	}

	[Fact]
	public void AFlickTurnsThePageAndADragSettlesOnTheNearestPan()
	{
		Play.Scene("Menu");
		SnapScrolling snap = Scenes.snapScrolling;
		RectTransform content = snap.GetComponent<RectTransform>();
		// Pans are 900 apart, so page n rests at anchored x = -900 n.
		Assert.Equal(1800, snap.sumPanPrefab.GetChild(2).localPosition.x);
		// A plain Swipe without the Scrolling calls leaves the page unchanged.
		Swipe(2, -1);
		Play.Frames(2);
		Assert.Equal(0, content.anchoredPosition.x, 0);
		Flick(2, -1);
		Play.Frames(2);
		Assert.Equal(-900, content.anchoredPosition.x, 0);
		Assert.True(snap.IgHandle[1].activeSelf && !snap.IgHandle[0].activeSelf);
		Flick(-1, 2);
		Play.Frames(2);
		Assert.Equal(0, content.anchoredPosition.x, 0);
		// While dragging, the snap holds still; on release, -1500 is nearer -1800 than -900, so it
		// settles on the third page.
		snap.Scrolling(true);
		content.anchoredPosition = new Vector2(-1500, 0);
		Play.Frames(0.5f);
		Assert.Equal(-1500, content.anchoredPosition.x);
		snap.Scrolling(false);
		Play.Frames(2);
		Assert.Equal(-1800, content.anchoredPosition.x, 0);
		Assert.True(snap.IgHandle[2].activeSelf && !snap.IgHandle[1].activeSelf);
	}

	[Theory]
	[InlineData(0.9f)]
	[InlineData(8.1f)]
	public void OnlyAFlickOfOneToEightUnitsTurnsThePage(float length)
	{
		Play.Scene("Menu");
		// A flick of 0.9 or 8.1 units stays on the first page.
		Flick(4, 4 - length);
		Play.Frames(2);
		Assert.Equal(0, Scenes.snapScrolling.GetComponent<RectTransform>().anchoredPosition.x, 0);
		Assert.True(Scenes.snapScrolling.IgHandle[0].activeSelf);
	}

	[Fact]
	public void APageButtonScrollsToItsPage()
	{
		Play.Scene("Menu");
		ScrollSnapRect pages = Scenes.setScroll.scrollSnapRect;
		Scenes.setScroll.ButtonDown(1);
		// The flag stays false while moving; the position passes 0.3 to 0.5 after 0.2 s and
		// reaches 1 by 0.6 s.
		Assert.False(pages.iscompletescroll);
		Play.Frames(0.2f);
		Assert.InRange(pages.scrollRect.horizontalNormalizedPosition, 0.3f, 0.5f);
		Play.Frames(0.4f);
		Assert.Equal(1, pages.scrollRect.horizontalNormalizedPosition);
		Assert.True(pages.iscompletescroll);
	}

	[Fact]
	public void ThePanelSlidesInWhenShownAndBackWhenHidden()
	{
		Play.Scene("Menu");
		ScrollTarget slide = Scenes.slideIn;
		Scenes.menu.PlayMenu();
		Play.Frames(0.1f);
		Assert.InRange(slide.scrollObj.position.x, -9, -1);
		Play.Frames(1);
		Assert.True(Vector3.Distance(slide.scrollObj.position, slide.targetScroll.position) < 0.1f);
		Scenes.menu.BackStartGame();
		// Hiding resets the panel to x = -10 at once, so showing it again slides it in from there.
		Assert.Equal(-10, slide.scrollObj.position.x);
		Scenes.menu.PlayMenu();
		Play.Frames(1);
		Assert.True(Vector3.Distance(slide.scrollObj.position, slide.targetScroll.position) < 0.1f);
	}
}
