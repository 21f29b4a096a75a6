using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void HealthStaysWithinZeroAndMax ()
	{
		var health = new GameObject ("Player").AddComponent<PlayerHealth> ();
		health.AddjustCurrentHealth (-150);
		Assert.Equal (0, health.curHealth);
		health.AddjustCurrentHealth (500);
		Assert.Equal (100, health.curHealth);
	}
}
