using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	/// <summary>Runs typed commands through the host example and returns what it printed.</summary>
	public static string Run(string commands) {
		StringWriter output = new StringWriter();
		Host.Run(new StringReader(commands), output);
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }

	public static object Call(object target, string method, params object[] arguments) {
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
	}
}
