/*
 * Wraps .NET reflection for calling methods and reading or writing properties by name, picking
 * overloads with Type.DefaultBinder and converting with the invariant culture. Overloads without
 * BindingFlags fill in Instance, Static, Public and NonPublic and forward to the ones that take
 * flags, so each call ends in InvokeMember, PropertyInfo.GetValue or PropertyInfo.SetValue. The
 * attribute helpers walk a type's properties through PropertyHasAttribute and then read values
 * through GetPropertyValue with the same flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Welvidex.Opentree.Desktop.Common
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Looks up only static methods, public or not, and passes a null target; DefaultBinder
        /// picks the overload that fits the argument types, and a name with no match throws
        /// MissingMethodException.
        /// </summary>
        public static object InvokeMethod(Type type, string methodName, params object[] parameters)
        {
            return type.InvokeMember(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod, Type.DefaultBinder, null, parameters, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The flags decide static or instance lookup and must name an action such as InvokeMethod,
        /// because InvokeMember rejects flags with none; any return value is dropped.
        /// </summary>
        public static void InvokeMethod(object source, string methodName, BindingFlags bindingAttr, params object[] parameters)
        {
            source.GetType().InvokeMember(methodName, bindingAttr, Type.DefaultBinder, source, parameters, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The result is cast to TReturnType, so a null return cast to a value type throws, and a
        /// return of another type throws InvalidCastException.
        /// </summary>
        public static TReturnType InvokeMethod<TReturnType>(object source, string methodName, BindingFlags bindingAttr, params object[] parameters)
        {
            return (TReturnType)source.GetType().InvokeMember(methodName, bindingAttr, Type.DefaultBinder, source, parameters, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Passing true includes attributes inherited from overridden base declarations, and the is
        /// test also matches attributes derived from TAttribute.
        /// </summary>
        public static bool PropertyHasAttribute<TAttribute>(PropertyInfo property) where TAttribute : Attribute
        {
            foreach (var customAttribute in property.GetCustomAttributes(true))
            {
                if (customAttribute is TAttribute)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a List&lt;object&gt; holding the value of each matching property in
        /// GetProperties order; the same flags find the properties and call their getters, and no
        /// match gives an empty list.
        /// </summary>
        public static object GetPropertyValuesThatHaveAttribute<TAttribute>(object cls, BindingFlags bindingAttr) where TAttribute : Attribute
        {
            var properties = new List<object>();
            var type = cls.GetType();
            var props = type.GetProperties(bindingAttr);

            foreach (var prop in props)
            {
                if (PropertyHasAttribute<TAttribute>(prop))
                {
                    properties.Add(GetPropertyValue(cls, prop, bindingAttr));
                }
            }
            return properties;
        }

        public static object GetPropertyValuesThatHaveAttribute<TAttribute>(object cls) where TAttribute : Attribute
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            return GetPropertyValuesThatHaveAttribute<TAttribute>(cls, bindingAttr);
        }

        /// <summary>
        /// Returns string.Empty when no property carries the attribute; first means first in
        /// GetProperties order, which reflection does not promise to be declaration order.
        /// </summary>
        public static string GetFirstPropertyNameThatHasAttribute<TAttribute>(object cls, BindingFlags bindingAttr) where TAttribute : Attribute
        {
            var propertyName = string.Empty;
            var type = cls.GetType();
            var props = type.GetProperties(bindingAttr);

            foreach (var prop in props)
            {
                if (PropertyHasAttribute<TAttribute>(prop))
                {
                    propertyName = prop.Name;
                    break;
                }
            }
            return propertyName;
        }

        public static string GetFirstPropertyNameThatHasAttribute<TAttribute>(object cls) where TAttribute : Attribute
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            return GetFirstPropertyNameThatHasAttribute<TAttribute>(cls, bindingAttr);
        }

        /// <summary>
        /// An unknown name makes GetProperty return null, so the following call throws
        /// NullReferenceException; two visible properties with the same name throw
        /// AmbiguousMatchException.
        /// </summary>
        public static object GetPropertyValue(object cls, string propertyName, BindingFlags invokeAttr)
        {
            var type = cls.GetType();
            var prop = type.GetProperty(propertyName, invokeAttr);
            return GetPropertyValue(cls, prop, invokeAttr);
        }

        public static object GetPropertyValue(object cls, PropertyInfo property, BindingFlags invokeAttr)
        {
            return property.GetValue(cls, invokeAttr, Type.DefaultBinder, null, CultureInfo.InvariantCulture);
        }

        public static object GetPropertyValue(object cls, string propertyName)
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty;
            return GetPropertyValue(cls, propertyName, bindingAttr);
        }

        public static object GetPropertyValue(object cls, PropertyInfo property)
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            return GetPropertyValue(cls, property, bindingAttr);
        }

        public static void SetPropertyValue(object cls, string propertyName, object value)
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            SetPropertyValue(cls, propertyName, bindingAttr, value);
        }

        public static void SetPropertyValue(object cls, PropertyInfo property, object value)
        {
            var bindingAttr = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            SetPropertyValue(cls, property, bindingAttr, value);
        }

        public static void SetPropertyValue(object cls, string propertyName, BindingFlags bindingAttr, object value)
        {
            var type = cls.GetType();
            var prop = type.GetProperty(propertyName, bindingAttr);
            SetPropertyValue(cls, prop, bindingAttr, value);
        }

        /// <summary>
        /// The value must suit the property type and the property needs a setter the flags can
        /// reach; otherwise SetValue throws.
        /// </summary>
        public static void SetPropertyValue(object cls, PropertyInfo property, BindingFlags invokeAttr, object value)
        {
            property.SetValue(cls, value, invokeAttr, Type.DefaultBinder, null, CultureInfo.InvariantCulture);
        }
    }
}
