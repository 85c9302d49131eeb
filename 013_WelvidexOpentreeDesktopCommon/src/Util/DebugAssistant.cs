/*
 * Debug-only checks that a property name or dotted path exists on an object or type, throwing
 * InvalidOperationException with the full name when any segment is missing. Both overloads resolve
 * names through TypeDescriptor, walking a dotted path one segment at a time through each
 * descriptor's child properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;

namespace Welvidex.Opentree.Desktop.Common.Util
{
	public static class DebugAssistant
	{
		/// <summary>
		/// Conditional removes calls to it from callers compiled without DEBUG, and
		/// DebuggerNonUserCode lets the debugger step over it.
		/// </summary>
		[Conditional("DEBUG"), DebuggerNonUserCode]
		public static void VerifyPropertyName(object targetValue, string propertyName)
		{
			if (propertyName.Contains("."))
			{
				// For "Address.City", Address is found on the target, then City among Address's
				// child properties; a missing segment stops the walk.
				var properties = new ArrayList(propertyName.Split('.'));
				PropertyDescriptor subPropertyDescriptor = null;

				foreach (string property in properties)
				{
					// get the property, which is descriptor
					if (properties.IndexOf(property) == 0)
					{
						subPropertyDescriptor = TypeDescriptor.GetProperties(targetValue)[property];
					}
					else
					{
						subPropertyDescriptor = subPropertyDescriptor.GetChildProperties()[property];
					}

					if (subPropertyDescriptor == null)
					{
						throw new InvalidOperationException("Invalid property name: " + propertyName);
					}
				}
			}
			else
			{
				// A plain name is looked up on the runtime type, while the dotted branch looks up
				// its first segment on the instance, which can add properties a custom type
				// descriptor supplies.
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(targetValue.GetType());
				if (properties[propertyName] == null)
				{
					throw new InvalidOperationException("Invalid property name: " + propertyName);
				}
			}
		}

		[Conditional("DEBUG"), DebuggerNonUserCode]
		public static void VerifyPropertyName(Type objectType, string propertyName)
		{
			if (propertyName.Contains("."))
			{
				var properties = new ArrayList(propertyName.Split('.'));
				PropertyDescriptor subPropertyDescriptor = null;

				foreach (string property in properties)
				{
					// get the property, which is descriptor
					if (properties.IndexOf(property) == 0)
					{
						subPropertyDescriptor = TypeDescriptor.GetProperties(objectType)[property];
					}
					else
					{
						subPropertyDescriptor = subPropertyDescriptor.GetChildProperties()[property];
					}

					if (subPropertyDescriptor == null)
					{
						throw new InvalidOperationException("Invalid property name: " + propertyName);
					}
				}
			}
			else
			{
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(objectType);
				if (properties[propertyName] == null)
				{
					throw new InvalidOperationException("Invalid property name: " + propertyName);
				}
			}
		}
	}
}
