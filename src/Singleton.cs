/*
 * Keeps at most one lazily created instance per type in a static dictionary, with resets for one
 * type or for all types.
 */
using System;
using System.Collections.Generic;

public class Singleton {
	
	private static Dictionary<Type, object> instances = new Dictionary<Type, object>();
	
	public static T Get<T>() {
		
		Type type = typeof(T);

		if (!instances.ContainsKey(type)) {
			// The instance is created on first request, which needs a public parameterless
			// constructor.
			instances.Add(type, Activator.CreateInstance(type));
		}

		return (T)instances [type];
	}

	public static void Reset<T>() {
		Type type = typeof(T);

		if (instances.ContainsKey(type)) {
			instances.Remove(type);
		}
	}

	public static void ResetAll() {
		// Later Get calls build fresh instances.
		instances = new Dictionary<Type, object>();
	}
	
}
