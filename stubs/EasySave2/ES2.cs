// Stand-in for Easy Save 2 (ES2): each file under Application.persistentDataPath holds a JSON object of tag -> value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

public static class ES2 {
	const BindingFlags BF = BindingFlags.Public | BindingFlags.Instance;
	static readonly JsonSerializerOptions opt = new JsonSerializerOptions { TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Members } } };

	static void Members(JsonTypeInfo ti) {
		if (ti.Kind != JsonTypeInfoKind.Object) return;
		var type = ti.Type;
		if (type.GetConstructor(Type.EmptyTypes) == null && !type.IsValueType) ti.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
		ti.Properties.Clear();
		foreach (var f in type.GetFields(BF)) Add(ti, f.FieldType, f.Name, f.GetValue, f.SetValue);
		foreach (var p in type.GetProperties(BF)) {
			var s = p.DeclaringType.GetProperty(p.Name, BF | BindingFlags.DeclaredOnly)?.SetMethod;
			if (s != null && p.GetMethod != null && p.GetIndexParameters().Length == 0) Add(ti, p.PropertyType, p.Name, p.GetValue, (o, v) => s.Invoke(o, new[] { v }));
		}
	}

	static void Add(JsonTypeInfo ti, Type t, string name, Func<object, object> get, Action<object, object> set) {
		if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return;
		var jp = ti.CreateJsonPropertyInfo(t, name);
		jp.Get = get;
		jp.Set = set;
		ti.Properties.Add(jp);
	}

	static string PathOf(string id, out string tag) {
		int i = id.IndexOf("?tag=");
		tag = i < 0 ? "" : id.Substring(i + 5);
		Directory.CreateDirectory(Application.persistentDataPath);
		return Path.Combine(Application.persistentDataPath, i < 0 ? id : id.Substring(0, i));
	}

	static JsonObject Read(string path) => File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();

	public static void Save<T>(T data, string id) {
		var path = PathOf(id, out var tag);
		var o = Read(path);
		o[tag] = JsonSerializer.SerializeToNode(data, opt);
		File.WriteAllText(path, o.ToJsonString());
	}

	public static T Load<T>(string id) {
		var path = PathOf(id, out var tag);
		return Read(path)[tag].Deserialize<T>(opt);
	}

	public static List<T> LoadList<T>(string id) => Load<List<T>>(id);

	public static bool Exists(string id) {
		var path = PathOf(id, out var tag);
		return File.Exists(path) && (tag == "" || Read(path).ContainsKey(tag));
	}

	public static void Delete(string id) {
		var path = PathOf(id, out var tag);
		if (tag == "") { File.Delete(path); return; }
		var o = Read(path);
		o.Remove(tag);
		File.WriteAllText(path, o.ToJsonString());
	}
}
