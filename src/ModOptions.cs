/*
 * Declares the mod's Remix options: two static boolean settings bound to config keys in the
 * constructor, and a one-tab menu built in Initialize with a checkbox and label for each. The
 * plugin reads both settings through the static fields, so it sees whichever configurables the
 * most recently constructed instance bound.
 */
using Menu.Remix.MixedUI;
using UnityEngine;

namespace GearedUpScavs
{
    public sealed class ModOptions : OptionInterface
    {
        /// <summary>
        /// Unbound defaults that the constructor replaces with bound configurables.
        /// </summary>
        public static Configurable<bool> ScavsAlwaysGearedUp = new Configurable<bool>(true, null);
        public static Configurable<bool> ScavsGearUpInShelters = new Configurable<bool>(true, null);

        // Constructor
        public ModOptions()
        {

            ScavsAlwaysGearedUp = config.Bind("cfgScavsAlwaysGearedUp", true);
            ScavsGearUpInShelters = config.Bind("cfgScavsGearUpInShelters", true, new ConfigurableInfo(
				"This prevents scavengers from spawning in extra gear when sheltered with, and affects almost nothing else"));
        }
        public override void Initialize()
        {
            base.Initialize();

            Tabs = new OpTab[] { new OpTab(this, "") };

            var titleLabel = new OpLabel(20f, 520f, "Always Geared Up Scavengers", true);

			var enabledCheckBox = new OpCheckBox(ScavsAlwaysGearedUp, 20f, 460f);
            var enabledLabel = new OpLabel(52f, 463f, "Enabled", false);

			// Same text as the shelter configurable's description, shown on hover over both the
			// checkbox and its label.
			var text = "This prevents scavengers from spawning in extra gear when sheltered with, and affects almost nothing else";
			var shelterCheckBox = new OpCheckBox(ScavsGearUpInShelters, 20f, 410f);
			shelterCheckBox.description = text;
			var shelterLabel = new OpLabel(52f, 413f, "Don't spawn gear in shelters", false);
			shelterLabel.description = text;

			Tabs[0].AddItems(new UIelement[]
            { titleLabel, enabledCheckBox, enabledLabel, shelterCheckBox, shelterLabel });

        }
    }
}
