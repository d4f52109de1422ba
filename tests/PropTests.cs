using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Job 20: the moving props, laid out in their plainest form.
public class PropTests
{
	static Transform Point(float x, float y)
	{
		Transform t = new GameObject().transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	[Fact]
	public void BarMoveGoesToTheFirstTargetThenTurnsBack()
	{
		EngineHost.Boot();
		BarMove bar = new GameObject("bar").AddComponent<BarMove>();
		bar.target1 = Point(2, 0);
		bar.target2 = Point(-2, 0);
		for (int i = 0; i < 60 && bar.target != bar.target2; i++)
		{
			EngineHost.Frame(0.02f);
		}
		Assert.True(bar.transform.position.x > 1.9f);
		Assert.Same(bar.target2, bar.target);
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Frame(0.02f);
		}
		Assert.InRange(bar.transform.position.x, 1f, 1.2f);
	}
}
