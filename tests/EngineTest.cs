// Shared test base: every test starts from a reset engine and from the scripts' static fields as they
// were when first read (collections emptied).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(WebDataController).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	protected EngineTest()
	{
		Engine.Reset();
		foreach(KeyValuePair<FieldInfo, object> s in statics)
		{
			s.Key.SetValue(null, s.Value);
			if(s.Value is IDictionary d) d.Clear();
			else if(s.Value is IList l && !l.IsFixedSize) l.Clear();
		}
	}

	protected static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static void NoErrors() { Assert.Empty(Debug.Errors); }

	// A press of the device's back key (Escape), held for one frame.
	protected static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
	}
}
