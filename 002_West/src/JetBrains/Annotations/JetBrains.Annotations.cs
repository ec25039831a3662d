using System;

namespace JetBrains.Annotations {
	/// <summary>
	/// Indicates the condition of the parameter of the assertion method.
	/// </summary>
	public enum AssertionConditionType {
		/// <summary>
		/// Indicates that the marked parameter should be evaluated to true
		/// </summary>
		IS_TRUE = 0,

		/// <summary>
		/// Indicates that the marked parameter should be evaluated to false
		/// </summary>
		IS_FALSE = 1,

		/// <summary>
		/// Indicates that the marked parameter should be evaluated to null value
		/// </summary>
		IS_NULL = 2,

		/// <summary>
		/// Indicates that the marked parameter should be evaluated to not null value
		/// </summary>
		IS_NOT_NULL = 3,
	}

	/// <summary>
	/// Specify what is considered used implicitly when marked
	/// with <see cref="MeansImplicitUseAttribute"/>
	/// or <see cref="UsedImplicitlyAttribute"/>
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags {
		/// <summary>
		/// Default refers to Itself, which is declared on the next line; C# resolves it regardless
		/// of declaration order.
		/// </summary>
		Default = Itself,
		Itself = 1,

		/// <summary>
		/// Members of entity marked with attribute are considered used
		/// </summary>
		Members = 2,

		/// <summary>
		/// A combination value; test single flags with bitwise AND rather than equality.
		/// </summary>
		WithMembers = Itself | Members
	}

	/// <summary>
	/// Specify the details of implicitly used symbol when it is marked
	/// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>
	/// </summary>
	[Flags]
	public enum ImplicitUseKindFlags {
		/// <summary>
		/// Default sets all three bits, so it equals Access | Assign | Instantiated, value 7.
		/// </summary>
		Default = Access | Assign | Instantiated,
		
		/// <summary>
		/// Only entity marked with attribute considered used
		/// </summary>
		Access   = 1,

		/// <summary>
		/// Indicates implicit assignment to a member
		/// </summary>
		Assign = 2,

		/// <summary>
		/// Indicates implicit instantiation of a type
		/// </summary>
		Instantiated = 4
	}
}
