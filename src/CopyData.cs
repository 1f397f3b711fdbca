using System;
using System.Reflection;
using System.Linq;

/// <summary>
/// Deep copies by reflection, matching target members to source members by name.
/// </summary>
public class CopyData
{
	public CopyData()
	{
	}

	/// <summary>
	/// Copies an object's fields and properties into an existing target object
	/// </summary>
	public static void CopyObjectData(object source, object target)
	{
		// Public and non-public instance members are copied, with nothing excluded.
		CopyObjectData(source, target, string.Empty,
			BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
	}

	/// <summary>
	/// Copy fields and properties, skipping the comma separated excluded names
	/// </summary>
	public static void CopyObjectData(object source, object target, string excludedProperties, BindingFlags memberAccess)
	{
		string[] excluded = null;
		if (!string.IsNullOrEmpty(excludedProperties))
			excluded = excludedProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

		// Members are listed from the target's type, so only names the target declares are
		// considered.
		MemberInfo[] targetMembers = target.GetType().GetMembers(memberAccess);
		foreach (MemberInfo member in targetMembers)
		{
			string name = member.Name;

			// Skip over any property exceptions
			if (!string.IsNullOrEmpty(excludedProperties) && excluded.Contains(name))
				continue;

			if (member.MemberType == MemberTypes.Field)
			{
				// The source field is looked up with the default public binding, so a non-public
				// source field is not matched and is skipped.
				FieldInfo sourceFieldInfo = source.GetType().GetField(name);
				if (sourceFieldInfo == null)
					continue;

				((FieldInfo) member).SetValue(target, sourceFieldInfo.GetValue(source));
			}
			else if (member.MemberType == MemberTypes.Property)
			{
				PropertyInfo piTarget = member as PropertyInfo;
				PropertyInfo sourceProperty = source.GetType().GetProperty(name, memberAccess);

				if (sourceProperty == null)
					continue;

				if (piTarget.CanWrite && sourceProperty.CanRead)
				{
					object targetValue = piTarget.GetValue(target, null);
					object sourceValue = sourceProperty.GetValue(source, null);
					// A null source value leaves the target's current value in place.
					if (sourceValue == null)
						continue;

					// Arrays go through CopyArray only when both sides are arrays; any other
					// pairing falls through to CopySingleData.
					if (sourceProperty.PropertyType.IsArray && piTarget.PropertyType.IsArray && sourceValue != null)
					{
						CopyArray(source, target, memberAccess, piTarget, sourceProperty, sourceValue);
					}

					else
					{
						CopySingleData(source, target, memberAccess, piTarget, sourceProperty, targetValue, sourceValue);
					}
				}
			}
		}

	}

	/// <summary>
	/// Copies Single Data items such as Value Types and Objects to a property
	/// </summary>
	private static void CopySingleData(object source, object target, BindingFlags memberAccess, PropertyInfo piTarget,
		PropertyInfo sourceProperty, object targetValue, object sourceValue)
	{

		// *** Create missing reference type targets
		if (targetValue == null && !piTarget.PropertyType.IsValueType &&
			piTarget.PropertyType != typeof(string))
		{
			if (piTarget.PropertyType.IsArray)
			{
				targetValue = Activator.CreateInstance(piTarget.PropertyType.GetElementType());
			}
			else
			{
				targetValue = Activator.CreateInstance(piTarget.PropertyType);
			}
		}

		// Non-string reference types are filled member by member into the existing or new target
		// instance, which is then assigned back.
		if (!piTarget.PropertyType.IsValueType && piTarget.PropertyType != typeof(string))
		{
			CopyObjectData(sourceValue, targetValue, string.Empty, memberAccess);
			piTarget.SetValue(target, targetValue, null);
		}
		// *** Handle value types and strings
		else
		{
			// *** Matching Types can simply be assigned
			// *** Check type match by name rather than type 
			if (piTarget.PropertyType.FullName == sourceProperty.PropertyType.FullName)
			{
				object value = sourceProperty.GetValue(source, null);
				piTarget.SetValue(target, value, null);
			}
			// *** Types don't match - try to recurse into the target's value, when it has one
			else if (targetValue != null)
			{
				CopyObjectData(sourceValue, targetValue, string.Empty, memberAccess);
				piTarget.SetValue(target, targetValue, null);
			}
		}
	}
	/// <summary>
	/// Builds a new array the length of the source array, so the target's old elements are dropped.
	/// </summary>
	private static void CopyArray(object source, object target, BindingFlags memberAccess, PropertyInfo piTarget, PropertyInfo sourceProperty, object sourceValue)
	{
		int count = (int)sourceValue.GetType().InvokeMember("Length", BindingFlags.GetProperty, null, sourceValue, null);

		Type elementType = piTarget.PropertyType.GetElementType();
		Array targetArray = Array.CreateInstance(elementType, count);

		Array array = (Array)sourceProperty.GetValue(source, null);
		for (int x = 0; x < array.Length; x++)
		{
			object arrayValue = array.GetValue(x);
			// Primitive and string elements are copied as they are; any other element type needs a
			// parameterless constructor, since its elements are created fresh and then deep copied.
			object arrayTarget = arrayValue;
			if (!elementType.IsPrimitive && elementType != typeof(string))
			{
				arrayTarget = Activator.CreateInstance(elementType);
				CopyObjectData(arrayValue, arrayTarget, string.Empty, memberAccess);
			}
			targetArray.SetValue(arrayTarget, x);
		}

		piTarget.SetValue(target, targetArray, null);
	}
}
