using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void MenuPanelsOpenAndCloseThroughTheAnimatorStates()
	{
		StartPastBonus();
		Animator menu = Find("Camera").GetComponent<Animator>();
		Assert.Equal("MenuLoop", menu.state);
		Do("click MenuButton");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click ShopButton");
		Assert.Equal("ShopInto", menu.state);
		Assert.True(Find("EggGold") != null);
		CloseTooltips();
		Do("click ShopBack");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click PowerButton");
		Assert.Equal("PowerInto", menu.state);
		Do("click PowerBack", "click SoundButton");
		Assert.Equal("SoundInto", menu.state);
		Do("click Mask");
		Assert.Equal("MenuIntoLoop", menu.state);
		Do("click MenuButton");
		Assert.Equal("MenuLoop", menu.state);
	}
}
