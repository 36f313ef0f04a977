/*
 * Runs the stubbed game start on the built mod assembly once per data row, capturing console
 * output. It then checks the option tab's element lines and whether a room and a sheltered
 * scavenger end up geared up. Each extra key=value argument overrides a bound setting before the
 * scavengers are built.
 */
using System;
using System.IO;
using System.Linq;
using GearedUpScavs;
using Xunit;

public class StartTests
{
	const string text = "This prevents scavengers from spawning in extra gear when sheltered with, and affects almost nothing else";

	[Theory]
	[InlineData(true, false)]
	[InlineData(true, true, "cfgScavsGearUpInShelters=false")]
	[InlineData(false, false, "cfgScavsAlwaysGearedUp=false")]
	public void StartShowsOptionsAndGearsUpScavengersAsSet(bool room, bool shelter, params string[] settings)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		RainWorld.Main(new[] { typeof(ModOptions).Assembly.Location }.Concat(settings).ToArray());
		Assert.Equal(new[]
		{
			"OpLabel \"Always Geared Up Scavengers\"",
			"OpCheckBox \"cfgScavsAlwaysGearedUp\"",
			"OpLabel \"Enabled\"",
			"OpCheckBox \"cfgScavsGearUpInShelters\" " + text,
			"OpLabel \"Don't spawn gear in shelters\" " + text,
			"Room scavenger geared up: " + room,
			"Shelter scavenger geared up: " + shelter,
		}, output.ToString().Trim().Split('\n'));
	}
}
