/*
 * Drives the game host through text commands and field assignments, then checks the inventory
 * stats, chest price, breakable pieces, stamina, zoom and hotbar behaviour that the loaded plugins
 * produce. Each test sets only the host fields it asserts on. A separate class checks that
 * BindMoreThanZero rewrites config entries that are not above zero.
 */
using System.IO;
using BepInEx;
using Xunit;

// Harmony patches are global to the process: the host loads the plugins once, and the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
	// The zoom key is rebound in the plugin's config file before the host loads it.
	static PluginTests()
	{
		Directory.CreateDirectory("BepInEx/config");
		File.WriteAllText("BepInEx/config/me.welletro.ightzoomah.cfg", "[General]\nZoomBind = Z\n");
	}

	[Fact]
	public void InventoryShowsNineStats()
	{
		Host.player.maxHp = 150;
		Host.player.maxShield = 20;
		Host.player.armorRatio = 0.3f;
		Host.powerups.defenseMultiplier = 5f;
		Host.powerups.strengthMultiplier = 1.5f;
		Host.powerups.critChance = 0.257f;
		Host.powerups.attackSpeedMultiplier = 2f;
		Host.powerups.speedMultiplier = 1.2f;
		Host.panel.maxHit = 300;
		Host.Run("item none");
		// Critical shows 25% for a chance of 0.257, so the percentage is cut down rather than
		// rounded, and Attack Speed 0.5s sits beside a 2x multiplier.
		Assert.Equal("HP: 150\nShield: 20\nDMG Reduction: 35%\nStrength: 1.5x\nCritical: 25%\nAttack Speed: 0.5s\nAttack Speed Mult: 2x\nSpeed: 1.2x\nMax Hit: 300", Host.Run("inventory"));
		// With the item set to 1.25, the interval drops from 0.5s to 0.4s, which is 0.5 / 1.25.
		Host.Run("item 1.25");
		Assert.Contains("Attack Speed: 0.4s\n", Host.Run("inventory"));
	}

	[Fact]
	public void ChestPriceIsDoubled()
	{
		Host.game.day = 4;
		Assert.Equal(4f, Host.game.ChestPriceMultiplier());
	}

	[Fact]
	public void BreakingAPieceLeavesItsNeighboursStanding()
	{
		Assert.Equal("standing destroyed standing", Host.Run("break"));
	}

	[Fact]
	public void StaminaRatesHoldUntilUnload()
	{
		Host.player.stamina = 50f;
		Host.player.sprinting = true;
		Host.Run("press Jump");
		Host.Run("frame");
		// One sprinting frame after a jump press takes 11 from 50, and the next frame without
		// sprinting regains 7.5 to reach 46.5.
		Assert.Equal(39f, Host.player.stamina);
		Host.player.sprinting = false;
		Host.Run("frame");
		Assert.Equal(46.5f, Host.player.stamina);

		Host.Run("unload");
		PlayerStatus fresh = new() { stamina = 50f, sprinting = true };
		fresh.Stamina();
		// After unload, a fresh status loses only 10 in a sprinting frame, so the earlier rates no
		// longer apply.
		Assert.Equal(40f, fresh.stamina);
	}

	[Fact]
	public void ZoomKeyEasesFovAndBack()
	{
		Host.Run("frame");
		float fov = Host.camera.fov;
		Host.Run("hold Z");
		Host.Run("scroll 1");
		Host.Run("frame");
		// The first held frame moves the field of view a fifth of the way toward 20, for example
		// from 60 to 52.
		Assert.Equal(fov + (20f - fov) * 0.2f, Host.camera.fov, 3);
		Host.Run("frame 60");
		Assert.Equal(20f, Host.camera.fov, 1);
		Host.Run("release Z");
		Host.Run("frame 60");
		Assert.Equal(Host.settings.fov, Host.camera.fov, 1);
	}

	[Fact]
	public void HotbarPicksAndWraps()
	{
		Host.Run("press Hotbar1");
		Host.Run("frame");
		Assert.Equal(0, Host.Slot);
		Host.Run("scroll 1");
		Host.Run("frame");
		// Scrolling up from slot 0 wraps to slot 6, and scrolling down wraps back to 0.
		Assert.Equal(6, Host.Slot);
		Host.Run("scroll -1");
		Host.Run("frame");
		Assert.Equal(0, Host.Slot);
		Host.Run("press Hotbar4");
		Host.Run("frame");
		Assert.Equal(3, Host.Slot);

		// The wheel zooms in and back out while the zoom key is held, and leaves the slot alone.
		Host.Run("hold Z");
		Host.Run("scroll 1");
		Host.Run("frame");
		Host.Run("scroll -1");
		Host.Run("frame");
		Host.Run("release Z");
		Assert.Equal(3, Host.Slot);
	}
}

public class ConfigExtensionsTests
{
	[Fact]
	public void BindMoreThanZeroReplacesValuesNotAboveZero()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "[S]\nint = 0\nfloat = -1.5\nkept = 3\n");
		BepInEx.Configuration.ConfigFile config = new(path);
		// The stored 0 and -1.5 are not above zero, so the defaults 4 and 2.5 are returned and
		// written to the file, while the stored 3 is kept.
		Assert.Equal(4, config.BindMoreThanZero("S", "int", 4, ""));
		Assert.Equal(2.5f, config.BindMoreThanZero("S", "float", 2.5f, ""));
		Assert.Equal(3, config.BindMoreThanZero("S", "kept", 7, ""));
		string text = File.ReadAllText(path);
		Assert.Contains("int = 4", text);
		Assert.Contains("float = 2.5", text);
		Assert.Contains("kept = 3", text);
	}
}
