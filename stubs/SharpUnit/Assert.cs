// Replacement for the SharpUnit unit-test library: assertions.
using System;

namespace SharpUnit
{
	/// <summary>
	/// Thrown by a failed assertion.
	/// </summary>
	public class AssertException : Exception
	{
		public AssertException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Assertions; a failed one throws an AssertException.
	/// </summary>
	public static class Assert
	{
		public static void Equal(object expected, object actual)
		{
			if (!Equals(expected, actual))
			{
				throw new AssertException(string.Format("Expected <{0}> but was <{1}>", expected, actual));
			}
		}

		public static void True(bool value)
		{
			Equal(true, value);
		}

		public static void False(bool value)
		{
			Equal(false, value);
		}

		public static void Null(object value)
		{
			if (value != null)
			{
				throw new AssertException(string.Format("Expected null but was <{0}>", value));
			}
		}

		public static void NotNull(object value)
		{
			if (value == null)
			{
				throw new AssertException("Expected a value but was null");
			}
		}

		public static void Fail(string message)
		{
			throw new AssertException(message);
		}
	}
}
