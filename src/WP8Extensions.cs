/*
 * Reflection helpers. They return custom attributes as a lazily yielded Attribute sequence, expose
 * several Type properties as static methods, and parse a char with a fallback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public static class WP8Extensions
{
	public static IEnumerable<Attribute> GetCustomAttributesImproved(this PropertyInfo propertyInfo, Type type, bool inherit)
	{
		// GetCustomAttributes is not called until the sequence is first enumerated.
		foreach (Attribute attribute in propertyInfo.GetCustomAttributes(type, inherit))
		{
			yield return attribute;
		}
	}

	public static IEnumerable<Attribute> GetCustomAttributesImproved(this MemberInfo memberInfo, Type type, bool inherit)
	{
		foreach (Attribute attribute in memberInfo.GetCustomAttributes(type, inherit))
		{
			yield return attribute;
		}
	}

	#region Type Extension Methods

	public static Type BaseType(Type type)
	{
		return type.BaseType;
	}

	public static bool IsAbstract(Type type)
	{
		return type.IsAbstract;
	}

	public static bool IsClass(Type type)
	{
		return type.IsClass;
	}

	public static bool IsEnum(Type type)
	{
		return type.IsEnum;
	}

	public static bool IsInterface(Type type)
	{
		return type.IsInterface;
	}

	public static bool IsValueType(Type type)
	{
		return type.IsValueType;
	}

	#endregion

	#region Char Extension Methods

	public static char Parse(string str)
	{
		char result;

		// TryParse fails unless the string is exactly one character. The retry with an empty
		// string also fails, so null, empty or longer input returns '\0'.
		if (!Char.TryParse(str, out result))
		{
			Char.TryParse(string.Empty, out result);
		}

		return result;
	}

	#endregion
}
