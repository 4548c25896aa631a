using System;
using System.Windows.Media;

namespace System.Windows.Controls
{
	/// <summary>
	/// Each member is a single bit, so members can be combined with bitwise OR.
	/// </summary>
	[Flags]
	public enum TransformCreationMode
	{
		/// <summary>
		/// No transform will be created.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// Createes a new transform of a matching type.
		/// </summary>
		Create = 0x1,
		/// <summary>
		/// Looks for animations, bindings, etc., on a TransformGroup before creating a new one.
		/// </summary>
		AddToGroup = 0x2,
		/// <summary>
		/// Combines any transform on the element into a TransformGroup before adding the new one.
		/// </summary>
		CombineIntoGroup = 0x4,
		/// <summary>
		/// Ignores an existing identity matrix when selecting the type of transform to create.
		/// </summary>
		IgnoreIdentityMatrix = 0x8,

		// Combinations

		CreateOrAddAndIgnoreMatrix = Create | AddToGroup | IgnoreIdentityMatrix,
		/// <summary>
		/// This is the same value as CreateOrAddAndIgnoreMatrix (0x1|0x2|0x8 = 0xB).
		/// CombineIntoGroup is not included.
		/// </summary>
		Default = Create | AddToGroup | IgnoreIdentityMatrix
	}
}
