/*
 * Hooks the game's post-mod initialization to register the options menu and, the first time only,
 * to patch the scavenger abstract AI constructor. The patch adds a second test beside the
 * constructor's single-room-world branch. When IsModToggled is true for the creature passed as the
 * constructor's second argument, execution jumps to that branch's target.
 */
using BepInEx;
using BepInEx.Logging;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using CreatureType = CreatureTemplate.Type;
using System;
using System.Security.Permissions;
using System.Security;
using BepInEx.Configuration;
using RWCustom;
using UnityEngine;
using On;

namespace GearedUpScavs
{
    [BepInPlugin("draribex.GearedUpScavs", "Always Geared Up Scavengers", "1.0.0")]

    public class GearedUpScavs : BaseUnityPlugin
    {
        public static bool GearedUpScavsInit = false;

        private void OnEnable()
        {
            On.RainWorld.PostModsInit += On_RainWorld_PostModsInit;
        }

        private void On_RainWorld_PostModsInit(On.RainWorld.orig_PostModsInit orig, RainWorld self)
        {
            orig(self);
            MachineConnector.SetRegisteredOI("gearedupscavs", new ModOptions());

            // The static flag stops repeated PostModsInit calls from adding the IL hook twice,
            // while the options interface is still registered on every call.
            if (!GearedUpScavsInit)
            {
                GearedUpScavsInit = true;
                IL.ScavengerAbstractAI.ctor += IL_ScavengerAbstractAI_ctor;
            }
        }

        private static bool IsModToggled(AbstractCreature parent)
        {
            // True only when the main option is on and the creature is not in a shelter with the
            // shelter option on. For example, main on, shelter room and shelter option on gives
            // false.
            return ModOptions.ScavsAlwaysGearedUp.Value && !(parent.Room.shelter && ModOptions.ScavsGearUpInShelters.Value);
        }

        public void IL_ScavengerAbstractAI_ctor(ILContext il)
        {
            ILCursor ilcursor = new ILCursor(il);
            ILLabel skip = null;

			if (ilcursor.TryGotoNext(MoveType.After,
				x => x.MatchLdfld<World>(nameof(World.singleRoomWorld)),
				x => x.MatchBrtrue(out skip)))
			{
				// Branches that targeted the next instruction now land on the inserted test, so
				// they cannot bypass it.
				ilcursor.MoveAfterLabels();
				ilcursor.Emit(OpCodes.Ldarg_2);
				ilcursor.EmitDelegate<Func<AbstractCreature, bool>>(
					(parent) => IsModToggled(parent));
				ilcursor.Emit(OpCodes.Brtrue_S, skip);
			}
			else
			{
				// If the pattern is not found, the constructor runs unchanged.
				Logger.LogError("Failed to load!");
			}
		}
	}
}
