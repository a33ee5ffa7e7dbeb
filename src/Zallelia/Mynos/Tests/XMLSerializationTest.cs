using System.IO;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.Systems.Input;
using Zallelia.Mynos.Util;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the XML persistence.
	/// </summary>
	public class XMLSerializationTest : TestCase
	{
		/// <summary>
		/// The file the tests write.
		/// </summary>
		private string path;

		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.XMLSerializationTest"/> class.
		/// </summary>
		public XMLSerializationTest() {}

		/// <summary>
		/// Prepare the tests.
		/// </summary>
		public override void SetUp()
		{
			base.SetUp();
			path = Path.Combine(Path.GetTempPath(), "XMLSerializationTest.myn");
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			File.Delete(path);
		}

		/// <summary>
		/// Tests writing input settings with their key map and reading them back.
		/// </summary>
		[UnitTest()]
		public void TestWriteAndReadInputSettings()
		{
			InputSettings settings = new InputSettings();
			settings.KeyCodes.Add(KeyCode.Escape, true);
			settings.KeyCodes.Add(KeyCode.Space, false);
			XmlPersistence.WriteXmlToFile(path, settings, true);

			InputSettings read = XmlPersistence.ReadXmlFromFile<InputSettings>(path, true);
			Assert.Equal(2, read.KeyCodes.GetCount());
			Assert.Equal(true, read.KeyCodes.GetValue(KeyCode.Escape));
			Assert.Equal(false, read.KeyCodes.GetValue(KeyCode.Space));
			Assert.Equal(settings.FrameworkVersion.ToString(), read.FrameworkVersion.ToString());
		}
	}
}
