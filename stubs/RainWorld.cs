// Stand-in for the game, its Remix menu, BepInEx and Unity, and the start that loads a plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Menu.Remix.MixedUI;

public class World { public bool singleRoomWorld; }
public class AbstractRoom { public bool shelter; }
public class AbstractCreature { public AbstractRoom Room; }
public class CreatureTemplate { public class Type { } }
namespace RWCustom { public static class Custom { } }

public class ScavengerAbstractAI
{
	public bool gearedUp;
	public ScavengerAbstractAI(World world, AbstractCreature parent) { if (!world.singleRoomWorld) return; gearedUp = true; }
}

public class RainWorld
{
	/// <summary>
	/// The hook is a plain static field rather than a HookGen event, and the orig it receives is an
	/// empty lambda, so calling orig runs nothing, unlike the game's own method body.
	/// </summary>
	public void PostModsInit() => On.RainWorld.PostModsInit?.Invoke(self => { }, this);

	public static void Main(string[] args)
	{
		var plugin = Assembly.LoadFrom(args[0]).GetTypes().First(type => type.IsDefined(typeof(BepInEx.BepInPlugin)));
		plugin.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(plugin), null);
		new RainWorld().PostModsInit();
		var options = MachineConnector.registered.Values.Single();
		options.Initialize();
		foreach (var item in options.Tabs[0].items)
			Console.WriteLine($"{item.GetType().Name} \"{item.text}\" {item.description}".TrimEnd());
		foreach (var setting in args.Skip(1).Select(arg => arg.Split('=')))
			options.config.configurables[setting[0]].Value = bool.Parse(setting[1]);
		foreach (var shelter in new[] { false, true })
			Console.WriteLine($"{(shelter ? "Shelter" : "Room")} scavenger geared up: " +
				new ScavengerAbstractAI(new World(), new AbstractCreature { Room = new AbstractRoom { shelter = shelter } }).gearedUp);
	}
}

public static class MachineConnector
{
	public static Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();
	public static void SetRegisteredOI(string modID, OptionInterface oi) => registered[modID] = oi;
}

public class OptionInterface
{
	public ConfigHolder config = new ConfigHolder();
	public OpTab[] Tabs;
	public virtual void Initialize() { }

	public class ConfigHolder
	{
		public Dictionary<string, Configurable<bool>> configurables = new Dictionary<string, Configurable<bool>>();
		public Configurable<bool> Bind(string key, bool value, ConfigurableInfo info = null) =>
			configurables[key] = new Configurable<bool>(value, info) { key = key };
	}
}

public class Configurable<T>
{
	public string key;
	public T Value;
	/// <summary>
	/// The info argument is dropped, so its description is lost, unlike Remix, which keeps it on
	/// the configurable.
	/// </summary>
	public Configurable(T value, ConfigurableInfo info) => Value = value;
}

public class ConfigurableInfo { public ConfigurableInfo(string description) { } }

namespace Menu.Remix.MixedUI
{
	public class UIelement { public string text, description; }
	public class OpLabel : UIelement { public OpLabel(float x, float y, string text, bool bigText) => this.text = text; }
	public class OpCheckBox : UIelement { public OpCheckBox(Configurable<bool> config, float x, float y) => text = config.key; }

	public class OpTab
	{
		public List<UIelement> items = new List<UIelement>();
		public OpTab(OptionInterface owner, string name) { }
		public void AddItems(params UIelement[] elements) => items.AddRange(elements);
	}
}

namespace BepInEx
{
	public class BepInPlugin : Attribute { public BepInPlugin(string guid, string name, string version) { } }
	public class BaseUnityPlugin : UnityEngine.MonoBehaviour { protected Logging.ManualLogSource Logger = new Logging.ManualLogSource(); }
}

namespace BepInEx.Logging { public class ManualLogSource { public void LogError(object data) => Console.WriteLine("[Error] " + data); } }
namespace BepInEx.Configuration { public class ConfigFile { } }
namespace UnityEngine { public class MonoBehaviour { } }
