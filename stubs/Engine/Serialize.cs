// Stand-in for Unity's serializer: which fields are serialized, Instantiate's deep copy, and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	internal static class Ser
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Serialized instance fields (public or [SerializeField]; not readonly, const, [NonSerialized]), base class first.</summary>
		internal static FieldInfo[] Fields(Type t)
		{
			if (cache.TryGetValue(t, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var x = t; x != null && x != typeof(object); x = x.BaseType)
				l.InsertRange(0, x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Can(f.FieldType)));
			return cache[t] = l.ToArray();
		}

		internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		internal static Type Elem(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
		static bool Can(Type t) => Leaf(t) || (t.IsArray && t.GetArrayRank() == 1 || IsList(t)) && Leaf(Elem(t));
		static bool Leaf(Type t) => t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t) || Plain(t);

		/// <summary>A [Serializable] class or struct of the project (or an engine struct such as Vector3).</summary>
		internal static bool Plain(Type t) => !t.IsPrimitive && !t.IsEnum && !t.IsAbstract && !t.IsGenericType && !t.IsArray
			&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
			&& (t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Assembly == typeof(Ser).Assembly);

		internal static object New(Type t) => t.IsValueType ? Activator.CreateInstance(t)
			: t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is ConstructorInfo c
				? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
	}

	/// <summary>Instantiate: a deep copy of a GameObject hierarchy with its serialized fields.</summary>
	internal static class Cloner
	{
		internal static object New(Type t) => Ser.New(t);

		internal static Object Clone(Object orig, Transform parent, bool withParent)
		{
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = orig as GameObject ?? (orig as Component)?.gameObject;
			if (src == null) return orig.CopyAsset();
			Resources.FillIfBlank(src.tf.root.go);
			var map = new Dictionary<Object, Object>();
			var root = Dup(src, map);
			foreach (var kv in map.ToArray())
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c.GetType(), c, kv.Value, map, 0);
			root.name = src.name + "(Clone)";
			if (withParent) root.tf.Reparent(parent);
			else if (src.tf.p != null) { root.tf.localPosition = src.tf.position; root.tf.localRotation = src.tf.rotation; }
			root.RefreshTree();
			return map[orig];
		}

		static GameObject Dup(GameObject s, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, false) { layer = s.layer, tag = s.tag, active = s.active, blank = s.blank };
			map[s] = g;
			map[s.tf] = g.tf;
			g.tf.localPosition = s.tf.localPosition;
			g.tf.localRotation = s.tf.localRotation;
			g.tf.localScale = s.tf.localScale;
			foreach (var c in s.comps)
				if (!(c is Transform)) { var n = (Component)New(c.GetType()); g.Attach(n); map[c] = n; }
			foreach (var k in s.tf.kids) Dup(k.go, map).tf.Reparent(g.tf);
			return g;
		}

		static void CopyFields(Type t, object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Ser.Fields(t)) f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
		}

		static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || t.IsPrimitive || t.IsEnum || t.IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var et = Ser.Elem(t);
			if (t.IsArray)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), et, map, depth), i);
				return r;
			}
			if (et != null)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) r.Add(Copy(x, et, map, depth));
				return r;
			}
			if (depth > 10) return null;
			var n = New(t);
			CopyFields(t, v, n, map, depth + 1);
			return n;
		}
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var ms = new MemoryStream();
			using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				WriteObject(w, obj, 0);
			return System.Text.Encoding.UTF8.GetString(ms.ToArray());
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			var o = Ser.New(type);
			FromJsonOverwrite(json, o);
			return o;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			JsonNode node;
			try { node = JsonNode.Parse(json); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
			if (node is JsonObject jo) Overwrite(jo, objectToOverwrite);
		}

		static IEnumerable<FieldInfo> Fields(Type t) => Ser.Fields(t).Where(f => f.DeclaringType != typeof(Behaviour));

		static void WriteObject(Utf8JsonWriter w, object o, int depth)
		{
			w.WriteStartObject();
			foreach (var f in Fields(o.GetType()))
			{
				var ft = f.FieldType;
				if (depth > 9 && Ser.Plain(Ser.Elem(ft) ?? ft)) continue;
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(o), ft, depth);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
		{
			var et = Ser.Elem(t);
			if (et != null)
			{
				w.WriteStartArray();
				if (v != null) foreach (var x in (IEnumerable)v) WriteValue(w, x, et, depth);
				w.WriteEndArray();
			}
			else if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t == typeof(float)) w.WriteRawValue(((float)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t == typeof(double)) w.WriteRawValue(((double)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t == typeof(char)) w.WriteNumberValue((char)v);
			else if (t.IsPrimitive) w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
			else if (typeof(Object).IsAssignableFrom(t))
			{
				w.WriteStartObject();
				w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0);
				w.WriteEndObject();
			}
			else WriteObject(w, v ?? Ser.New(t), depth + 1);
		}

		static void Overwrite(JsonObject jo, object o)
		{
			foreach (var f in Fields(o.GetType()))
			{
				if (!jo.TryGetPropertyValue(f.Name, out var n) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				f.SetValue(o, Read(n, f.FieldType, f.GetValue(o)));
			}
		}

		static object Read(JsonNode n, Type t, object old)
		{
			var et = Ser.Elem(t);
			if (et != null)
			{
				var items = (n as JsonArray ?? new JsonArray()).Select(x => Read(x, et, null)).ToList();
				if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in items) l.Add(x);
				return l;
			}
			if (typeof(Object).IsAssignableFrom(t)) return null;
			if (Ser.Plain(t))
			{
				var o = old ?? Ser.New(t);
				if (n is JsonObject jo) Overwrite(jo, o);
				return o;
			}
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsEnum) return Enum.ToObject(t, n.GetValue<JsonElement>().GetInt64());
			try { return n.Deserialize(t); }
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
			{
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
		}
	}
}
