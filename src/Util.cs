using System;
using System.ComponentModel;
using System.Reflection;

public static class Util
{
	/// <summary>
	/// The [Description] of an enum value, such as a scene's name, else the value's own name.
	/// </summary>
	public static string GetEnumDescription (Enum _value)
	{
		DescriptionAttribute attribute = _value.GetType ().GetField (_value.ToString ()).GetCustomAttribute<DescriptionAttribute> ();
		return attribute == null ? _value.ToString () : attribute.Description;
	}
}
