using UnityEngine;
using Xunit;

public class range : play
{
	[Fact]
	public void a_hit_disk_is_counted_shown_and_broken_into_pieces_that_go()
	{
		Application.LoadLevel(1);
		run("wait 2.1", "hit");
		Assert.Equal(1, levelcompleted.count);
		Assert.Equal(1, levelcompleted.shoothit);
		Assert.Equal("1/15", label("totaldiskhitted"));
		Assert.Empty(Object.FindObjectsOfType<disk>());
		Assert.Equal(4, Object.FindObjectsOfType<destroybrokenpics>().Length);
		run("wait 5.1");
		Assert.Empty(Object.FindObjectsOfType<destroybrokenpics>());
	}
}
