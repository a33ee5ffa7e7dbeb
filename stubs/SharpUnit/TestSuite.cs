// Replacement for the SharpUnit unit-test library: a suite of tests and their result.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SharpUnit
{
	/// <summary>
	/// A list of tests, found on test cases by their [UnitTest] attribute.
	/// </summary>
	public class TestSuite
	{
		private readonly List<KeyValuePair<TestCase, MethodInfo>> tests = new List<KeyValuePair<TestCase, MethodInfo>>();

		/// <summary>
		/// Adds every [UnitTest] method of the test case.
		/// </summary>
		public void AddAll(TestCase test)
		{
			foreach (MethodInfo method in test.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (method.IsDefined(typeof(UnitTestAttribute), true) && method.GetParameters().Length == 0)
				{
					tests.Add(new KeyValuePair<TestCase, MethodInfo>(test, method));
				}
			}
		}

		/// <summary>
		/// Runs every test between SetUp and TearDown; a null result starts a new one.
		/// </summary>
		public TestResult Run(TestResult result)
		{
			if (result == null)
			{
				result = new TestResult();
			}
			foreach (KeyValuePair<TestCase, MethodInfo> test in tests)
			{
				string name = test.Key.GetType().Name + "." + test.Value.Name;
				try
				{
					test.Key.SetUp();
					try
					{
						test.Value.Invoke(test.Key, null);
					}
					finally
					{
						test.Key.TearDown();
					}
					result.AddPass(name);
				}
				catch (Exception e)
				{
					Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
					result.AddFailure(name, cause is AssertException ? cause.Message : cause.ToString());
				}
			}
			return result;
		}
	}

	/// <summary>
	/// The passes and failures of a run.
	/// </summary>
	public class TestResult
	{
		/// <summary>
		/// Names of the tests that passed.
		/// </summary>
		public List<string> Passes { get; private set; }

		/// <summary>
		/// Test name and message of each failure.
		/// </summary>
		public List<KeyValuePair<string, string>> Failures { get; private set; }

		public TestResult()
		{
			Passes = new List<string>();
			Failures = new List<KeyValuePair<string, string>>();
		}

		public int PassCount { get { return Passes.Count; } }

		public int FailCount { get { return Failures.Count; } }

		public void AddPass(string name)
		{
			Passes.Add(name);
		}

		public void AddFailure(string name, string message)
		{
			Failures.Add(new KeyValuePair<string, string>(name, message));
		}
	}
}
