// Replacement for the SharpUnit unit-test library: the base class of a test suite.
using System;

namespace SharpUnit
{
	/// <summary>
	/// Base of a suite of tests: each [UnitTest] method runs between SetUp and TearDown.
	/// </summary>
	public class TestCase
	{
		/// <summary>
		/// Prepares one test.
		/// </summary>
		public virtual void SetUp()
		{
		}

		/// <summary>
		/// Cleans up after one test.
		/// </summary>
		public virtual void TearDown()
		{
		}
	}

	/// <summary>
	/// Marks a method of a TestCase as a test.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class UnitTestAttribute : Attribute
	{
	}
}
