// Small working replacement for the UnityScript and Boo runtimes (no registry serves them): the late-bound
// calls that compiled UnityScript makes, done by reflection, and the JavaScript-style Array.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

		public static object GetProperty(object target, string name) {
			Type t = target as Type ?? target.GetType();
			object self = target is Type ? null : target;
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(self);
			FieldInfo f = t.GetField(name, Members);
			if (f != null) return f.GetValue(self);
			throw new MissingMemberException(t.Name, name);
		}
		// Sets a field or property; on a boxed struct the box itself is changed, for the caller to write back.
		public static object SetProperty(object target, string name, object value) {
			Type t = target as Type ?? target.GetType();
			object self = target is Type ? null : target;
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null && p.CanWrite) { p.SetValue(self, Coerce(value, p.PropertyType)); return value; }
			FieldInfo f = t.GetField(name, Members);
			if (f != null) { f.SetValue(self, Coerce(value, f.FieldType)); return value; }
			throw new MissingMemberException(t.Name, name);
		}
		// target.name[args]: the member's value, indexed.
		public static object GetSlice(object target, string name, object[] args) {
			object collection = name == "" ? target : GetProperty(target, name);
			if (collection is System.Array a) return a.GetValue(args.Select(x => Convert.ToInt32(x)).ToArray());
			PropertyInfo indexer = collection.GetType().GetProperties().First(p => p.GetIndexParameters().Length == args.Length);
			return indexer.GetValue(collection, args);
		}
		public static object Coerce(object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType) && !toType.IsEnum) return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			MethodInfo cast = value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static)
				.Concat(toType.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (cast != null) return cast.Invoke(null, new[] { value });
			return value;
		}
		public static bool ToBool(object value) {
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is string s) return s.Length > 0;
			if (value is UnityEngine.Object o) return o;
			if (value is IConvertible) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
			return true;
		}
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
		static bool Number(object v) { return v is int || v is float || v is double || v is long || v is short || v is byte || v is decimal; }
		public static object op_Addition(object a, object b) {
			if (a is string || b is string) return Str(a) + Str(b);
			if (Number(a) && Number(b)) {
				if (a is int && b is int) return (int)a + (int)b;
				if (a is double || b is double) return Convert.ToDouble(a) + Convert.ToDouble(b);
				return Convert.ToSingle(a) + Convert.ToSingle(b);
			}
			return Operator("op_Addition", a, b);
		}
		public static string op_Addition(string a, object b) { return a + Str(b); }
		public static string op_Addition(string a, string b) { return a + b; }
		static string Str(object v) { return v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v?.ToString() ?? ""; }
		static object Operator(string name, object a, object b) {
			MethodInfo m = a.GetType().GetMethod(name, new[] { a.GetType(), b.GetType() });
			if (m == null) throw new InvalidOperationException(name + " " + a.GetType().Name + " " + b.GetType().Name);
			return m.Invoke(null, new[] { a, b });
		}
		public static bool EqualityOperator(object a, object b) {
			if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object) && (a == null || b == null || ReferenceEquals(a, b) || !(a is UnityEngine.Object) == !(b is UnityEngine.Object));
			if (a == null || b == null) return a == null && b == null;
			if (Number(a) && Number(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		// Calls the method of the name whose parameters take the arguments; a null argument fits any reference type.
		public static object Invoke(object target, string name, object[] args) {
			Type t = target as Type ?? target.GetType();
			object self = target is Type ? null : target;
			// The first method whose parameters fit is called, in reflection order; Boo's runtime
			// dispatcher instead scores every fitting candidate and calls the best one.
			foreach (MethodInfo m in t.GetMethods(Members | BindingFlags.NonPublic).Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				bool fits = true;
				for (int i = 0; i < ps.Length && fits; i++)
					fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]) || (args[i] is IConvertible && ps[i].ParameterType.IsPrimitive);
				if (!fits) continue;
				object[] pass = new object[args.Length];
				for (int i = 0; i < args.Length; i++) pass[i] = Coerce(args[i], ps[i].ParameterType);
				try { return m.Invoke(self, pass); } catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			}
			throw new MissingMethodException(t.Name, name);
		}
	}
}

namespace Boo.Lang { }

namespace UnityScript.Lang {
	using Boo.Lang.Runtime;

	// JavaScript-style growable array.
	public class Array : IEnumerable {
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }
		public static explicit operator Array(System.Array values) { return new Array(values); }
		public int length {
			get { return items.Count; }
			set { while (items.Count > value) items.RemoveAt(items.Count - 1); while (items.Count < value) items.Add(null); }
		}
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		/// <summary>
		/// UnityScript's Array also offers Add, Pop, Shift, Unshift, Join, Sort and more; only
		/// these few members exist here.
		/// </summary>
		public int Push(object value) { items.Add(value); return items.Count; }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class Extensions {
		public static int get_length(System.Array a) { return a.Length; }
		public static int get_length(string s) { return s.Length; }
	}

	// Built-in functions of UnityScript, called late-bound.
	public class UnityBuiltins {
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices {
		public static object GetProperty(object target, string name) { return RuntimeServices.GetProperty(target, name); }
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) { return RuntimeServices.Invoke(target, name, args); }

		// A value-type member read late-bound is a copy: these write the changed copies back, innermost first.
		public abstract class ValueTypeChange {
			public abstract void Propagate();
		}
		public class MemberValueTypeChange : ValueTypeChange {
			readonly object target, value; readonly string member;
			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
			// Only a changed value-type copy needs writing back; a reference (obj.transform) already is the member.
			public override void Propagate() { if (value is ValueType) RuntimeServices.SetProperty(target, member, value); }
		}
		public class SliceValueTypeChange : ValueTypeChange {
			readonly object target, value; readonly object index;
			public SliceValueTypeChange(object target, object index, object value) { this.target = target; this.index = index; this.value = value; }
			public override void Propagate() {
				if (target is System.Array a) a.SetValue(value, Convert.ToInt32(index));
				else if (target is Array js) js[Convert.ToInt32(index)] = value;
			}
		}
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes) {
			foreach (ValueTypeChange c in changes) c.Propagate();
		}
	}
}
