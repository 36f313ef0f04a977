// Stand-in for MonoMod's IL cursor and the On/IL hooks its HookGen makes, over Harmony.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using HarmonyLib;
using MonoMod.Cil;

namespace MonoMod.Cil
{
	public enum MoveType { Before, After }
	public class ILLabel { public Label Target; }

	/// <summary>
	/// ILContext here is only a list of Harmony instructions, unlike MonoMod, where it wraps a
	/// Cecil method body.
	/// </summary>
	public class ILContext : List<CodeInstruction> { public delegate void Manipulator(ILContext il); }

	public class ILCursor
	{
		readonly ILContext il;
		int index;
		List<Label> labels = new List<Label>();

		public ILCursor(ILContext il) => this.il = il;

		public bool TryGotoNext(MoveType moveType, params Func<CodeInstruction, bool>[] predicates)
		{
			for (var start = index; start + predicates.Length <= il.Count; start++)
				if (Enumerable.Range(0, predicates.Length).All(i => predicates[i](il[start + i])))
				{
					index = moveType == MoveType.After ? start + predicates.Length : start;
					return true;
				}
			return false;
		}

		public void MoveAfterLabels() => labels = il[index].ExtractLabels();

		public void Emit(Mono.Cecil.Cil.OpCode opcode, ILLabel label = null) =>
			Insert(new CodeInstruction((OpCode)typeof(OpCodes).GetField(opcode.Code.ToString()).GetValue(null), label?.Target));

		public void EmitDelegate<T>(T cb) where T : Delegate => Insert(CodeInstruction.CallClosure(cb));

		void Insert(CodeInstruction instruction)
		{
			il.Insert(index++, instruction.WithLabels(labels));
			labels.Clear();
		}
	}

	public static class ILPatternMatchingExt
	{
		public static bool MatchLdfld<T>(this CodeInstruction instruction, string name) => instruction.LoadsField(AccessTools.Field(typeof(T), name));

		public static bool MatchBrtrue(this CodeInstruction instruction, out ILLabel value)
		{
			value = instruction.opcode.Name.StartsWith("brtrue") ? new ILLabel { Target = (Label)instruction.operand } : null;
			return value != null;
		}
	}
}

namespace On
{
	public static class RainWorld
	{
		public delegate void orig_PostModsInit(global::RainWorld self);
		public delegate void hook_PostModsInit(orig_PostModsInit orig, global::RainWorld self);
		public static hook_PostModsInit PostModsInit;
	}
}

namespace IL
{
	public static class ScavengerAbstractAI
	{
		static readonly List<ILContext.Manipulator> manipulators = new List<ILContext.Manipulator>();

		public static event ILContext.Manipulator ctor
		{
			add
			{
				manipulators.Add(value);
				// Each added manipulator patches the first constructor that reflection returns
				// through Harmony, where HookGen targets a constructor by its signature.
				new Harmony("IL.ScavengerAbstractAI.ctor").Patch(typeof(global::ScavengerAbstractAI).GetConstructors()[0],
					transpiler: new HarmonyMethod(typeof(ScavengerAbstractAI), nameof(Transpiler)));
			}
			remove => manipulators.Remove(value);
		}

		static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
		{
			var il = new ILContext();
			il.AddRange(instructions);
			manipulators.ForEach(manipulator => manipulator(il));
			return il;
		}
	}
}
