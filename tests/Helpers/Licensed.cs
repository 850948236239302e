using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace Tests.Helpers
{
	/// <summary>
	/// Begins a test behind a control's licence check: the constructor runs (field initializers, base
	/// constructor, the check) and is refused; the test then performs the statements that follow the check.
	/// </summary>
	public static class Licensed
	{
		public static T BehindCheck<T>(Action<T> rest) where T : class
		{
			var instance = (T)FormatterServices.GetUninitializedObject(typeof(T));
			ConstructorInfo ctor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			var refused = Assert.Throws<TargetInvocationException>(() => ctor.Invoke(instance, null));
			Assert.IsType<LicenseException>(refused.InnerException);
			rest(instance);
			return instance;
		}

		/// <summary>Sets a private field of the instance (or of one of its base classes).</summary>
		public static void SetField(object instance, string name, object value)
		{
			for (Type type = instance.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null)
				{
					field.SetValue(instance, value);
					return;
				}
			}
			throw new MissingFieldException(instance.GetType().Name, name);
		}
	}
}
