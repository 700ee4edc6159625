// Stand-in for the UnityScript runtime (Boo.Lang, Boo.Lang.Runtime, UnityScript, UnityScript.Lang): called members only.
// The namespaces Boo.Lang and UnityScript, which ported files import, exist through the nested ones below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		// String plus any value: the value's text is appended (null appends nothing).
		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs == null ? null : Convert.ToString(rhs, CultureInfo.InvariantCulture));
		}

		// A boxed number of any numeric type (or its text) as int; fractions are truncated.
		public static int UnboxInt32(object value)
		{
			if (value is int i)
				return i;
			if (value is float || value is double || value is decimal)
				return (int)Convert.ToDouble(value, CultureInfo.InvariantCulture);
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	// UnityScript's growable untyped array.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		Array(IEnumerable values)
		{
			foreach (object value in values)
				items.Add(value);
		}

		public static explicit operator Array(System.Array values)
		{
			return values == null ? null : new Array(values);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public static class UnityBuiltins
	{
		// Like JavaScript's parseInt: the integer at the start of the text after white space,
		// with an optional sign; anything after it is ignored. No digits (or null) gives 0, as an
		// int has no NaN. A number too large for int throws OverflowException.
		public static int parseInt(string value)
		{
			if (value == null)
				return 0;
			int start = 0;
			while (start < value.Length && char.IsWhiteSpace(value[start]))
				start++;
			int end = start;
			if (end < value.Length && (value[end] == '-' || value[end] == '+'))
				end++;
			int digits = end;
			while (end < value.Length && value[end] >= '0' && value[end] <= '9')
				end++;
			if (end == digits)
				return 0;
			return int.Parse(value.Substring(start, end - start), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
