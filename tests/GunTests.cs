/*
 * Plays a run in the host process with a save that owns the FAMAS, equips it from the shop and
 * sweeps fire at monsters, then checks the magazine, score gain, reload and dropped gold on the
 * captured screens.
 */
using System.Linq;
using Xunit;

namespace Tests
{
	// Guns through the host: an owned gun, equipped in the shop, fires at monsters until one dies.
	public class GunTests
	{
		[Fact]
		public void AnOwnedGunEquippedInTheShopFiresReloadsAndKills()
		{
			HostRun run = HostRun.Ok(PlayTests.Device("\"level\":\"1\",\"W_FAMAS\":\"1\",\"S_HP\":\"20\""), PlayTests.NewRun
				+ "wait 0.5\ntap showShopDialog\nwait 0.5\ntap W_FAMAS\nwait 0.2\ntap ShopDialog/Close\nwait 1.5\nscreen\nwait 2\n" + PlayTests.Sweep(2)
				+ "untouch\nwait 1\nscreen\nwait 1\nscreen\n");
			Assert.Equal("25/25", HostRun.Text(run.Screen(0), "Bullets/Text"));
			Assert.True(HostRun.Shows(run.Screen(0), "sprite WeaponParent/W_FAMAS/Sprite"));
			Assert.Contains(run.Screens, s => s.Contains("text ScorePlus: + 36"));
			// The first screen with an empty magazine must come after the opening one and show the
			// reload bar, and some later screen must show the magazine full again.
			int empty = run.Screens.FindIndex(s => HostRun.Text(s, "Bullets/Text") == "0/25");
			Assert.True(empty > 0 && HostRun.Shows(run.Screen(empty), "sprite Player/ReloadBar/Bar"));
			Assert.Contains(run.Screens.Skip(empty), s => HostRun.Text(s, "Bullets/Text") == "25/25");
			Assert.Contains(run.Screens, s => s.Any(l => l.StartsWith("object GameMap/Gold")));
		}
	}
}
