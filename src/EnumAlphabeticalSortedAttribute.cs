/*
 * Editor attribute for fields that stores an enum Type and a delimiter flag for a property drawer
 * to read; AttributeUsage allows one per field and no inheritance.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class EnumAlphabeticalSortedAttribute : PropertyAttribute
{
	public EnumAlphabeticalSortedAttribute(Type enumType, bool showDelimitter = true)
	{
		this.ShowDelimitter = showDelimitter;
		this.Type = enumType;
	}

	public Type Type;

	public bool ShowDelimitter = true;
}
