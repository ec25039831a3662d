using System;
using System.Linq;
using JetBrains.Annotations;

namespace West {
	/// <summary>
	/// Resolves plugin types from names given as text or in config, checking that each fits the
	/// expected base type or interface.
	/// </summary>
	public static class TypeUtils {
		public static Type GetTypeFromString([NotNull] string specification, [NotNull] Type parentType) {
			if (specification == null) {
				throw new ArgumentNullException("specification");
			}

			if (parentType == null) {
				throw new ArgumentNullException("parentType");
			}

			// Get type by specification
			var type = Type.GetType(specification);

			// Type.GetType without an assembly part only searches the calling assembly and
			// mscorlib, so plugin types need an assembly-qualified name.
			if (type == null) {
				throw new Exception(string.Format("Type {0} not found.", specification));
			}

			// Check that specified type is a sub type of default type
			if (parentType.IsInterface) {
				// Only implemented interfaces are checked, so passing the interface type itself as
				// the specification is rejected.
				if (!type.GetInterfaces().Contains(parentType)) {
				 	throw new Exception(string.Format("Type {0} does not implement {1}", type, parentType));
				}
			}
			else {
				// IsSubclassOf is false when the type equals parentType, so naming the base class
				// itself fails here.
				if (!type.IsSubclassOf(parentType)) {
					throw new Exception(string.Format("Type {0} is not a subclass of {1}", type, parentType));
				}
			}

			return type;
		}

		public static Type GetTypeFromAppSettings([NotNull] string key, [NotNull] Type parentType, Type defaultType) {
			if (key == null) {
				throw new ArgumentNullException("key");
			}

			if (parentType == null) {
				throw new ArgumentNullException("parentType");
			}

			var specification = System.Configuration.ConfigurationManager.AppSettings[key];

			// A missing key and an empty value both pick defaultType, which may be null, with no
			// base-type check applied to it.
			if (string.IsNullOrEmpty(specification)) {
				// Use default type
				return defaultType;
			}

			return GetTypeFromString(specification, parentType);
		}

		/// <summary>
		/// Create an instance of an class with constructor arguments given in a configuration
		/// entry.
		/// </summary>
		/// <typeparam name="T"> The required type. </typeparam>
		/// <param name="key">
		/// Full name of type, including assembly, like: type="MyProject.Config+MyPlugin, MyProject"
		/// </param>
		/// <param name="args">
		/// Constructor arguments. Note that the constructor must have the exact number and types
		/// of the given arguments to match.
		/// </param>
		/// <returns>A new instance.</returns>
		/// <exception cref="Exception">Error creating instance.</exception>
		public static T CreateTypeFromAppSetting<T>([NotNull] string key, Type defaultType, params object[] args) where T : class {
			if (key == null) {
				throw new ArgumentNullException("key");
			}

			try {
				var type = GetTypeFromAppSettings(key, typeof(T), defaultType);

				// Null here comes only from a null defaultType, so the caller gets null rather
				// than an exception.
				if (type == null) {
					return null;
				}

				// Activator needs a public constructor matching the count and runtime types of
				// args; boxed values such as an int do not match a long parameter.
				return (T)Activator.CreateInstance(type, args);
			}
			catch (Exception e) {
				// All failures, including a missing type or constructor, are wrapped so the
				// message names the setting key; the cause is the inner exception.
				throw new Exception(string.Format("Could not create type {0} from setting {1}", typeof(T).Name, key), e);
			}
		}

		public static T CreateTypeFromString<T>([NotNull] string key, params object[] args) where T : class {
			if (key == null) {
				throw new ArgumentNullException("key");
			}

			try {
				var type = GetTypeFromString(key, typeof(T));

				// GetTypeFromString throws rather than returning null, so this branch is never
				// taken.
				if (type == null) {
					return null;
				}

				return (T)Activator.CreateInstance(type, args);
			}
			catch (Exception e) {
				throw new Exception(string.Format("Could not create type {0} from setting {1}", typeof(T).Name, key), e);
			}
		}
	}
}
